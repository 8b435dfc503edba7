using System;
using System.Globalization;
using System.Linq;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// Reading of IL text: escape pairs, immediate values.
    /// </summary>
    public static class InstructionStringExtensions
    {
        private const char EscapeChar = '$';

        /// <summary>
        /// Applies an action to a text; a null text stays null.
        /// </summary>
        public static string ApplyActionOnString(this string text, Func<string, string> action)
        {
            return text == null ? null : action(text);
        }

        /// <summary>
        /// Replaces every string escape pair ($ and the next char, e.g. "$!" or "$'") by a unique
        /// placeholder, so that splitting the line on its separators cannot cut a pair. With
        /// insideStringsOnly, only pairs between quotes are replaced.
        /// </summary>
        public static ConvertedInstruction ConvertTwoCharsIntoGuid(this string text, bool insideStringsOnly)
        {
            var expression = new ConvertedExpression();
            if (string.IsNullOrEmpty(text))
                return new ConvertedInstruction(text ?? string.Empty, expression);

            var result = new StringBuilder(text.Length);
            bool inString = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\'')
                    inString = !inString;
                if (c == EscapeChar && i + 1 < text.Length && (inString || !insideStringsOnly))
                {
                    string placeholder = Guid.NewGuid().ToString("N");
                    expression.Add(placeholder, text.Substring(i, 2));
                    result.Append(placeholder);
                    i++;
                    continue;
                }
                result.Append(c);
            }
            return new ConvertedInstruction(result.ToString(), expression);
        }

        public static bool IsNumeric(this string text, NumberStyles styles)
        {
            double value;
            return text != null && double.TryParse(text.Trim(), styles, CultureInfo.InvariantCulture, out value);
        }

        public static bool IsBool(this string text)
        {
            string trimmed = text == null ? null : text.Trim();
            return string.Equals(trimmed, bool.TrueString, StringComparison.OrdinalIgnoreCase)
                || string.Equals(trimmed, bool.FalseString, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Tells whether the text is a hexadecimal immediate value, e.g. 16#1F.
        /// </summary>
        public static bool IsHexadecimal(this string text)
        {
            if (text == null)
                return false;
            string trimmed = text.Trim();
            return trimmed.Length > 3 && trimmed.StartsWith("16#", StringComparison.Ordinal)
                && trimmed.Substring(3).All(Uri.IsHexDigit);
        }

        /// <summary>
        /// Tells whether the text is a string immediate value between single quotes.
        /// </summary>
        public static bool IsStrings(this string text)
        {
            if (text == null)
                return false;
            string trimmed = text.Trim();
            return trimmed.Length >= 2 && trimmed[0] == '\'' && trimmed[trimmed.Length - 1] == '\'';
        }
    }
}
