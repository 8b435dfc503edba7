/*
 * Gives a free POU the same view model behaviour as a subroutine, adding nothing of its own.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou
{
    public class FreePouViewModel : SubroutineViewModel
    {
        public FreePouViewModel(FreePou freePou)
            : base(freePou)
        {
        }
    }
}
