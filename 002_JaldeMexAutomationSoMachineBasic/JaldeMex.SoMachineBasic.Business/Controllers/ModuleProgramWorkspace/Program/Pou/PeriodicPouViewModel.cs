using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou
{
    /// <summary>
    /// A subroutine run by the periodic (FAST) task.
    /// </summary>
    public class PeriodicPouViewModel : SubroutineViewModel
    {
        public PeriodicPouViewModel(PeriodicPou periodicPou)
            : base(periodicPou)
        {
        }
    }
}
