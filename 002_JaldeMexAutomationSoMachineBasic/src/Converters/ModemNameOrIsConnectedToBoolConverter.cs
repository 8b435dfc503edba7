using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters
{
    /// <summary>
    /// The display editors can be used while no modem holds the serial line and no controller is
    /// connected.
    /// </summary>
    public class ModemNameOrIsConnectedToBoolConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            string modem = values != null && values.Length > 0 ? values[0] as string : null;
            var context = SoMachineBasicContext.Instance.ApplicationContext;
            return string.IsNullOrEmpty(modem) && (context == null || !context.IsConnected);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
