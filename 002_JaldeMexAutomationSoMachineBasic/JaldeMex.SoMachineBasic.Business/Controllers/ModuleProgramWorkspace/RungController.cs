using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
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
        }

        public PouController PouController { get; private set; }

        public RungEntity Entity { get; private set; }

        /// <summary>
        /// True while the template function blocks of the rung are being set up; the unit
        /// cannot be changed meanwhile.
        /// </summary>
        public bool IsInitTemplateFunctionBlocks { get; set; }
    }
}
