using System.Text.RegularExpressions;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// An operand of an instruction, with the kind of memory range it names.
    /// </summary>
    public class OperandVariable
    {
        private static readonly Regex Range = new Regex(@"^%(?<kind>[A-Z]+)[\d\.\[\]]+:(?<length>\d+)$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        private static readonly Regex Literal = new Regex(@"^(-?\d+(\.\d+)?([Ee][+-]?\d+)?|16#[0-9A-F_]+|2#[01_]+|'.*')$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        public OperandVariable(string expression)
        {
            Expression = (expression ?? string.Empty).Trim();
            RangeType = GetRangeType(Expression);
        }

        public string Expression { get; private set; }

        public OperandRangeType RangeType { get; private set; }

        private static OperandRangeType GetRangeType(string expression)
        {
            if (Literal.IsMatch(expression))
            {
                return OperandRangeType.Constant;
            }
            if (OperandTypeHelpers.IsBitExtraction(expression))
            {
                return OperandRangeType.BitExtraction;
            }
            var match = Range.Match(expression);
            if (match.Success)
            {
                // A length after a bit object (%M, %I, %Q, %S, %X) makes a bit string; after a word, a table.
                var kind = match.Groups["kind"].Value.ToUpperInvariant();
                return kind == "M" || kind == "I" || kind == "Q" || kind == "S" || kind == "X" ? OperandRangeType.BitString : OperandRangeType.Table;
            }
            return OperandRangeType.Single;
        }
    }
}
