using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.XtraReports.UI;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Converter
{
    /// <summary>
    /// Converts reportUnit to suitable unit
    /// </summary>
    public class MarginInfoConverter: IValueConverter
    {
        /// <summary>
        /// convert the data
        /// </summary>
        /// <param name="value">sourceTypeing</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">margin of the report</param>
        /// <param name="culture">culture info</param>
        /// <returns>Formated string.</returns>
        public object Convert(object value, Type targetType,
           object parameter, CultureInfo culture)
        {
            // The value must be a boxed ReportUnit; any other type makes the cast throw.
            ReportUnit reportUnit = (ReportUnit)value;

            // Any unit other than hundredths of an inch is reported in millimetres. The pair 2 and
            // 50.8 is the same length in both units, since 2 in × 25.4 = 50.8 mm.
            return (reportUnit == ReportUnit.HundredthsOfAnInch) ? String.Format(LocalizationResources.InfoMargin, 2d, LocalizationResources.ReportUnitInches.ToLower(CultureInfo.CurrentCulture)) : String.Format(LocalizationResources.InfoMargin, 50.8, LocalizationResources.ReportUnitMillimeters.ToLower(CultureInfo.CurrentCulture)); 
        }

        /// <summary>
        /// Convert back the value
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">margin of the report</param>
        /// <param name="culture">culture info</param>
        /// <returns>default value</returns>
        public object ConvertBack(object value, Type targetType,
         object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
