/*
 * A WPF validation rule that accepts a string holding an integer between Minimum and Maximum, both
 * bounds inclusive. Anything else gets ErrorMessage formatted with the two bounds.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.ValidationRules
{
    using System.Globalization;
    using System.Windows.Controls;

    public class RangeValidationRule : ValidationRule
    {
        // Minimum and Maximum values...
        private int _minimum = -1;
        /// <summary>
        /// Both bounds start at -1, so a rule whose bounds are never set accepts only "-1".
        /// </summary>
        private int _maximum = -1;
        // Store error message to display if validation fails...
        private string _errorMessage;

        public int Minimum
        {
            get
            {
                return this._minimum;
            }

            set
            {
                this._minimum = value;
            }
        }

        public int Maximum
        {
            get
            {
                return this._maximum;
            }

            set
            {
                this._maximum = value;
            }
        }

        /// <summary>
        /// Used as a composite format string in which {0} receives Minimum and {1} receives
        /// Maximum, for example "Value must be between {0} and {1}".
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return this._errorMessage;
            }

            set
            {
                this._errorMessage = value;
            }
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            // A null or non-string value fails with the same formatted message as an out-of-range
            // number.
            if (value == null || !(value is string))
            {
                return new ValidationResult(false, string.Format(this._errorMessage, this.Minimum, this.Maximum));
            }

            int checkedValue;

            // With Minimum 0 and Maximum 100, "100" passes while "101" and "abc" fail. TryParse
            // also returns false for digits beyond the int range, so very large input fails
            // instead of overflowing.
            if (int.TryParse((string)value, out checkedValue)
                && checkedValue >= this._minimum
                && checkedValue <= this._maximum)
            {
                return ValidationResult.ValidResult;
            }

            return new ValidationResult(false, string.Format(this._errorMessage, this.Minimum, this.Maximum));
        }
    }
}
