/*
 * Shows a localized preset size label for a function block: true becomes the double-word text and
 * false the single-word text from the localization resources. Any non-bool value, including null,
 * gives an empty string, and ConvertBack throws, so the binding must be one way.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Converters
{
    #region Using Directives

    using System;
    using System.Globalization;
    using System.Windows.Data;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

    #endregion

    /// <summary>
    /// <see cref="IValueConverter"/> used to display function block preset word value
    /// </summary>
    public class FunctionBlockPresetWordConverter : IValueConverter
    {
        #region Implementation of IValueConverter

        /// <summary>
        /// Convert boolean value to local displayed value <see cref="LocalizationResources"/>
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is bool)
            {
                var isDoubleWord = (bool) value;
                if (isDoubleWord)
                {
                    return LocalizationResources.functionBlockPropertyPresetDoubleWord;
                }

                return LocalizationResources.functionBlockPropertyPresetSingleWord;
            }

            // A value that is not a bool yields an empty label rather than an error.
            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
