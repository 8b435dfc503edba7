using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    /// <summary>
    /// An operand of a program element (%M0, %MW3:X2, %TM1.Q, 12) while the program is monitored:
    /// the PLC object it reads, how its value is shown and the path of that value.
    /// </summary>
    public class MonitoredObjectViewModel : INotifyPropertyChanged
    {
        private readonly PlcObjects _plcObjects;
        private BasePlcObject _baseObject;

        public MonitoredObjectViewModel(string expression, PlcObjects plcObjects)
        {
            OperandVariable = new OperandVariable(expression);
            _plcObjects = plcObjects;
            ResolveBaseObject();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public OperandVariable OperandVariable { get; private set; }

        public string Expression
        {
            get { return OperandVariable.Expression; }
        }

        /// <summary>
        /// The PLC object the operand reads (the word of a bit extraction, the first bit of a bit
        /// string, the block of a member); null for a constant or an unknown address.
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
                OnPropertyChanged(null);
            }
        }

        public bool IsConstant
        {
            get { return OperandVariable.RangeType == OperandRangeType.Constant; }
        }

        /// <summary>
        /// Only an operand that reads an object of the project has a value to monitor.
        /// </summary>
        public bool IsMonitored
        {
            get { return _baseObject != null; }
        }

        /// <summary>
        /// The operand as shown: the symbol of its object when it has one, otherwise its text.
        /// </summary>
        public string DisplayedExpression
        {
            get
            {
                return _baseObject != null && !string.IsNullOrEmpty(_baseObject.Symbol) && string.Equals(_baseObject.Address, Expression, StringComparison.OrdinalIgnoreCase)
                    ? _baseObject.Symbol
                    : Expression;
            }
        }

        /// <summary>
        /// Binding path of the value from this view model: "BaseObject.Value", "BaseObject.Member"
        /// for a block member, "DisplayedExpression" when there is no object.
        /// </summary>
        public string ValueBindingName
        {
            get { return _baseObject == null ? "DisplayedExpression" : "BaseObject." + MemberName; }
        }

        public bool IsDigital
        {
            get
            {
                return _baseObject != null && (OperandVariable.RangeType == OperandRangeType.BitExtraction || MemberType == typeof(bool));
            }
        }

        public bool IsFbEnumeration
        {
            get { return _baseObject != null && !IsDigital && MemberType != null && MemberType.IsEnum; }
        }

        public bool IsAnalog
        {
            get
            {
                var type = MemberType;
                return _baseObject != null && !IsDigital && type != null && !type.IsEnum
                    && (type.IsPrimitive || type == typeof(decimal)) && type != typeof(char);
            }
        }

        /// <summary>
        /// The forcing state of the object; NotForced for an object that cannot be forced.
        /// </summary>
        public ForceIoEnum Force
        {
            get
            {
                var forcable = _baseObject as IForcableObject;
                return forcable != null ? forcable.Force : ForceIoEnum.NotForced;
            }
        }

        private string MemberName
        {
            get
            {
                var address = _baseObject.Address ?? string.Empty;
                var expression = StripRange(Expression);
                return expression.Length > address.Length + 1 && expression.StartsWith(address + ".", StringComparison.OrdinalIgnoreCase)
                    ? expression.Substring(address.Length + 1)
                    : "Value";
            }
        }

        private Type MemberType
        {
            get
            {
                if (_baseObject == null)
                {
                    return null;
                }
                var property = _baseObject.GetType().GetProperty(MemberName);
                return property != null ? Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType : null;
            }
        }

        /// <summary>
        /// Looks the operand up again among the PLC objects, after they changed.
        /// </summary>
        public void ResolveBaseObject()
        {
            var found = IsConstant || _plcObjects == null ? null : _plcObjects.GetPlcObject(StripRange(Expression), false, true);
            if (!ReferenceEquals(found, _baseObject))
            {
                BaseObject = found;
            }
        }

        /// <summary>
        /// Stops following the object's changes (when the element leaves the editor).
        /// </summary>
        public void UnsubscribeEvent()
        {
            if (_baseObject != null)
            {
                _baseObject.PropertyChanged -= OnBaseObjectPropertyChanged;
            }
        }

        private static string StripRange(string expression)
        {
            var index = expression.LastIndexOf(':');
            return index > 0 ? expression.Substring(0, index) : expression;
        }

        private void OnBaseObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("BaseObject." + e.PropertyName);
            if (e.PropertyName == "Force" || e.PropertyName == "Symbol")
            {
                OnPropertyChanged(e.PropertyName == "Force" ? "Force" : "DisplayedExpression");
            }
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
