/*
 * Splits the FOR descriptor into loop index, start and end values, and writes it back from them.
 * Each getter parses the current descriptor, and each setter rebuilds the whole descriptor from
 * the new value and the other two.
 */
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// A FOR loop block of a rung: its descriptor holds "index = start TO end", such as
    /// "%MW0 = 0 TO 10".
    /// </summary>
    public class LadderForViewModel : LadderElementViewModel
    {
        /// <summary>
        /// Each part is any run of non-blank characters and may be empty. TO needs blanks on both
        /// sides and may be in any case. When the text does not match, every part reads as an empty
        /// string.
        /// </summary>
        private static readonly Regex ForPattern = new Regex(@"^\s*(\S*)\s*=\s*(\S*)\s+TO\s+(\S*)\s*$", RegexOptions.IgnoreCase);

        public LadderForViewModel(LadderEntity entity, IRungController parentRung)
            : base(entity, parentRung)
        {
            // All three parts come from the descriptor, so any reported Descriptor change
            // re-announces all three.
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName != "Descriptor") return;
                OnPropertyChanged("Index");
                OnPropertyChanged("StartValue");
                OnPropertyChanged("EndValue");
            };
        }

        /// <summary>The object counting the loops.</summary>
        public string Index
        {
            get { return Part(1); }
            set { Descriptor = Format(value, StartValue, EndValue); }
        }

        public string StartValue
        {
            get { return Part(2); }
            set { Descriptor = Format(Index, value, EndValue); }
        }

        public string EndValue
        {
            get { return Part(3); }
            set { Descriptor = Format(Index, StartValue, value); }
        }

        private string Part(int group)
        {
            Match match = ForPattern.Match(Descriptor ?? string.Empty);
            return match.Success ? match.Groups[group].Value : string.Empty;
        }

        private static string Format(string index, string start, string end)
        {
            // Example: setting EndValue to " 20 " on "%MW0 = 0 TO 10" trims it and gives "%MW0 = 0
            // TO 20".
            return string.Format("{0} = {1} TO {2}", (index ?? string.Empty).Trim(), (start ?? string.Empty).Trim(), (end ?? string.Empty).Trim());
        }
    }
}
