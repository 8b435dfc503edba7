/*
 * Shows a monitored value as text, and for digital values also its force state, by building
 * bindings in code on two text blocks taken from the control template. Bindings are rebuilt when
 * the view model changes, when the template is applied, or when the application context reports a
 * change to "AreMonitoredValuesInHexadecimal" or "BitIndexedValueChanged". Each rebuild clears the
 * old bindings before creating new ones. The binding chosen depends on whether the view model is
 * digital, an enumeration, analog or none of these, and analog values can be shown in base 16. The
 * control listens to the application context only while loaded.
 */
#region

using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.Converters;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring
{
    public class CustomNumericValueMonitoringControl : Control
    {
        #region DependencyProperties
        /// <summary>
        /// Defaults to null; the change callback rebuilds the bindings for the new view model.
        /// </summary>
        public static readonly DependencyProperty MonitoredObjectViewModelProperty =
            DependencyProperty.Register("MonitoredObjectViewModel", typeof (MonitoredObjectViewModel), typeof (CustomNumericValueMonitoringControl),
                                        new PropertyMetadata(null, OnMonitoredObjectViewModelChanged));

        public MonitoredObjectViewModel MonitoredObjectViewModel
        {
            get { return (MonitoredObjectViewModel) GetValue(MonitoredObjectViewModelProperty); }
            set { SetValue(MonitoredObjectViewModelProperty, value); }
        }

        /// <summary>
        /// Does nothing before the template is applied, because OnApplyTemplate builds the bindings
        /// itself then. A null new value only clears the existing bindings.
        /// </summary>
        private static void OnMonitoredObjectViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CustomNumericValueMonitoringControl customMonitoringControl = d as CustomNumericValueMonitoringControl;
            if (customMonitoringControl != null && customMonitoringControl._realTimeValueTbk != null)
            {
                customMonitoringControl.ClearBinding();
                if (customMonitoringControl.MonitoredObjectViewModel != null)
                {
                    customMonitoringControl.CreateBinding();
                }
            }
        }
        #endregion DependencyProperties

        #region Members
        /// <summary>
        /// Converters are static, so every instance of the control shares the same converter
        /// objects.
        /// </summary>
        private static readonly ForceToStringConverter ForceToStringConverter = new ForceToStringConverter();

        private static readonly AnalogIoValueToBaseNumberConverter AnalogIoValueToBaseNumberConverter =
            new AnalogIoValueToBaseNumberConverter();

        private static readonly BooleanToNumericMultiConverter BooleanToNumericMultiConverter = new BooleanToNumericMultiConverter();
        private static readonly BooleanToStringMultiConverter BooleanToStringMultiConverter = new BooleanToStringMultiConverter();
        private static readonly EnumToStringValueConverterForMonitoring EnumToStringValueConverter = new EnumToStringValueConverterForMonitoring();
        /// <summary>
        /// Resolved once through the service locator in the constructor; its ApplicationContext
        /// supplies the hexadecimal setting and the change notifications.
        /// </summary>
        private readonly ISoMachineBasicContext _context;
        private TextBlock _forceValueTbk;
        /// <summary>
        /// Both text blocks stay null until OnApplyTemplate runs, and they are also null if the
        /// template has no element of that name and type.
        /// </summary>
        private TextBlock _realTimeValueTbk;
        #endregion Members

        #region Constructors
        static CustomNumericValueMonitoringControl()
        {
            // Points the default style key at this type, so the theme style for this control
            // supplies the template holding the named text blocks.
            DefaultStyleKeyProperty.OverrideMetadata(typeof (CustomNumericValueMonitoringControl), new FrameworkPropertyMetadata(typeof (CustomNumericValueMonitoringControl)));
        }

        public CustomNumericValueMonitoringControl()
        {
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            // Subscribing on Loaded and unsubscribing on Unloaded keeps the long-lived application
            // context from holding a handler while the control is out of the tree. A later reload
            // subscribes again.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            _context.ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;
        }
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            _context.ApplicationContext.PropertyChanged -= ApplicationContextOnPropertyChanged;
        }

        private void ApplicationContextOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("AreMonitoredValuesInHexadecimal") ||
                e.PropertyName.Equals("BitIndexedValueChanged"))
            {
                // Settings changes can arrive before the template is applied or while no view
                // model is set; rebinding then would target missing text blocks or a null view model.
                if (_realTimeValueTbk != null && MonitoredObjectViewModel != null)
                {
                    // Clearing first also removes the force binding, which only the digital branch
                    // sets again.
                    ClearBinding();
                    CreateBinding();
                }
            }
        }
        #endregion //Constructors

        #region Methods

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The "as" casts yield null rather than throwing when a named element is missing or is
            // not a TextBlock.
            _forceValueTbk = Template.FindName("forceValueTbk", this) as TextBlock;
            _realTimeValueTbk = Template.FindName("realTimeValueTbk", this) as TextBlock;
            // CreateBinding reads MonitoredObjectViewModel without a null check, so it is only
            // called here once the view model is set.
            ClearBinding();
            if (MonitoredObjectViewModel != null)
            {
                CreateBinding();
            }
        }

        private void ClearBinding()
        {
            BindingOperations.ClearBinding(_realTimeValueTbk, EditableTextBlock.TextProperty);
            BindingOperations.ClearBinding(_forceValueTbk, EditableTextBlock.TextProperty);
        }

        /// <summary>
        /// Expects a non-null view model, and the digital branch also needs the force text block.
        /// The bindings set no Source, so they resolve against each text block's DataContext. The
        /// branches are tested in order, so a view model flagged both digital and analog takes the
        /// digital branch.
        /// </summary>
        private void CreateBinding()
        {
            if (MonitoredObjectViewModel.IsDigital)
            {
                Binding forceBinding = new Binding("Force")
                    {
                        Converter = ForceToStringConverter
                    };

                // The force binding becomes one-way only when a value binding name exists;
                // otherwise it keeps the default mode of the Text property.
                if (!string.IsNullOrEmpty(MonitoredObjectViewModel.ValueBindingName))
                {
                    forceBinding.Mode = BindingMode.OneWay;
                }
                _forceValueTbk.SetBinding(TextBlock.TextProperty, forceBinding);


                // The converter receives the value and the "Expression" property together and
                // produces the displayed text from both.
                MultiBinding multiBinding = new MultiBinding
                    {
                        Converter = BooleanToStringMultiConverter
                    };

                // With a null or empty name the binding path is empty, so it binds to the data
                // context object itself.
                Binding binding = new Binding(MonitoredObjectViewModel.ValueBindingName);

                if (!string.IsNullOrEmpty(MonitoredObjectViewModel.ValueBindingName))
                {
                    binding.Mode = BindingMode.TwoWay;
                    multiBinding.Mode = BindingMode.TwoWay;

                }

                multiBinding.Bindings.Add(binding);
                multiBinding.Bindings.Add(new Binding("Expression"));

                _realTimeValueTbk.SetBinding(TextBlock.TextProperty, multiBinding);
            }
            else if (MonitoredObjectViewModel.IsFbEnumeration)
            {
                Binding enumBinding =
                    new Binding(MonitoredObjectViewModel.ValueBindingName)
                        {
                            Converter = EnumToStringValueConverter
                        };
                if (!string.IsNullOrEmpty(MonitoredObjectViewModel.ValueBindingName))
                {
                    enumBinding.Mode = BindingMode.TwoWay;
                }
                _realTimeValueTbk.SetBinding(TextBlock.TextProperty, enumBinding);

            }
            else if (MonitoredObjectViewModel.IsAnalog)
            {
                // The hexadecimal setting is read only when the binding is built, which is why a
                // change to it triggers a full rebuild.
                if (_context.ApplicationContext.AreMonitoredValuesInHexadecimal)
                {
                    // The converter receives 16 as its base. The format pads the converted text
                    // with one space on each side. The binding is two-way only when a binding name
                    // exists.
                    Binding numericintToHexBinding =
                        new Binding(MonitoredObjectViewModel.ValueBindingName)
                            {
                                Converter = AnalogIoValueToBaseNumberConverter,
                                ConverterParameter = 16,
                                Mode = string.IsNullOrEmpty(MonitoredObjectViewModel.ValueBindingName) ? BindingMode.Default : BindingMode.TwoWay,
                                StringFormat = " {0} "
                            };

                    _realTimeValueTbk.SetBinding(TextBlock.TextProperty, numericintToHexBinding);
                }
                else
                {
                    // In decimal display, the padding format is applied only together with two-way
                    // mode, so an empty binding name shows the bare value.
                    Binding valueBinding = new Binding(MonitoredObjectViewModel.ValueBindingName);
                    if (!string.IsNullOrEmpty(MonitoredObjectViewModel.ValueBindingName))
                    {
                        valueBinding.Mode = BindingMode.TwoWay;
                        valueBinding.StringFormat = " {0} ";
                    }
                    _realTimeValueTbk.SetBinding(TextBlock.TextProperty, valueBinding);
                }
            }
            else
            {
                // Values that are neither digital, enumeration nor analog get the same binding as
                // decimal analog values.
                Binding valueBinding = new Binding(MonitoredObjectViewModel.ValueBindingName);
                if (!string.IsNullOrEmpty(MonitoredObjectViewModel.ValueBindingName))
                {
                    valueBinding.Mode = BindingMode.TwoWay;
                    valueBinding.StringFormat = " {0} ";
                }
                _realTimeValueTbk.SetBinding(TextBlock.TextProperty, valueBinding);
            }
        }
        #endregion //Methods

    }
}
