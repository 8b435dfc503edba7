using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Project
{
    /// <summary>
    /// Checks on a project's content.
    /// </summary>
    public static class ProjectDescriptorUtils
    {
        /// <summary>
        /// True when a step of any chart of the project, other than <paramref name="exceptPou"/>, has that number.
        /// </summary>
        public static bool IsExistingGrafcetStep(ProjectDescriptor project, int stepNumber, GrafcetStepPou exceptPou)
        {
            return project.SoftwareConfiguration.Pous.OfType<GrafcetPou>()
                .SelectMany(c => c.Elements.OfType<GrafcetNodeStep>())
                .Any(s => s.StepIlLadderPou != exceptPou && s.StepIlLadderPou.StepNumber == stepNumber);
        }

        /// <summary>
        /// True when the number names a step bit of the project that the CPU has (0 to GrafcetBitsMax - 1).
        /// </summary>
        public static bool IsValidGrafcetStep(ProjectDescriptor project, int stepNumber)
        {
            int max = project.SoftwareConfiguration.GrafcetSteps.Count;
            var plc = project.HardwareConfiguration == null ? null : project.HardwareConfiguration.Plc;
            if (plc != null && plc.Cpu != null && plc.Cpu.TechnicalConfiguration != null)
            {
                max = System.Math.Min(max, plc.Cpu.TechnicalConfiguration.GrafcetBitsMax);
            }
            return stepNumber >= 0 && stepNumber < max;
        }
    }
}
