/*
 * One-way converter that reports whether a count is positive. A value whose text parses as an
 * integer greater than zero gives true; zero, negatives, null and non-numeric text give false.
 * ConvertBack is not supported and throws NotImplementedException.
 */
using System;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    public class IsNotEmptyConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Try to extract the int value from the object
            int count;
            if (value != null && int.TryParse(value.ToString(), out count))
            {
                return count > 0;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
