using System;
using System.Globalization;
using System.Text;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    /// <summary>
    /// Convert configuration type to header view (text).
    /// </summary>
    public class ConfigurationTypeToHeaderLabelConverter : IValueConverter
    {
        // The header name template
        private const string HeaderNameTemplate = "hardwareConfigurationHeader{0}"; 

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // the header name (Device, Alarms, etc...)
            string header = null;

            // Added this property to indicate if the node displayed is a Serial line node (useful especially if we have more than 1 serial line in the future)
           
            bool isSerialLineNode = false;
            // The parameter is read as "true" or "false"; anything else leaves the node treated as
            // not a serial line.
            if (parameter != null)
            {
                bool.TryParse(parameter.ToString(), out isSerialLineNode);
            }

            // Get the configuration type
            var configType = (ConfigurationViewType)value;

            // On a serial line node the master maps to line 1 and the slave to line 2, before the
            // tab headers are looked up.
            if (isSerialLineNode)
            {
                if (configType == ConfigurationViewType.SerialLineMaster)
                {
                    return string.Format(JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.TreeItemNameSerialLine, 1);  // Serial line 1
                }
                if (configType == ConfigurationViewType.SerialLineSlave)
                {
                    return string.Format(JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.TreeItemNameSerialLine, 2);  // Serial line 2
                }
            }

            // First tab ? (Device/Alarms/...)
            switch (configType)
            {
                // All these overview views share the Device header, so the resource key is
                // hardwareConfigurationHeaderDevice.
                case ConfigurationViewType.DeviceInformations:
                case ConfigurationViewType.EncryptionInformations:
                case ConfigurationViewType.Summary:
                case ConfigurationViewType.Monitoring:
                case ConfigurationViewType.Connections:
                case ConfigurationViewType.ServicesSummary:
                case ConfigurationViewType.IOSlaveServiceSummary:
                    header = LocalizationResources.ResourceManager.GetString(string.Format(HeaderNameTemplate, "Device"));
                    break;
                // Serial line special case (1st tab = Master/Slave)
                default:
                    // Outside a serial line node the slave view reuses the master header, since
                    // the first serial tab is Master or Slave.
                    if (configType == ConfigurationViewType.SerialLineSlave)
                    {
                        header = LocalizationResources.ResourceManager.GetString(string.Format(HeaderNameTemplate, ConfigurationViewType.SerialLineMaster));
                    }
                    else
                    {
                        // The first name of the value completes the key, so SerialLineMaster gives
                        // hardwareConfigurationHeaderSerialLineMaster (ToString may give an alias:
                        // SerialLine1View for SerialLine); a missing resource returns null.
                        header = LocalizationResources.ResourceManager.GetString(string.Format(HeaderNameTemplate, StringEnum.FirstName(configType)));
                    }
                    break;
            }

            return header;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
