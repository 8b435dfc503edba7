using System.Text;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// Turns a program element type into readable text, e.g. McPowerAtv into "Mc Power Atv".
    /// </summary>
    public static class ProgramElementTypeFormatter
    {
        public static string ToString(ProgramElementTypes type)
        {
            // The type's first name: ToString may give an alias (OnDelayTimer for TimerFunctionBlock).
            string name = StringEnum.FirstName(type);
            var text = new StringBuilder(name.Length + 8);
            for (int i = 0; i < name.Length; i++)
            {
                // A word starts at a capital that follows a small letter or that is followed by one
                // inside a run of capitals (e.g. "PIDBlock" gives "PID Block").
                bool newWord = i > 0 && char.IsUpper(name[i])
                    && (char.IsLower(name[i - 1]) || (i + 1 < name.Length && char.IsLower(name[i + 1]) && char.IsUpper(name[i - 1])));
                if (newWord)
                    text.Append(' ');
                text.Append(name[i]);
            }
            return text.ToString();
        }
    }
}
