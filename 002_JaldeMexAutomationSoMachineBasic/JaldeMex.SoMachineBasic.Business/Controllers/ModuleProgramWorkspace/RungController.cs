using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The controller of one rung of an IL/Ladder POU.
    /// </summary>
    public class RungController
    {
        public RungController(PouController pouController, RungEntity entity)
        {
            PouController = pouController;
            Entity = entity;
            IsLadderSelected = entity.LadderElements.Any(l => l.ElementType != ProgramElementTypes.None)
                || !entity.InstructionLines.Any(i => !string.IsNullOrEmpty(i.InstructionLine));
        }

        public PouController PouController { get; private set; }

        public RungEntity Entity { get; private set; }

        /// <summary>
        /// True when the rung is shown in Ladder, false when in IL.
        /// </summary>
        public bool IsLadderSelected { get; set; }
    }
}
