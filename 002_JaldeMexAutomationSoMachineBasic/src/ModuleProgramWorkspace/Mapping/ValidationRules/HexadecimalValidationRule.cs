/*
 * A WPF validation rule that accepts a string only when every character is a hexadecimal digit.
 * Any other input gets the localized hexadecimal error message.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.ValidationRules
{
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Windows.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

    public class HexadecimalValidationRule : ValidationRule
    {
        /// <summary>
        /// The character class already admits both letter cases. So "1aF" passes, "0x1A" fails on
        /// the x, and the empty string fails because + requires at least one digit.
        /// </summary>
        private readonly Regex _regex = new Regex(@"\A\b[0-9a-fA-F]+\b\Z", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!this._regex.IsMatch((string)value))
            {
                return new ValidationResult(false, LocalizationResources.errorHexaValue);
            }

            return ValidationResult.ValidResult;
        }
    }
}
