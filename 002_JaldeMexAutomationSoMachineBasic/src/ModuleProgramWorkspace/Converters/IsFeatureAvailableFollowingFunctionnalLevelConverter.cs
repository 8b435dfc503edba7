/*
 * One-way WPF converter that parses both the bound value and the converter parameter as
 * ManagementLevel names and returns true when the value's level is at least the parameter's level.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Converters
{
    public class IsFeatureAvailableFollowingFunctionnalLevelConverter : IValueConverter
    {
        #region IValueConverter implementation

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A missing value or parameter throws instead of returning a default.
            if (value == null || parameter == null)
            {
                throw new InvalidOperationException();
            }
            
            // Parsing ignores case. A name that is not in ManagementLevel makes Enum.Parse throw,
            // and the comparison uses the enum's underlying numeric order.
            var valueLevel = (ManagementLevel)Enum.Parse(typeof(ManagementLevel), value.ToString(), true);
            var contextLevel = (ManagementLevel)Enum.Parse(typeof(ManagementLevel), parameter.ToString(), true);

            return valueLevel >= contextLevel;
        }

        /// <summary>
        /// Back conversion is not supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
