using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet
{
    /// <summary>
    /// The controller of the actions of a Grafcet step.
    /// </summary>
    public class StepPouController : IlLadderController
    {
        public StepPouController(IlLadderPou pou, ITransactionManager transactionManager)
            : base(pou, transactionManager)
        {
        }

        /// <summary>
        /// The controller of the chart that holds this element.
        /// </summary>
        public GrafcetController GrafcetController { get; set; }

        /// <summary>
        /// True when the unit edited is the condition of a transition rather than a step's actions.
        /// </summary>
        public bool IsTransitionPou
        {
            get { return Pou is Entities.Program.Pou.Grafcet.GrafcetTransitionPou; }
        }
    }
}
