/*
 * Values go to the binding target unchanged. On the way back, commas become dots and the text is
 * parsed as an invariant-culture float.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Monitoring.Converters
{
    public class ComaToDotConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return null;
            }

            // Example: "3,5" becomes "3.5" and returns 3.5f. "12" has no dot, so the original
            // value comes back unparsed. "1,2,3" becomes "1.2.3", fails parsing, and comes back as
            // that string.
            var result = value.ToString().Replace(",", "."); // replaces coma by dot

            if (result.Contains(".")) // no need to do anything if no dot
            {
                float numFloat;
                if (float.TryParse(result, System.Globalization.NumberStyles.Float, CultureInfo.InvariantCulture, out numFloat))
                {
                    return numFloat;
                }
                return result;
            }
            
            return value;
        }

        #endregion
    }
}
