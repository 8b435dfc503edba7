/*
 * Builds the tooltip of an instruction from its operands. Each item is a MonitoredObjectViewModel,
 * and one MultiBinding with MonitoringToolTipConverter gathers a child binding per displayed
 * value. Each child indexes the DataContext as "[i].path", where i is the item's position in
 * Items. The tooltip binding is rebuilt on construction, on template apply, on item changes, on
 * toggles of Subscribe and on two application-context property changes, and it is cleared when
 * Subscribe is false. The converter for each item depends on whether it is monitored, digital, an
 * enumeration, analog or constant, and on the application-wide hexadecimal setting read at build
 * time.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.Converters;
using System;
using System.ComponentModel;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring
{
	/// <summary>
	/// Item container that shows the monitoring values of an instruction
	/// It connects to its item to the binding properties defined in the item data, and add it a multivalue binding for the values
	/// </summary>
   public class CustomInstructionMonitoringControl : ItemsControl
    {
        #region Private Members

        /// <summary>
        /// The converters are static, so every instance of this control shares them, along with any
        /// state a converter keeps between calls.
        /// </summary>
        private static readonly MonitoringToolTipConverter TooltipConverter = new MonitoringToolTipConverter();
        private static readonly ForceToStringConverter ForceToStringConverter = new ForceToStringConverter();
        private static readonly AnalogIoValueToBaseNumberConverter AnalogIoValueToBaseNumberConverter = new AnalogIoValueToBaseNumberConverter();
        private static readonly BooleanToNumericConverter BooleanToNumericConverter = new BooleanToNumericConverter();
        private static readonly ExtractedBooleanToNumericConverter ExtractedBooleanToNumericConverter = new ExtractedBooleanToNumericConverter();
        private static readonly ExtractedBooleanToStringConverter ExtractedBooleanToStringConverter = new ExtractedBooleanToStringConverter();
        private static readonly EnumToStringValueConverterForMonitoring EnumToStringValueConverter = new EnumToStringValueConverterForMonitoring();
        #endregion Private Members
        #region Initialization

        static CustomInstructionMonitoringControl()
        {
			// The default of true means bindings are built without setting Subscribe; the callback
			// reacts to every later change.
			SubscribeProperty = DependencyProperty.Register("Subscribe", typeof(bool), typeof(CustomInstructionMonitoringControl),
	           new PropertyMetadata(true, Callback));
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomInstructionMonitoringControl), new FrameworkPropertyMetadata(typeof(CustomInstructionMonitoringControl)));
        }

        public CustomInstructionMonitoringControl()
        {
            // The application context handler is attached only while the control is loaded, so the
            // context stops calling this control once it leaves the visual tree.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            ToolTipService.SetShowOnDisabled(this, true);
            // Does nothing while ItemsSource is still null, since both halves check it.
            RebuildBinding();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            RebuildBinding();
        }

        #endregion Initialization

        #region properties

		/// <summary>
		/// Dependency Property for the Subscribe property
		/// </summary>
		public static readonly DependencyProperty SubscribeProperty;
		/// <summary>
		/// Value that determines whether the monitored value bindings should be (re)built
		/// </summary>
		public bool Subscribe
		{
			get { return (bool)GetValue(SubscribeProperty); }
			set { SetValue(SubscribeProperty, value); }
		}

		private static void Callback(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var viewModel = d as CustomInstructionMonitoringControl;
			if (viewModel != null)
			{
				if (viewModel.Subscribe)
				{
					// we need to maintain the binding from here because we need the index of the MonitoredObjectViewModel in its parent collection

					viewModel.CreateBinding();
				}
				else
				{
					viewModel.RemoveBinding();
				}
			}
		}
		#endregion properties

        #region Private Methods

        void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().ApplicationContext.PropertyChanged -= ApplicationContextOnPropertyChanged;
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;
        }
        void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var applicationContext = sender as IApplicationContext;
            // Only these two property names trigger a rebuild; the hexadecimal setting is read
            // while building, so existing bindings keep the old converter until they are rebuilt.
            if (Subscribe && applicationContext != null && (e.PropertyName.Equals("AreMonitoredValuesInHexadecimal") || e.PropertyName.Equals("BitIndexedValueChanged")))
            {
                RebuildBinding();
            }
        }

		private void RebuildBinding()
		{
			// Clearing first means the tooltip never keeps a binding built from an older item list
			// or setting.
			RemoveBinding();
			CreateBinding();
		}

		private void CreateBinding()
		{
			if (ItemsSource != null)
			{
				var multibinding = new MultiBinding
				{
					Converter = TooltipConverter
				};

				for (var i = 0; i < Items.Count; i++)
				{
					// Each item must be a MonitoredObjectViewModel. Items with an empty
					// ValueBindingName add nothing, so child bindings follow item order but not
					// item positions: for example, items 0 and 2 may give the converter values
					// from "[0].Value" and then "[2].Value".
					var monitoredObjectViewModel =
			    Items.GetItemAt(i) as MonitoredObjectViewModel;

					if (!string.IsNullOrEmpty(monitoredObjectViewModel.ValueBindingName))
					{
						if (monitoredObjectViewModel.IsMonitored)
						{
							if (monitoredObjectViewModel.IsDigital)
							{
								// Force message
								var forceableObject =
						monitoredObjectViewModel.BaseObject as IForcableObject;
								if (forceableObject != null)
								{
									// ForceToStringConverter gives the force label plus a space
									// unless Force is OffAll, and its ConvertBack throws
									// NotSupportedException, so this child stays one-way.
									var forceToString = new Binding(string.Format("[{0}].Force", i))
									{
										Converter = ForceToStringConverter,
									};
									if (!string.IsNullOrEmpty(monitoredObjectViewModel.ValueBindingName))
									{
										forceToString.Mode = BindingMode.OneWay;
									}
									multibinding.Bindings.Add(forceToString);
								}

								var writableBoolean =
						monitoredObjectViewModel.BaseObject as
						IWritableValue<bool>;
					
								if (writableBoolean != null)
								{ 
									// The parameter is true for bit-string operands, which makes
									// BooleanToNumericConverter show "0" or "1"; other operands
									// show "True" or "False".
									var value = new Binding(string.Format("[{0}].{1}", i,
							monitoredObjectViewModel.ValueBindingName))
									{
										Converter = BooleanToNumericConverter,
										ConverterParameter = (OperandTypeHelpers.IsBitString(monitoredObjectViewModel.OperandVariable.RangeType)),
									};
									if (!string.IsNullOrEmpty(monitoredObjectViewModel.ValueBindingName))
									{
										value.Mode = BindingMode.TwoWay;
									}
									multibinding.Bindings.Add(value);
								}
								else
								{
									// Digital values that are not writable booleans are read as
									// one bit of an integer, selected by the item's Expression,
									// and shown as "True" or "False".
									var value = new Binding(string.Format("[{0}].{1}", i,
							monitoredObjectViewModel.ValueBindingName))
									{
										Converter = ExtractedBooleanToStringConverter
									};
									if (!string.IsNullOrEmpty(monitoredObjectViewModel.ValueBindingName))
									{
										value.Mode = BindingMode.TwoWay;
										value.ConverterParameter = monitoredObjectViewModel.Expression;
									}
									multibinding.Bindings.Add(value);
								}
							}
							else if (monitoredObjectViewModel.IsFbEnumeration)
							{
								var value = new Binding(string.Format("[{0}].{1}", i,
						monitoredObjectViewModel.ValueBindingName))
								{
									Converter = EnumToStringValueConverter
								};
								if (!string.IsNullOrEmpty(monitoredObjectViewModel.ValueBindingName))
								{
									value.Mode = BindingMode.TwoWay;
								}
								multibinding.Bindings.Add(value);
							}
							else if (monitoredObjectViewModel.IsAnalog)
							{
								// Read once per build; a later change reaches existing tooltips
								// only through the rebuild in ApplicationContextOnPropertyChanged.
								if (ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().ApplicationContext.AreMonitoredValuesInHexadecimal)
								{
									// In hexadecimal mode the analog value goes through
									// AnalogIoValueToBaseNumberConverter with parameter 16 and is
									// padded with one space on each side.
									var value = new Binding(string.Format("[{0}].{1}", i,
						monitoredObjectViewModel.ValueBindingName))
									{
										Converter = AnalogIoValueToBaseNumberConverter,
										ConverterParameter = 16,
										Mode = (!string.IsNullOrEmpty(monitoredObjectViewModel.ValueBindingName) ? BindingMode.TwoWay : BindingMode.Default),
										StringFormat = " {0} ",
									};
									multibinding.Bindings.Add(value);
								}
								else
								{
									var value = new Binding(string.Format("[{0}].{1}", i,
						monitoredObjectViewModel.ValueBindingName));
									if (!string.IsNullOrEmpty(monitoredObjectViewModel.ValueBindingName))
									{
										value.Mode = BindingMode.TwoWay;
										value.StringFormat = " {0} ";
									}
									multibinding.Bindings.Add(value);
								}
							}
						}
						else if (monitoredObjectViewModel.IsConstant)
						{
							// Unmonitored constants show their raw value, padded the same way.
							var value = new Binding(string.Format("[{0}].{1}", i,
					monitoredObjectViewModel.ValueBindingName));
							if (!string.IsNullOrEmpty(monitoredObjectViewModel.ValueBindingName))
							{
								value.Mode = BindingMode.TwoWay;
								value.StringFormat = " {0} ";
							}
							multibinding.Bindings.Add(value);
						}
						else
						{
							// Items that are neither monitored nor constant show their
							// DisplayedExpression instead of the property named by
							// ValueBindingName.
							var value = new Binding(string.Format("[{0}].{1}", i,
						"DisplayedExpression"));
							if (!string.IsNullOrEmpty(monitoredObjectViewModel.DisplayedExpression))
							{
								value.Mode = BindingMode.TwoWay;
								value.StringFormat = " {0} ";
							}
							multibinding.Bindings.Add(value);
						}
					}
				}
				// The tooltip is bound even when no item added a child binding.
				SetBinding(ToolTipProperty, multibinding);
			}
		}

		private void RemoveBinding()
		{
			// Without ItemsSource no tooltip binding was ever set, so there is nothing to clear.
			if (ItemsSource != null)
			{
				BindingOperations.ClearBinding(this, ToolTipProperty);
			}
		}

		#endregion Private Methods

        #region Overridden Method

        /// <summary>
        /// Any change to the items reruns the build; SetBinding replaces the previous tooltip
        /// binding, so no prior removal is needed when Subscribe is true.
        /// </summary>
        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
			if (Subscribe)
			{
				CreateBinding();
			}
			else
			{
				RemoveBinding();
			}
        }
        #endregion Overridden Method
    }
}
