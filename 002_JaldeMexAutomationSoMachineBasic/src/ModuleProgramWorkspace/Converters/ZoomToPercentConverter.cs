using System;
using System.Globalization;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    public class ZoomToPercentConverter : IValueConverter
    {
        #region IValueConverter Members
        /// <summary>
        /// Converts the specified value in percentage string.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="culture">The culture.</param>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is double)
            {
                // The zoom value is scaled by ten for display, so 10.0 shows as "100%" in the
                // given culture.
                return String.Format(culture, "{0}%", (double) value*10);
            }

            // Null or non-double input shows nothing, not "0%".
            return String.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
