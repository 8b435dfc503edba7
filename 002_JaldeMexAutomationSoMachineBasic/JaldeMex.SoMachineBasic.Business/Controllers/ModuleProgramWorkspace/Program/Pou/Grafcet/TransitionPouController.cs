using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet
{
    /// <summary>
    /// The controller of the condition of a Grafcet transition; a chart element like a step
    /// (<see cref="StepPouController.IsTransitionPou"/> tells them apart).
    /// </summary>
    public class TransitionPouController : StepPouController
    {
        public TransitionPouController(IlLadderPou pou, ITransactionManager transactionManager)
            : base(pou, transactionManager)
        {
        }
    }
}
