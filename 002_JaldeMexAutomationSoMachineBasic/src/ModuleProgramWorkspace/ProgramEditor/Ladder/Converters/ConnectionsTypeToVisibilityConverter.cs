/*
 * One-way converter that shows an element only when a connector flags value contains every bit of
 * the flag passed as the binding parameter. The parameter's text must parse as an integer, while
 * the value itself is unboxed as an int. For example, value 6 with parameter 2 gives Visible
 * because 6 & 2 is 2, while parameter 1 gives Collapsed; parameter 0 always gives Visible.
 */
using System;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    public class ConnectionsTypeToVisibilityConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <param name="value">ProgramElementConnectorTypes flags value</param>
        /// <param name="targetType">Object</param>
        /// <param name="parameter">ProgramElementConnectorTypes single value to test</param>
        /// <param name="culture">Culture</param>
        /// <returns> Visibility</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int tParam;
            // A null value or parameter, or a parameter that is not an integer, falls through to
            // Collapsed.
            if (parameter != null && value != null && int.TryParse(parameter.ToString(), out tParam))
            {
                var tValue = (int)value;
                if ((tValue & tParam) == tParam)
                {
                    return Visibility.Visible;
                }
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
