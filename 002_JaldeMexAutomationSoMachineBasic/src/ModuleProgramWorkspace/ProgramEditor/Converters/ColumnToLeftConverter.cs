/*
 * Converts a ladder column index to a horizontal offset by multiplying it by
 * LadderSettings.CellWidth, and converts an offset back to a column by integer division, which
 * drops any remainder. Text that is not a whole number, such as "12.5", converts to 0 in both
 * directions.
 */
using System;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Converters
{
    using Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;

    /// <summary>
    ///   Converts colum value to a length 
    /// </summary>
    public class ColumnToLeftConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int res;
            return int.TryParse(value.ToString(), out res) ? res * LadderSettings.CellWidth : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int res;
            return int.TryParse(value.ToString(), out res) ? res / LadderSettings.CellWidth : 0;
        }

        #endregion
    }
}
