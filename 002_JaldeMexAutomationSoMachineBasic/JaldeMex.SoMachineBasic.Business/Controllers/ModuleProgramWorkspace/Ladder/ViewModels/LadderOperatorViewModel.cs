/*
 * Checks whether an operation block's descriptor is a well-formed assignment, and re-announces
 * that check whenever a Descriptor change is reported.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// An operation block of a rung: its descriptor holds an assignment, such as
    /// "%MW0 := %MW1 + 1".
    /// </summary>
    public class LadderOperatorViewModel : LadderBinaryInstructionViewModel
    {
        public LadderOperatorViewModel(LadderEntity entity, IRungController parentRung)
            : base(entity, parentRung)
        {
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Descriptor") OnPropertyChanged("IsOperationExpressionValid");
            };
        }

        /// <summary>
        /// True when the operation assigns (":=") a non-empty expression with balanced
        /// parentheses to a single object.
        /// </summary>
        public bool IsOperationExpressionValid
        {
            get { return IsValidOperation(Descriptor); }
        }

        public static bool IsValidOperation(string expression)
        {
            if (string.IsNullOrWhiteSpace(expression)) return false;
            string text = expression.Trim();
            // Square brackets are stripped only when both ends have them, so "[%MW0 := 1]" is
            // checked as "%MW0 := 1". Only the first ":=" splits target from value. An index of 0
            // means an empty target and -1 means no assignment; both are rejected.
            if (text.StartsWith("[") && text.EndsWith("]")) text = text.Substring(1, text.Length - 2);
            int index = text.IndexOf(":=", System.StringComparison.Ordinal);
            if (index <= 0) return false;
            string target = text.Substring(0, index).Trim();
            string value = text.Substring(index + 2).Trim();
            // Example: "%MW0 := (%MW1 + 1" fails on the parentheses, and "%M W0 := 1" fails on the
            // space in the target.
            return target.Length > 0 && target.IndexOf(' ') < 0 && value.Length > 0 && AreParenthesesBalanced(value);
        }

        public static bool AreParenthesesBalanced(string text)
        {
            // A closing parenthesis with none open makes the depth negative and fails at once, so
            // ")(" is rejected even though the counts match.
            int depth = 0;
            foreach (char c in text)
            {
                if (c == '(') depth++;
                else if (c == ')' && --depth < 0) return false;
            }
            return depth == 0;
        }
    }
}
