/*
 * Backs a toolbar for a ladder binary instruction that shows the live value of the selected
 * monitored operand and lets the user write a new one. Setting SelectedMonitoredObject, or calling
 * Analyze, runs UpdateDisplayedValue. That method reads the current value from the monitored
 * object and enables the text box only for editable analog operands. SendValueCommand converts the
 * typed text into the form each kind of object takes, writes it, and then reads it back through
 * UpdateDisplayedValue. The control also listens to its ladder view model and that view model's
 * POU controller, so column changes recompute SpaceOnTheRightSide, which the hosting adorner reads
 * for placement.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System.Globalization;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.LanguageModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    /// <summary>
    /// Interaction logic for BinaryInstructionToolbar.xaml
    /// </summary>
    public sealed partial class BinaryInstructionToolbar : LadderToolbarBase
    {
        #region Fields
        /// <summary>
        /// View model taken from the current DataContext. It is replaced on every DataContext
        /// change, and its handlers move from the old instance to the new one.
        /// </summary>
        LadderBinaryInstructionViewModel _ladderBinaryInstructionViewModel;
        /// <summary>
        /// Created fresh on each analog refresh only to query CanEdit, then unsubscribed at the end
        /// of that refresh.
        /// </summary>
        WatchListItemViewModel _watchListItemViewModel;
        /// <summary>
        /// Its ConvertBack is applied to non-empty typed text before that text is sent.
        /// </summary>
        readonly ComaToDotConverter _comaToDotConverter;
        /// <summary>
        /// Cached command instance, created on first read of SendValueCommand.
        /// </summary>
        ICommand _sendValueCommand;

        /// <summary>
        /// Changing this property runs a refresh of Value and of whether the text box is enabled.
        /// </summary>
        public static readonly DependencyProperty SelectedMonitoredObjectProperty =
            DependencyProperty.Register("SelectedMonitoredObject", typeof(MonitoredObjectViewModel),
                                        typeof(BinaryInstructionToolbar), new UIPropertyMetadata(null,
                                        SelectedMonitoredObjectPropertyChangedCallback));
        /// <summary>
        /// Text shown in the value box. Refreshes write it, and the send command rewrites it in
        /// place before writing the object, for example into an integer encoding for MemoryFloat.
        /// </summary>
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register("Value", typeof(string), typeof(BinaryInstructionToolbar));
        #endregion

        #region Properties

        public MonitoredObjectViewModel SelectedMonitoredObject
        {
            get { return (MonitoredObjectViewModel)GetValue(SelectedMonitoredObjectProperty); }
            set { SetValue(SelectedMonitoredObjectProperty, value); }
        }
        static void SelectedMonitoredObjectPropertyChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var binaryInstructionToolbar = d as BinaryInstructionToolbar;
            if (binaryInstructionToolbar != null)
            {
                binaryInstructionToolbar.UpdateDisplayedValue();
            }
        }

        public string Value
        {
            get { return (string)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }

        public ICommand SendValueCommand
        {
            // Created once and reused, so every binding sees the same command instance.
            get { return _sendValueCommand ?? (_sendValueCommand = new CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand(SendValueCommandExecute, SendValueCommandCanExecute)); }
        }
        private bool SendValueCommandCanExecute()
        {
            // Sending requires a selected object with a base object, an expression the watch list
            // treats as editable, and an enabled text box. In this control the box is enabled only
            // in the analog branch of UpdateDisplayedValue.
            return (SelectedMonitoredObject != null) && (SelectedMonitoredObject.BaseObject != null) && WatchListHelper.IsValueEditableInWatchList(SelectedMonitoredObject.Expression) && TextBoxValue.IsEnabled;
        }
        private void SendValueCommandExecute()
        {
            // Checked again because Execute can be invoked without a preceding CanExecute query.
            if (SendValueCommandCanExecute())
            {
                // Empty text skips the conversion and is passed on as it is.
                if (!string.IsNullOrEmpty(this.Value))
                    this.Value = this._comaToDotConverter.ConvertBack(this.Value, null, null, CultureInfo.InvariantCulture).ToString();

                if (SelectedMonitoredObject.BaseObject is IMonitorableSingleObject ||
                    SelectedMonitoredObject.BaseObject is IMonitorableFunctionBlock)
                {
                    if (SelectedMonitoredObject.BaseObject is MemoryFloat)
                    {
                        float myFloat = 0;

                        // Parsing uses the current culture. If it fails, nothing is written for a
                        // MemoryFloat, although the display is still refreshed below.
                        if (float.TryParse(this.Value, NumberStyles.Float, CultureInfo.CurrentCulture.NumberFormat, out myFloat))
                        {
                            byte[] tabByte = MonitorableValueHelper.GetByteFromFloat(myFloat);
                            // The float's bytes are regrouped as two 16-bit halves: the half from
                            // bytes 2–3 goes into the top 16 bits and the half from bytes 0–1 is
                            // added below. The decimal text of that 32-bit integer is what gets
                            // written, and a top half of 0x8000 or more makes the integer
                            // negative.
                            int floatBits = BitConverter.ToUInt16(tabByte, 2);
                            floatBits = (floatBits << 16);
                            floatBits += BitConverter.ToUInt16(tabByte, 0);
                            this.Value = floatBits.ToString(CultureInfo.InvariantCulture);
                            MonitorableValueHelper.SetMonitorableFieldValue(SelectedMonitoredObject.BaseObject, SelectedMonitoredObject.Expression, this.Value);
                        }
                    }
                    else
                        MonitorableValueHelper.SetMonitorableFieldValue(SelectedMonitoredObject.BaseObject, SelectedMonitoredObject.Expression, this.Value);
                }
                else
                {
                    // Function block parameters are written directly on the parameter element
                    // rather than through MonitorableValueHelper.
                    if (SelectedMonitoredObject.BaseObject is IFunctionBlockMonitorable)
                    {
                        // FbParameter splitted expression 
                        string[] expressionSplitted = SelectedMonitoredObject.Expression.Split('.');
                        // string with FBParameter
                        string stFbParameter = (expressionSplitted.Length == 2) ? expressionSplitted[1] : string.Empty;

                        IFunctionBlockMonitorable monitorableBlock = this.SelectedMonitoredObject.BaseObject as IFunctionBlockMonitorable;
                        // The name is compared with each element's VisibleName in upper case, so
                        // the expression part must already be upper case to match. SingleOrDefault
                        // throws if two elements match.
                        var fbElement = monitorableBlock.GetMonitorableElements().SingleOrDefault(item => stFbParameter.Equals(item.VisibleName.ToUpperInvariant()));

                        if (fbElement != null && fbElement.KindOf == KindOfFunctionBlockElement.Parameter)
                        {
                            FbParameterElementBase parameter = fbElement as FbParameterElementBase;

                            // Only parameters whose compiled type is numeric are written; any
                            // other parameter is left unchanged.
                            if (parameter != null && LanguageModelManager.Instance.TypeInfo.IsNumber(parameter.CompiledType))
                            {
                                Object fbRuntimeValue;

                                // The text is converted for the parameter's compiled type and
                                // stored as its runtime value. A change notification is then
                                // raised for the runtime value property so that bound views pick
                                // it up.
                                WatchListHelper.TypeConverterForUmas.GetIntegerForUmasUsage(Value, parameter.CompiledType, out fbRuntimeValue, false);
                                parameter.SetRuntimeValue(fbRuntimeValue);
                                parameter.OnPropertyChanged(parameter.RuntimeValuePropertyName);
                            }
                        }
                    }
                }
                // Reads the value back, so the box shows the stored value in display form rather
                // than the encoded text written above.
                UpdateDisplayedValue();
            }
        }

        /// <summary>
        /// Set by PlaceAdorner and read by the hosting adorner when it arranges the toolbar.
        /// </summary>
        public double SpaceOnTheRightSide { get; private set; }

        #endregion

        #region Ctor

        public BinaryInstructionToolbar()
        {
            InitializeComponent();
            this._comaToDotConverter = new ComaToDotConverter();
        }

        #endregion
        /// <summary>
        /// Handlers are detached from the old view model before the field is replaced. In the other
        /// order, the old view model and its POU controller would keep references to this toolbar.
        /// A DataContext that is not a LadderBinaryInstructionViewModel leaves the field null with
        /// nothing subscribed.
        /// </summary>
        protected override void OnLadderContactOrCoilToolbarDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            this.UnsubscribeLadderBinaryInstructionViewModelHandlers();
            _ladderBinaryInstructionViewModel = e.NewValue as LadderBinaryInstructionViewModel;
            this.SubscribeLadderBinaryInstructionViewModelHandlers();
        }

        #region Events

        /// <summary>
        /// A change in column count changes how many columns lie to the right, so placement is
        /// recomputed.
        /// </summary>
        private void OnPouControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ColumnCount")
            {
                PlaceAdorner();
            }
        }

        private void OnLadderBinaryInstructionViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Column")
            {
                PlaceAdorner();
            }
        }
        /// <summary>
        /// Subscribe handler
        /// </summary>
        private void SubscribeLadderBinaryInstructionViewModelHandlers()
        {
            if (_ladderBinaryInstructionViewModel != null)
            {
                _ladderBinaryInstructionViewModel.PropertyChanged += OnLadderBinaryInstructionViewModelPropertyChanged;
                // Assumes ParentRung and its PouController are set whenever the view model is.
                _ladderBinaryInstructionViewModel.ParentRung.PouController.PropertyChanged += OnPouControllerPropertyChanged;
            }
        }

        /// <summary>
        /// Unsubscribe Handler
        /// </summary>
        private void UnsubscribeLadderBinaryInstructionViewModelHandlers()
        {
            if (_ladderBinaryInstructionViewModel != null)
            {

                _ladderBinaryInstructionViewModel.PropertyChanged -= OnLadderBinaryInstructionViewModelPropertyChanged;
                _ladderBinaryInstructionViewModel.ParentRung.PouController.PropertyChanged -= OnPouControllerPropertyChanged;

            }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Cases are tested in order. Constants show their expression read-only, digital and FB
        /// enumeration operands show blank read-only, and analog operands with a base object are
        /// read and made editable when allowed. No selection clears and disables the box, while an
        /// analog operand without a base object, or any other kind, leaves both unchanged.
        /// </summary>
        void UpdateDisplayedValue()
        {
            if (SelectedMonitoredObject != null)
            {
                if (SelectedMonitoredObject.IsConstant)
                {
                    // Binded on the constant value                    
                    Value = SelectedMonitoredObject.DisplayedExpression;
                    TextBoxValue.IsEnabled = false;
                }
                else if (SelectedMonitoredObject.IsDigital)
                {
                    Value = string.Empty;
                    TextBoxValue.IsEnabled = false;
                }
                else if (SelectedMonitoredObject.IsFbEnumeration)
                {
                    Value = string.Empty;
                    TextBoxValue.IsEnabled = false;
                }
                else if (SelectedMonitoredObject.IsAnalog &&
                         (SelectedMonitoredObject.BaseObject != null))
                {
                    // Get the structure name corresponding to the expression.
                    string stStructureName = string.Empty;
                    // The temporary watch-list item, built only from the expression, decides
                    // whether this address may be edited.
                    _watchListItemViewModel = new WatchListItemViewModel(new WatchListItemEntity { Address = SelectedMonitoredObject.Expression });

                    if (_watchListItemViewModel.CanEdit &&
                        WatchListHelper.IsValueEditableInWatchList(SelectedMonitoredObject.Expression))
                    {
                        string stValue = string.Empty;

                        // Binded on a monitorable element
                        var monitorableElement = this.SelectedMonitoredObject.BaseObject as IMonitorableSingleObject;

                        if (monitorableElement != null)
                        {
                            // Get the value from the TargetManager according to the formatted expression.
                            stValue = MonitorableValueHelper.GetMonitorableValue(SelectedMonitoredObject.BaseObject, "Value");
                            // A MemoryFloat value is held as a 32-bit integer. Its bytes, in
                            // machine byte order, are passed to GetFloatFromByte highest index
                            // first to rebuild the float. Int32.Parse throws if the stored text is
                            // not an integer.
                            var memoryFloatElement = monitorableElement as MemoryFloat;
                            if (memoryFloatElement != null)
                            {
                                byte[] lreal = BitConverter.GetBytes(Int32.Parse(stValue));
                                stValue = MonitorableValueHelper.GetFloatFromByte(lreal[3], lreal[2], lreal[1], lreal[0]).ToString(CultureInfo.InvariantCulture);
                            }
                        }

                        // Binded on a FBInstance monitorable parameter
                        var entity = this.SelectedMonitoredObject.BaseObject as IMonitorableFunctionBlock;

                        // For function block objects, the binding name minus its "BaseObject."
                        // prefix selects which field is read. This replaces any value found above.
                        if (entity != null)
                        {
                            string stValueBindingName = this.SelectedMonitoredObject.ValueBindingName.Replace("BaseObject.", string.Empty);
                            stValue = MonitorableValueHelper.GetMonitorableValue(this.SelectedMonitoredObject.BaseObject, stValueBindingName, out stStructureName);


                        }
                        // Binded on a FBInstance monitorable parameter
                        var fbInstance = this.SelectedMonitoredObject.BaseObject as IFunctionBlock;
                        // These checks run one after another, so for an object implementing
                        // several of these interfaces the last match sets stValue.
                        if (fbInstance != null)
                        {
                            // Get the parameter corresponding to the binding name
                            string stValueBindingName = this.SelectedMonitoredObject.ValueBindingName.Replace("BaseObject.", string.Empty);
                            // SingleOrDefault gives null when no parameter uses this runtime
                            // property name and throws if several do.
                            IFunctionBlockParameterElement fbParameter = fbInstance.Parameters.Cast<IFunctionBlockParameterElement>().Where(fbParam => fbParam.RuntimeValuePropertyName == stValueBindingName).SingleOrDefault();

                            if (fbParameter != null)
                            {
                                // Falls back to the element's own Value when no runtime value is
                                // set. Enumeration values are shown as their integer.
                                var fbRuntimeValue = fbParameter.RuntimeValue ?? ((IFunctionBlockElement)fbParameter).Value;
                                stValue = (fbParameter.IsEnumeration ? (int)fbRuntimeValue : fbRuntimeValue).ToString();
                            }
                        }

                        Value = stValue;
                        TextBoxValue.IsEnabled = true;
                        // The caret moves to the end and the box takes focus, so the user can edit
                        // straight away.
                        TextBoxValue.CaretIndex = TextBoxValue.Text.Length;
                        TextBoxValue.Focus();
                    }
                    else
                    {
                        Value = string.Empty;
                        TextBoxValue.IsEnabled = false;
                    }

                    // Runs on both the editable and non-editable paths, so each temporary view
                    // model is released within the same refresh.
                    _watchListItemViewModel.UnsubscribeEvent();
                }
            }
            else
            {
                Value = string.Empty;
                TextBoxValue.IsEnabled = false;
            }
        }

        void PlaceAdorner()
        {
            if (_ladderBinaryInstructionViewModel != null)
            {
                // Multiplies 80 by the number of columns to the right of this instruction. For
                // example, ColumnCount 10 and Column 7 give 240.
                SpaceOnTheRightSide = 80 * (_ladderBinaryInstructionViewModel.ParentRung.PouController.ColumnCount - _ladderBinaryInstructionViewModel.Column);
            }
        }
        #endregion

        public override void Analyze()
        {
            // The toolbar is shown only when the application context is connected and in sync.
            // Value and placement are refreshed either way.
            IsUserControlVisible = ProjectContext.ApplicationContext.ConnectedAndSync;
            UpdateDisplayedValue();
            PlaceAdorner();
        }
    }
}
