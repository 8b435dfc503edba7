using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Converter
{
    /// <summary>
    /// convert grid size for report ladder
    /// </summary>
    public class ReportLadderGridSizeConverter : IValueConverter
    {
        /// <summary>
        /// convert to required format.
        /// </summary>
        /// <param name="value">data got for conversion.</param>
        /// <param name="targetType">target type.</param>
        /// <param name="parameter">parameters for conversion.</param>
        /// <param name="culture">culture details.</param>
        /// <returns>conereted data</returns>
        public object Convert(object value, Type targetType,
           object parameter, CultureInfo culture)
        {
            if (value is int)
            {
                // Only the parameter "Width", with any casing, selects cell width; any other or
                // null parameter selects cell height.
                if (parameter != null && string.Compare((string)parameter, "Width", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // The value is a cell count, so 3 cells give 3 × CellWidth.
                    return (int)value * LadderSettings.CellWidth;
                }

                return (int)value * LadderSettings.CellHeight;
            }
            // A value that is not an int, including null, gives a size of 0.
            return 0;
        }

        /// <summary>
        /// convert back to required format.
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <param name="targetType">target type.</param>
        /// <param name="parameter">parameters for conversion.</param>
        /// <param name="culture">culture details.</param>
        /// <returns>converted data back</returns>
        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            return null;
        }
    }
}
