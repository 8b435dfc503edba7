using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// A comparison block of a rung: its descriptor holds the comparison, such as "%MW0 &gt;= 10".
    /// </summary>
    public class LadderComparatorViewModel : LadderBinaryInstructionViewModel
    {
        private static readonly string[] Comparators = { "<=", ">=", "<>", "=", "<", ">" };

        public LadderComparatorViewModel(LadderEntity entity, IRungController parentRung)
            : base(entity, parentRung)
        {
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Descriptor") OnPropertyChanged("IsComparisonExpressionValid");
            };
        }

        /// <summary>
        /// True when the comparison has one comparator with an operand on each side (the
        /// brackets of the IL form are allowed).
        /// </summary>
        public bool IsComparisonExpressionValid
        {
            get { return IsValidComparison(Descriptor); }
        }

        public static bool IsValidComparison(string expression)
        {
            if (string.IsNullOrWhiteSpace(expression)) return false;
            string text = expression.Trim();
            if (text.StartsWith("[") && text.EndsWith("]")) text = text.Substring(1, text.Length - 2);
            string comparator = Comparators.FirstOrDefault(c => text.Contains(c));
            if (comparator == null) return false;
            int index = text.IndexOf(comparator, System.StringComparison.Ordinal);
            string left = text.Substring(0, index).Trim();
            string right = text.Substring(index + comparator.Length).Trim();
            return left.Length > 0 && right.Length > 0 && !Comparators.Any(c => right.StartsWith(c.Substring(0, 1)))
                && LadderOperatorViewModel.AreParenthesesBalanced(text);
        }
    }
}
