using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder
{
    /// <summary>
    /// Links between subroutines and the inputs and counter thresholds whose events start them.
    /// A linked object names its subroutine by number ("3") or by name.
    /// </summary>
    public static class SubroutineHelper
    {
        /// <summary>
        /// The free or event subroutine of the program (the current project's when software is
        /// null) with that number or name; null when there is none.
        /// </summary>
        public static Subroutine FindSubroutineByName(string name, SoftwareConfiguration software)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            software = software ?? SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration;
            return software.EventPous.Cast<Subroutine>().Concat(software.FreePous)
                .FirstOrDefault(s => s.Number.ToString(CultureInfo.InvariantCulture) == name || s.Name == name);
        }

        /// <summary>
        /// After a rename, the input or threshold that starts an event subroutine names it by its
        /// number again, so the link survives any later name.
        /// </summary>
        public static void UpdateSubroutineNameInLinkedObject(Subroutine subroutine)
        {
            var eventPou = subroutine as EventPou;
            var cpu = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu;
            if (eventPou == null || cpu == null)
            {
                return;
            }
            var number = subroutine.Number.ToString(CultureInfo.InvariantCulture);
            foreach (var input in cpu.DigitalInputs.Where(i => i.Address == eventPou.EventAddress))
            {
                input.SubroutineNumber = number;
            }
            foreach (var hsc in cpu.HighSpeedCounters)
            {
                foreach (var threshold in hsc.Thresholds.Where(t => hsc.Address + ".TH" + t.Index == eventPou.EventAddress))
                {
                    threshold.SubroutineNumber = number;
                }
            }
        }
    }
}
