namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

    /// <summary>Converts message type enum to string values</summary>
    public class MessageTypeEnumConverter : IValueConverter
    {
        /// <summary>Converts a value. </summary>
        /// <param name="value">The value produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>A converted value.</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The is check already rejects null, so a null value and an unknown port both give an
            // empty string.
            if (value != null && value is MessagePortEnum)
            {
                MessagePortEnum tmp = (MessagePortEnum)value;
                switch (tmp)
                {
                    // NONE shows as empty text instead of a label, so no port is displayed.
                    case MessagePortEnum.NONE:
                        return string.Empty;

                    case MessagePortEnum.PORT_SERIAL1:
                        return LocalizationResources.functionBlockPropertyMessagePortSerial1;

                    case MessagePortEnum.PORT_SERIAL2:
                        return LocalizationResources.functionBlockPropertyMessagePortSerial2;

                    // The one Ethernet entry uses the general Ethernet label.
                    case MessagePortEnum.PORT_ETHERNET1:
                        return LocalizationResources.functionBlockPropertyMessagePortEthernet;

                    default:
                        break;
                }
            }

            return string.Empty;
        }

        /// <summary>Converts a value. </summary>
        /// <param name="value">The value that is produced by the binding target. </param>
        /// <param name="targetType">The type to convert to. </param>
        /// <param name="parameter">The converter parameter to use. </param>
        /// <param name="culture">The culture to use in the converter. </param>
        /// <returns>A converted value. If the method returns null, the valid null value is used.</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
