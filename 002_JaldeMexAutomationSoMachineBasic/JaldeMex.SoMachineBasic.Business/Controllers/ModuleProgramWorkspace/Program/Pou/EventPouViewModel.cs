using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou
{
    /// <summary>
    /// An event subroutine; its name shows the event address that starts it.
    /// </summary>
    public class EventPouViewModel : SubroutineViewModel
    {
        public EventPouViewModel(EventPou eventPou)
            : base(eventPou)
        {
        }

        public override string PouName
        {
            get
            {
                var address = ((EventPou)Subroutine).EventAddress;
                return string.IsNullOrEmpty(address) ? base.PouName : base.PouName + " (" + address + ")";
            }
        }
    }
}
