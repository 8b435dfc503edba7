/*
 * Lets a single ReplaceOptions value drive a group of boolean controls. Each control binds with
 * one option as its parameter. It shows true when that option is the current one, and checking it
 * writes that option back.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.CrossReferences.Converters
{
    using System;
    using System.Globalization;
    using System.Windows.Data;
    using Business.Controllers.ModuleProgramWorkspace.CrossReferences;

    public class ReplaceOptionsToBoolean : IValueConverter
    {
        private ReplaceOptions _options;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // If either the value or the parameter is not a ReplaceOptions, including null, the
            // result is false.
            if (value is ReplaceOptions && parameter is ReplaceOptions)
            {
                _options = (ReplaceOptions)value;
                var par = (ReplaceOptions)parameter;
                return _options == par;
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a true value produces an option; unchecking returns null instead of the
            // control's own option. A non-null parameter that is not a ReplaceOptions makes the
            // cast below throw.
            if (value is bool && parameter != null)
            {
                bool val = (bool)value;
                var par = (ReplaceOptions)parameter;
                if (val)
                {
                    return par;
                }
            }
            return null;
        }
    }
}
