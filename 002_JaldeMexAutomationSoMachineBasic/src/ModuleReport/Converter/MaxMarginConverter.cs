using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using DevExpress.XtraReports.UI;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.Converter
{
    /// <summary>
    ///  Converts reportUnit to suitable unit, this multiconvertor needs the current safe margin as a parameter
    /// </summary>
    public class MaxMarginConverter: IMultiValueConverter
    {
        /// <summary>
        /// Convert reportUnit to suitable unit.
        /// </summary>
        /// <param name="values">parameters required for conversion</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">Custom mapping parameter</param>
        /// <param name="culture">culture info</param>
        /// <returns>Formated string.</returns>
        public object Convert(object[] values, Type targetType,
            object parameter, CultureInfo culture)
        {
            double margin = 0d;

            // Expects three bindings; an unset first value or a different count yields a margin of
            // 0. Only the first two values are read.
            if (values.Length == 3 && values[0] != DependencyProperty.UnsetValue)
            {
                ReportUnit reportUnit = (ReportUnit)values[0];
                var customMargin = (double)values[1];
                // Tenths of a millimetre scale by 25.4 so the result stays in the same physical
                // length as the inch case.
                double marginMm = reportUnit == ReportUnit.TenthsOfAMillimeter ? 25.4 : 1d;
                // The 200 limit is in hundredths of an inch. For example, a custom margin of 50
                // gives (200 - 50) / 100 = 1.5 in, or 1.5 × 25.4 = 38.1 in tenth-millimetre units;
                // a margin of 200 or more gives 0.
                margin = (200d > customMargin) ? (200d - customMargin) / 100d * marginMm : 0d;
            }

            return margin;
        }

        /// <summary>
        /// Convert back the value
        /// </summary>
        /// <param name="value">value to convert</param>
        /// <param name="targetTypes">target type</param>
        /// <param name="parameter">marge en double</param>
        /// <param name="culture">culture info</param>
        /// <returns>default value</returns>
        public object[] ConvertBack(object value, Type[] targetTypes,
            object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
