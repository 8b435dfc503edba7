using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    /// <summary>
    /// A line of a watch list: the watched expression, the PLC object it reads and how its value
    /// is shown.
    /// </summary>
    public class WatchListItemViewModel : INotifyPropertyChanged
    {
        private readonly PlcObjects _plcObjects;
        private BasePlcObject _baseObject;
        private ValueRepresentationTypeEnum _valueRepresentation;
        private bool _isTraced;

        public WatchListItemViewModel(WatchListItemEntity entity, PlcObjects plcObjects)
        {
            WatchListItemEntity = entity;
            _plcObjects = plcObjects;
            ResolveBaseObject();
        }

        /// <summary>A line on the PLC objects of the open project.</summary>
        public WatchListItemViewModel(WatchListItemEntity entity)
            : this(entity, SoMachineBasicContext.Instance.PlcObjects)
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public WatchListItemEntity WatchListItemEntity { get; private set; }

        public string Expression
        {
            get { return WatchListItemEntity.Address; }
        }

        public string Symbol
        {
            get { return WatchListItemEntity.Symbol; }
        }

        /// <summary>
        /// The PLC object that the expression reads, or null when none of the project has it.
        /// </summary>
        public BasePlcObject BaseObject
        {
            get { return _baseObject; }
            private set
            {
                if (_baseObject != null)
                {
                    _baseObject.PropertyChanged -= OnBaseObjectPropertyChanged;
                }
                _baseObject = value;
                if (_baseObject != null)
                {
                    _baseObject.PropertyChanged += OnBaseObjectPropertyChanged;
                }
                OnPropertyChanged("BaseObject");
                OnPropertyChanged("IsValid");
                OnPropertyChanged("Type");
                OnPropertyChanged("ValueBindingName");
                OnPropertyChanged("Value");
            }
        }

        /// <summary>
        /// The watched value as the monitoring reads it (the one the grid's value column shows):
        /// the object's value, or the value of the member of the function block; empty without
        /// an object. A value typed in the grid is written to the controller where the line may be
        /// written (not a constant); the value shown is the one read again.
        /// </summary>
        public string Value
        {
            get { return _baseObject == null ? string.Empty : MonitorableValueHelper.GetMonitorableValue(_baseObject, ValueBindingName.Substring("BaseObject.".Length)); }
            set
            {
                if (CanEdit && WatchListHelper.IsValueEditableInWatchList(Expression))
                {
                    MonitorableValueHelper.SetMonitorableFieldValue(_baseObject, Expression, value);
                }
                OnPropertyChanged("Value");
            }
        }

        public bool IsValid
        {
            get { return _baseObject != null; }
        }

        public PlcObjectType Type
        {
            get { return _baseObject is IFunctionBlock || _baseObject is UserDefineFunctionBlock ? PlcObjectType.FunctionBlock : PlcObjectType.Variable; }
        }

        /// <summary>
        /// The binding path of the watched value from this line: "BaseObject.Value" for an object,
        /// "BaseObject.Member" for a member of a function block, with the name of the property that
        /// holds it online (what the value column shows and the trace samples).
        /// </summary>
        public string ValueBindingName
        {
            get
            {
                if (_baseObject != null && !string.IsNullOrEmpty(_baseObject.Address)
                    && Expression.Length > _baseObject.Address.Length + 1
                    && Expression.StartsWith(_baseObject.Address + ".", StringComparison.OrdinalIgnoreCase))
                {
                    // The list keeps its expressions upper case (%TM1.PRESET): the member is named as the object names
                    // the property that holds it online (RuntimePreset), else as the object names it.
                    var member = Expression.Substring(_baseObject.Address.Length + 1);
                    return "BaseObject." + WatchListHelper.GetMemberPropertyName(_baseObject, member);
                }
                return "BaseObject.Value";
            }
        }

        public ValueRepresentationTypeEnum ValueRepresentation
        {
            get { return _valueRepresentation; }
            set
            {
                _valueRepresentation = value;
                OnPropertyChanged("ValueRepresentation");
            }
        }

        /// <summary>
        /// True when the line is drawn on the trace chart.
        /// </summary>
        public bool IsTraced
        {
            get { return _isTraced; }
            set
            {
                _isTraced = value && CanAddToScanList;
                OnPropertyChanged("IsTraced");
            }
        }

        /// <summary>
        /// Only an existing object can be read from the controller; a bit of a word is read through
        /// its word.
        /// </summary>
        public bool CanAddToScanList
        {
            get { return IsValid; }
        }

        /// <summary>
        /// A value can be written to the controller for an existing object, but not for a whole
        /// function block (only for one of its members).
        /// </summary>
        public bool CanEdit
        {
            get { return IsValid && (Type != PlcObjectType.FunctionBlock || ValueBindingName != "BaseObject.Value"); }
        }

        /// <summary>
        /// Stops following the watched object's changes (when the line leaves the list).
        /// </summary>
        public void UnsubscribeEvent()
        {
            if (_baseObject != null)
            {
                _baseObject.PropertyChanged -= OnBaseObjectPropertyChanged;
            }
        }

        /// <summary>
        /// Looks the expression up again among the PLC objects, after they changed.
        /// </summary>
        public void ResolveBaseObject()
        {
            var expression = Expression;
            if (OperandTypeHelpers.IsBitExtraction(expression))
            {
                expression = expression.Substring(0, expression.LastIndexOf(":X", StringComparison.OrdinalIgnoreCase));
            }
            var found = _plcObjects.GetPlcObject(expression, false, true);
            if (!ReferenceEquals(found, _baseObject))
            {
                BaseObject = found;
            }
        }

        private void OnBaseObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("BaseObject." + e.PropertyName);
            OnPropertyChanged("Value");
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
