/*
 * Maps each configuration view type to a WPF element and hands out the same element for that type
 * on every later request. A single shared selector holds a dictionary cache; GetView checks it and
 * calls CreateView only on the first request for a given type, then stores and returns the result.
 * Because of this cache, a view's constructor runs once per type, and its state, bindings and
 * event handlers stay with it for as long as the selector lives. Types that no case handles give
 * null, and that null is cached too.
 */
using System.Collections.Generic;
using System.Text;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    public class ConfigurationViewSelector
    {
        /// <summary>
        /// Cache of views keyed by view type, filled lazily by GetView; entries are never removed
        /// or replaced.
        /// </summary>
        private readonly Dictionary<ConfigurationViewType, FrameworkElement> _configurationViews;
        private static ConfigurationViewSelector _instance;

        public static ConfigurationViewSelector Instance
        {
            get
            {
                // The instance is created on first access and reused after that, so all callers
                // share one view cache.
                return _instance ?? (_instance = new ConfigurationViewSelector());
            }
        }

        private ConfigurationViewSelector()
        {
            _configurationViews = new Dictionary<ConfigurationViewType, FrameworkElement>();
        }

        public FrameworkElement GetView(ConfigurationViewType viewId)
        {
            // The lookup is by key, not by value, so a null stored for an unhandled type counts as
            // present and is returned again without another CreateView attempt.
            if (!_configurationViews.ContainsKey(viewId))
            {
                _configurationViews.Add(viewId, CreateView(viewId));
            }
            return _configurationViews[viewId];
        }

        /// <summary>
        /// Builds a new view for the given type with no caching of its own; GetView is the path
        /// that adds reuse.
        /// </summary>
        private static FrameworkElement CreateView(ConfigurationViewType viewId)
        {
            // Stays null when no case below matches, and callers then receive null.
            FrameworkElement view = null;
            switch (viewId)
            {
                //Device information type views
                case ConfigurationViewType.DeviceInformation:
                case ConfigurationViewType.PaceMode:
                case ConfigurationViewType.PaceMode_2:
                case ConfigurationViewType.SmartGenMode:
                case ConfigurationViewType.SmartGenMode_2:
                case ConfigurationViewType.SmartGenSMS:
                case ConfigurationViewType.SmartGenSMS_2:
                    // These seven types share one view class, but each type gets its own instance
                    // because the cache is keyed by type.
                    view = new DeviceInformations();
                    break;

                case ConfigurationViewType.Error:
                    view = new ErrorView();
                    break;

                // AnalogIo type views
                case ConfigurationViewType.AnalogInput:
                case ConfigurationViewType.AnalogOutput:
                case ConfigurationViewType.TM2AnalogIOMixed:
                    // viewId is passed in because AnalogIOConfiguration uses it on load to choose
                    // which grid columns to show, for example fallback for outputs and filter and
                    // sampling for inputs.
                    view = new AnalogIOConfiguration(viewId);
                    break;

                // NtcAnalogIo type views            
                case ConfigurationViewType.TM2AnalogInputNtc:
                case ConfigurationViewType.TM3AnalogInputNtc:
                    // The two temperature-input types map to the same grid class, one instance per
                    // type.
                    view = new NtcAnalogIoConfigurationDataGrid();
                    break;

                // Discret input views 
                case ConfigurationViewType.DiscretInput:
                    view = new DiscretInputsConfiguration();
                    break;

                // CPU inputs                
                case ConfigurationViewType.CPUInput:
                    view = new DiscretInputsCpuConfiguration();
                    break;

                // CPU outputs
                case ConfigurationViewType.CPUOutput:
                    view = new DiscretOutputsCpuConfiguration();
                    break;

                // Discret output views 
                case ConfigurationViewType.DiscretOutput:
                    view = new DiscretOutputsConfiguration();
                    break;

                // Serial line views
                // Serial line "my way" (serial line) view
                case ConfigurationViewType.SerialLine:
                case ConfigurationViewType.Embedded:
                    // SerialLine and Embedded both get a SerialLineConfiguration, each type with
                    // its own cached instance.
                    view = new SerialLineConfiguration();
                    break;

                case ConfigurationViewType.Modbus:
                    view = new SerialLineModbusConfiguration();
                    break;

                case ConfigurationViewType.Ascii:
                    view = new SerialLineAsciiConfiguration();
                    break;

                // HMI panel serial link view
                case ConfigurationViewType.Display:
                    view = new SerialLineDisplayConfiguration();
                    break;

                // IO scanner view
                case ConfigurationViewType.IoScanner:
                    view = new SerialLineIoScannerConfiguration();
                    break;

                // HSC
                case ConfigurationViewType.HighSpeedCounter:
                    view = new HighSpeedCounterDataGrid();
                    break;

                // PTO
                case ConfigurationViewType.PulseGenerator:
                    view = new PulseGeneratorDataGrid();
                    break;

                // Ethernet view
                case ConfigurationViewType.Ethernet:
                    view = new EthernetConfiguration();
                    break;

                // Ethernet/IP view
                case ConfigurationViewType.EthernetIp:
                    view = new EthernetIpConfiguration();
                    break;

                // Ethernet Modbus configuration view
                case ConfigurationViewType.ModbusConfiguration:
                    view = new ModbusConfiguration();
                    break;
                // Consumption information view
                case ConfigurationViewType.ConsumptionInformation:
                    view = new ConsumptionInformation();
                    break;
            }
            return view;
        }
    }
}
