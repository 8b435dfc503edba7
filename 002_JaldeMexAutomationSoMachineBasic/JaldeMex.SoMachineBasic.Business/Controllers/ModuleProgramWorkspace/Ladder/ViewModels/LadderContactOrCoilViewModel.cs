using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// A contact or coil of a rung: its operand is a bit object that the write and force
    /// toolbars act on while monitoring.
    /// </summary>
    public class LadderContactOrCoilViewModel : DeviceBasedLadderElementViewModel
    {
        public LadderContactOrCoilViewModel(LadderEntity entity, IRungController parentRung)
            : base(entity, parentRung)
        {
        }
    }
}
