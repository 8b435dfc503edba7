namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    #region Using Directives

    using System;
    using System.Globalization;
    using System.Windows.Data;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

    #endregion

    /// <summary>
    /// <see cref="IValueConverter"/> used to convert a boolean value into a string representation
    /// </summary>
    public class BooleanToStringConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        /// <summary>
        /// Convert boolean value to local displayed value <see cref="LocalizationResources"/>
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any value that is not a bool, null included, is shown as an empty string.
            if (value != null && value is bool)
            {
                // The localized true/false text is used here instead of bool.ToString, so the
                // label follows the UI language.
                if ((bool) value)
                {
                    return LocalizationResources.functionBlockPropertyTrueValue;
                }

                return LocalizationResources.functionBlockPropertyFalseValue;
            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
