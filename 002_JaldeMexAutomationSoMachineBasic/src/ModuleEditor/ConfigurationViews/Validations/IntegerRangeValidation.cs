/*
 * Checks that text from a binding parses as a 32-bit integer within the inclusive range Min to
 * Max, and otherwise fails with ErrorMessage formatted with Min and Max.
 */
using System;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.Validations
{
    /// <summary>
    /// Validation rule to ensure the value of an integer is between a minimum value and a maximum value.
    /// </summary>
    public class IntegerRangeValidation : ValidationRule
    {
        public int Min { get; set; }

        public int Max { get; set; }

        public string ErrorMessage { get; set; }

        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            int intValue;

            // ErrorMessage is a format string: "Between {0} and {1}" with Min 1 and Max 10 reads
            // "Between 1 and 10".
            var errorMessage = string.Format(ErrorMessage, Min, Max);

            if (Int32.TryParse((string)value, out intValue))
            {
                // Both bounds are inclusive, so with Min 0 and Max 255, both 0 and 255 pass and
                // 256 fails.
                if (intValue >= Min && intValue <= Max)
                {
                    return new ValidationResult(true, null);
                }
                return new ValidationResult(false, errorMessage);
            }
            return new ValidationResult(false, errorMessage);
        }
    }
}
