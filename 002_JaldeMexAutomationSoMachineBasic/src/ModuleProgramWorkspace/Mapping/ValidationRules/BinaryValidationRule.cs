/*
 * A WPF validation rule that accepts a string only when it consists entirely of the digits 0 and
 * 1. Any other input gets the localized binary error message.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.ValidationRules
{
    using System.Globalization;
    using System.Text.RegularExpressions;
    using System.Windows.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

    public class BinaryValidationRule : ValidationRule
    {
        /// <summary>
        /// \A and \Z anchor the whole input and [0-1]+ requires at least one digit, so "1010"
        /// passes while "", "102" and " 1" fail.
        /// </summary>
        private readonly Regex _regex = new Regex(@"\A\b[0-1]+\b\Z", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (!this._regex.IsMatch((string)value))
            {
                return new ValidationResult(false, LocalizationResources.errorBinaryValue);
            }

            return ValidationResult.ValidResult;
        }
    }
}
