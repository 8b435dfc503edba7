/*
 * Hosts one editable child per value representation (decimal, hex, binary, ASCII, enumeration
 * combo, numeric boolean and string boolean) and binds the first visible one to the DataContext
 * property named by ValueBindingName. Each change of ValueBindingName or EnumerationValues, and
 * each call of the visibility handler, clears the text bindings of all seven children. It then
 * rebuilds the binding for the visible child, so only one child edits the value at a time. Each
 * binding takes its converter from the fields below, and the boolean children use multi-bindings
 * that also pass the item's Expression. TextColor is copied to every child.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring
{
    #region Using Directives

    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Media;
    using JaldeMex.Automation.SoMachineBasic.Business;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.Converters;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters;

    #endregion

    /// <summary>
    /// Editable control used to display in different valuerepresentation
    /// </summary>
    public partial class EditableValueMonitoringControl
    {
        #region Converters

        /// <summary>
        /// <see cref="IValueConverter"/> used to convert a simple Decimal value to HexaDecimal value
        /// </summary>
        private readonly AnalogIoValueToBaseNumberConverter _analogIoValueToBaseNumberConverter =
            new AnalogIoValueToBaseNumberConverter();

        /// <summary>
        /// <see cref="IValueConverter"/> used to convert a simple value to ACSII value
        /// </summary>
        private readonly DecimalToAsciiConverter _decimalToAsciiConverter = new DecimalToAsciiConverter();

        /// <summary>
        /// Converter for the numeric boolean child, which receives the value and the Expression
        /// through a multi-binding.
        /// </summary>
        private readonly BooleanToNumericMultiConverter _booleanToNumericMultiConverter =
            new BooleanToNumericMultiConverter();

        /// <summary>
        /// Kept per control instance because this converter stores the last converted integer and
        /// bit index between Convert and ConvertBack; it serves the string boolean child.
        /// </summary>
        private readonly BooleanToStringMultiConverter _booleanToStringMultiConverter =
            new BooleanToStringMultiConverter();

        /// <summary>
        /// <see cref="IValueConverter"/> used to convert a string value to double value
        /// </summary>
        private readonly ComaToDotConverter _comaToDotConverter = new ComaToDotConverter();

        /// <summary>
        /// Fallback for the enumeration combo when no converter is derived from the watched item.
        /// </summary>
        private readonly EnumToStringValueConverterForMonitoring _enumToStringValueConverter =
            new EnumToStringValueConverterForMonitoring();

        #endregion

        #region Constructors

        /// <summary>
        /// InitializeComponent creates the named children that the property callbacks and the
        /// binding methods use, so it must run before they do.
        /// </summary>
        public EditableValueMonitoringControl()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Properties

        #region EnumerationValues

        public ObservableCollection<Enum> EnumerationValues
        {
            get { return (ObservableCollection<Enum>)GetValue(EnumerationValuesProperty); }
            set { SetValue(EnumerationValuesProperty, value); }
        }

        /// <summary>
        /// Defaults to null. Any new collection rebinds the children, but only the enumeration
        /// combo reads it, and only when it holds at least one element.
        /// </summary>
        public static readonly DependencyProperty EnumerationValuesProperty =
            DependencyProperty.Register("EnumerationValues", typeof (ObservableCollection<Enum>),
                typeof (EditableValueMonitoringControl),
                new UIPropertyMetadata(null, OnEnumerationValuesChanged));

        private static void OnEnumerationValuesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var monitoringControl = d as EditableValueMonitoringControl;
            if (monitoringControl != null)
            {
                monitoringControl.UpdateEditableControlsBinding();
            }
        }
        #endregion

        #region ValueBindingName

        public string ValueBindingName
        {
            get { return (string)GetValue(ValueBindingNameProperty); }
            set { SetValue(ValueBindingNameProperty, value); }
        }

        /// <summary>
        /// Defaults to empty. An empty path binds to the DataContext itself, and every binding then
        /// keeps the default mode because WPF rejects a two-way binding without a path.
        /// </summary>
        public static readonly DependencyProperty ValueBindingNameProperty =
            DependencyProperty.Register("ValueBindingName", typeof (string), typeof (EditableValueMonitoringControl),
                new UIPropertyMetadata(string.Empty, OnValueBindingNameChanged));

        private static void OnValueBindingNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var monitoringControl = d as EditableValueMonitoringControl;
            if (monitoringControl != null)
            {
                monitoringControl.UpdateEditableControlsBinding();
            }
        }

        #endregion

        #region TextColor

        public Brush TextColor
        {
            get { return (Brush)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }

        /// <summary>
        /// The default is one black brush shared by every control instance. The callback runs only
        /// when a value is set, so until then this control does not touch the children's TextColor.
        /// </summary>
        public static readonly DependencyProperty TextColorProperty = DependencyProperty.Register("TextColor",
            typeof (Brush), typeof (EditableValueMonitoringControl),
            new UIPropertyMetadata(new SolidColorBrush(Colors.Black), OnColorChanged));

        private static void OnColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editableValueMonitoringControl = d as EditableValueMonitoringControl;
            if (editableValueMonitoringControl != null)
            {
                editableValueMonitoringControl.decimalTbk.TextColor = editableValueMonitoringControl.TextColor;
                editableValueMonitoringControl.hexaTbk.TextColor = editableValueMonitoringControl.TextColor;
                editableValueMonitoringControl.binaryTbk.TextColor = editableValueMonitoringControl.TextColor;
                editableValueMonitoringControl.asciiTbk.TextColor = editableValueMonitoringControl.TextColor;
                editableValueMonitoringControl.stringBoolTbk.TextColor = editableValueMonitoringControl.TextColor;
                editableValueMonitoringControl.numericBoolTbk.TextColor = editableValueMonitoringControl.TextColor;
                editableValueMonitoringControl.enumerationCmb.TextColor = editableValueMonitoringControl.TextColor;
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Rebinding on visibility changes lets the binding follow whichever child becomes visible,
        /// since SetEditableControlsBinding binds only a child that is visible at call time.
        /// </summary>
        private void HandlerEditableCtrlIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            UpdateEditableControlsBinding();
        }

        /// <summary>
        ///  Update the <see cref="Binding"/> on <see cref="EditableTextBlock.TextProperty"/>
        /// </summary>
        private void UpdateEditableControlsBinding()
        {
            // Clearing first drops the binding of a child that was visible before, so two children
            // never write to the same source.
            ClearEditableControlsBinding();
            SetEditableControlsBinding();
        }

        private void ClearEditableControlsBinding()
        {
            BindingOperations.ClearBinding(decimalTbk, EditableTextBlock.TextProperty);
            BindingOperations.ClearBinding(hexaTbk, EditableTextBlock.TextProperty);
            BindingOperations.ClearBinding(binaryTbk, EditableTextBlock.TextProperty);
            BindingOperations.ClearBinding(asciiTbk, EditableTextBlock.TextProperty);
            BindingOperations.ClearBinding(stringBoolTbk, EditableTextBlock.TextProperty);
            BindingOperations.ClearBinding(numericBoolTbk, EditableTextBlock.TextProperty);
            // Only the combo's text binding is cleared here; its EnumerationValues binding is
            // replaced only when the combo is bound again.
            BindingOperations.ClearBinding(enumerationCmb, EditableComboBox.TextProperty);
        }

        /// <summary>
        /// Children are tested in a fixed order: decimal, hex, binary, ASCII, enumeration, numeric
        /// boolean, string boolean. Only the first visible one is bound, and if none is visible
        /// nothing is bound.
        /// </summary>
        private void SetEditableControlsBinding()
        {
            if (decimalTbk.Visibility == Visibility.Visible)
            {
                // ValidatesOnExceptions reports an exception thrown while the edited text updates
                // the source as a validation error on the child.
                var binding = new Binding(ValueBindingName)
                {
                    Converter = _comaToDotConverter,
                    ValidatesOnExceptions = true,
                    Mode = string.IsNullOrEmpty(ValueBindingName) ? BindingMode.Default : BindingMode.TwoWay
                };
                decimalTbk.SetBinding(EditableTextBlock.TextProperty, binding);
            }
            else if (hexaTbk.Visibility == Visibility.Visible)
            {
                // The hex and binary children share one converter instance and differ only in
                // ConverterParameter, 16 here and 2 below.
                var binding = new Binding(ValueBindingName)
                {
                    Converter = _analogIoValueToBaseNumberConverter,
                    ConverterParameter = 16,
                    Mode = string.IsNullOrEmpty(ValueBindingName) ? BindingMode.Default : BindingMode.TwoWay
                };
                hexaTbk.SetBinding(EditableTextBlock.TextProperty, binding);
            }
            else if (binaryTbk.Visibility == Visibility.Visible)
            {
                var binding = new Binding(ValueBindingName)
                {
                    Converter = _analogIoValueToBaseNumberConverter,
                    ConverterParameter = 2,
                    Mode = string.IsNullOrEmpty(ValueBindingName) ? BindingMode.Default : BindingMode.TwoWay
                };
                binaryTbk.SetBinding(EditableTextBlock.TextProperty, binding);
            }
            else if (asciiTbk.Visibility == Visibility.Visible)
            {
                var binding = new Binding(ValueBindingName)
                {
                    Converter = _decimalToAsciiConverter,
                    ConverterParameter = 8,
                    Mode = string.IsNullOrEmpty(ValueBindingName) ? BindingMode.Default : BindingMode.TwoWay
                };
                asciiTbk.SetBinding(EditableTextBlock.TextProperty, binding);
            }
            else if (enumerationCmb.Visibility == Visibility.Visible)
            {
                // At least one value is needed because ConverterParameter is the runtime type of
                // the first element; with a null or empty collection the combo stays unbound.
                if (EnumerationValues != null && EnumerationValues.Count > 0)
                {
                    IValueConverter converter = null;
                    // For a watch-list item the converter comes from its base object and
                    // expression. A null result, or any other DataContext, falls back to the
                    // enumeration string converter.
                    var monitoring = DataContext as WatchListItemViewModel;

                    if (monitoring != null)
                    {
                        converter = FbEnumToConverterConverter.Converter(monitoring.BaseObject, monitoring.Expression);
                    }

                    //Attach the binding from ValuesCollection
                    var itemsSourceBinding = new Binding("EnumerationValues")
                    {
                        Converter = converter ?? _enumToStringValueConverter,
                        ConverterParameter = EnumerationValues[0].GetType()
                    };
                    // The items and the selected text use the same converter and parameter, so
                    // list entries and the shown value are converted alike. The items binding has
                    // no Source, so "EnumerationValues" is resolved on the combo's DataContext.
                    enumerationCmb.SetBinding(EditableComboBox.EnumerationValuesProperty, itemsSourceBinding);

                    //Attach the binding on selected value
                    var binding = new Binding(ValueBindingName)
                    {
                        Converter = converter ?? _enumToStringValueConverter,
                        ConverterParameter = EnumerationValues[0].GetType()
                    };
                    // Like the other children, this binding uses the default mode when
                    // ValueBindingName is empty.
                    binding.Mode = string.IsNullOrEmpty(ValueBindingName) ? BindingMode.Default : BindingMode.TwoWay;
                    enumerationCmb.SetBinding(EditableComboBox.TextProperty, binding);
                }
            }
            else if (numericBoolTbk.Visibility == Visibility.Visible)
            {
                // The multi-binding's mode follows the same rule as the value binding, so an edit
                // can flow back through the converter's ConvertBack.
                var bindingIsChecked = new MultiBinding
                {
                    Converter = _booleanToNumericMultiConverter,
                    ValidatesOnExceptions = true,
                    Mode = string.IsNullOrEmpty(ValueBindingName) ? BindingMode.Default : BindingMode.TwoWay
                };

                var valueBinding = new Binding(ValueBindingName)
                {
                    Mode = string.IsNullOrEmpty(ValueBindingName) ? BindingMode.Default : BindingMode.TwoWay
                };

                bindingIsChecked.Bindings.Add(valueBinding);
                // The value binding is added before Expression, so the converter gets the value
                // first; the Expression binding keeps the default mode.
                bindingIsChecked.Bindings.Add(new Binding("Expression"));

                numericBoolTbk.SetBinding(EditableTextBlock.TextProperty, bindingIsChecked);
            }
            else if (stringBoolTbk.Visibility == Visibility.Visible)
            {
                // BooleanToStringMultiConverter.ConvertBack returns Binding.DoNothing for the
                // Expression slot, so an edit writes only the value source.
                var bindingIsChecked = new MultiBinding
                {
                    Converter = _booleanToStringMultiConverter,
                    Mode = string.IsNullOrEmpty(ValueBindingName) ? BindingMode.Default : BindingMode.TwoWay
                };

                var valueBinding = new Binding(ValueBindingName)
                {
                    Mode = string.IsNullOrEmpty(ValueBindingName) ? BindingMode.Default : BindingMode.TwoWay
                };

                bindingIsChecked.Bindings.Add(valueBinding);
                // BooleanToStringMultiConverter reads values[0] as the value and values[1] as the
                // expression text, so this order must be kept.
                bindingIsChecked.Bindings.Add(new Binding("Expression"));

                stringBoolTbk.SetBinding(EditableTextBlock.TextProperty, bindingIsChecked);
            }
        }
    }
}
