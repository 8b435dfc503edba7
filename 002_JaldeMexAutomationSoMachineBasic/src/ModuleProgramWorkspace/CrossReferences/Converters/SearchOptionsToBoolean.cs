/*
 * Binds one flag of a SearchOptions value to a boolean, such as a check box, and keeps the last
 * full value so ConvertBack can rebuild it; Convert must run first for that value to be current.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.CrossReferences.Converters
{
    public class SearchOptionsToBoolean : IValueConverter
    {
        /// <summary>
        /// Shared by every binding that uses this converter instance.
        /// </summary>
        private SearchOptions _options;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is SearchOptions && parameter != null)
            {
                _options = (SearchOptions)value;
                var searchOptions = (SearchOptions)parameter;
                // True only if every bit in the parameter is set, so a parameter of two flags
                // needs both.
                return ((_options & searchOptions) == searchOptions);
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool && parameter != null)
            {
                var isSet = (bool)value;
                var searchOptions = (SearchOptions)parameter;
                _options = isSet ? (_options | searchOptions) : (_options ^ searchOptions);
            }
            // Returns the stored value unchanged when the input is not a bool or the parameter is
            // null.
            return _options;
        }
    }
}
