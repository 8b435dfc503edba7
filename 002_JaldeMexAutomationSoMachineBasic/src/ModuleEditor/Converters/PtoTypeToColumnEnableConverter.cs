using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    /// <summary>
    /// Convertor for the IsReadOnly property of the DataGridView of PTO
    /// </summary>
    public class PtoTypeToColumnEnableConverter : IValueConverter
    {
        /// <summary>
        /// Convert method for the IsReadOnly property 
        /// </summary>
        /// <param name="value">Pto type</param>
        /// <param name="targetType">Parameter</param>
        /// <param name="parameter">Parameter</param>
        /// <param name="culture">culture</param>
        /// <returns>true if readonly column</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null or any value that is not a PtoTypeEnum yields false.
            if(value != null)
            {
                if (value is PtoTypeEnum)
                {
                    // Without an EnableColumnForTypeEnum parameter, both Pls and Pwm enable the
                    // column.
                    var enableColumn = EnableColumnForTypeEnum.PlsAndPwm;
                    if(parameter != null && parameter is EnableColumnForTypeEnum)
                    {
                        enableColumn = (EnableColumnForTypeEnum)parameter;
                    }

                    var ptoType = (PtoTypeEnum) value;
                    // Pls always enables the column; Pwm only does when the parameter is
                    // PlsAndPwm.
                    if (ptoType == PtoTypeEnum.Pls || (ptoType == PtoTypeEnum.Pwm && enableColumn == EnableColumnForTypeEnum.PlsAndPwm))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Method ConvertBack
        /// </summary>
        /// <param name="value">object</param>
        /// <param name="targetType">Type</param>
        /// <param name="parameter">object</param>
        /// <param name="culture">CultureInfo</param>
        /// <returns>The same value</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returned unchanged, so a bound source receives the boolean back as it is.
            return value;
        }
    }
}
