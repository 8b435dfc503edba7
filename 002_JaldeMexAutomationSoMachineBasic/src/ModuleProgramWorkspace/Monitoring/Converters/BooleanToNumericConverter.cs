using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
    internal class BooleanToNumericConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, Object parameter, CultureInfo culture)
        {
            // A bit's value is its object's Value, the text "1" or "0" the controller reads.
            var text = value as string;
            if (text == "1" || text == "0")
            {
                value = text == "1";
            }
            if (value != null && value is bool)
            {
                // With a true parameter the value is shown as "0"/"1", otherwise as
                // "True"/"False"; any other value gives an empty string.
                if (parameter != null && parameter is bool && ((bool)parameter == true))
                {
                    // String formattage of a digital value (ex 0 or 1), UI use the ascii -> bitchain (SPCE-59263)
                    return !((bool)value) ? @"0" : @"1";
                }

                return ((bool)value).ToString();
            }
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            bool result;
            // Only "True"/"False" text parses; anything else, including "0"/"1", returns an empty
            // string to the source.
            if(Boolean.TryParse((value!=null?value.ToString():null), out result))
            {
                return result;
            }
            return string.Empty;
        }
    }
}
