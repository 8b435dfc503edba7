/*
 * Turns a count bound from the debug view into the singular or plural word for warnings or errors,
 * with the converter parameter choosing which kind.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using Resources;

    public class WarningErrorPluralConverter : IValueConverter
    {
        private const string Warning = "WARNING";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int or the unboxing throws. Counts of 0 and 1 both take
            // the singular branch, and only 2 and above take the plural branch.
            var nbError = (int)value;
            // Only the exact string WARNING selects the warning texts; any other parameter,
            // including null, selects the error texts.
            var sortButton = (string)parameter;
            if (nbError > 1)
            {
                if (sortButton == Warning)
                {
                    return LocalizationResources.DebugViewWarnings;
                }
                else
                {
                    return LocalizationResources.DebugViewErrors;
                }
            }
            else
            {
                if (sortButton == Warning)
                {
                    return LocalizationResources.DebugViewWarning;
                }
                else
                {
                    return LocalizationResources.DebugViewError;
                }
            }
        }

        /// <summary>
        /// Converting back is not supported, so this converter only works in one-way bindings.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
		}
    }
}
