using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    public class DebugMessageService : IDebugMessageService
    {
        public DebugMessageService()
        {
            Messages = new ObservableCollection<DebugMessage>();
        }

        public ObservableCollection<DebugMessage> Messages { get; private set; }

        public DebugMessage SelectedMessage { get; private set; }

        public bool IsValidForCompilation
        {
            get { return !Messages.Any(m => m.Level == MessageLevel.ERRORS || m.Level == MessageLevel.ERRORS_DIOCT); }
        }

        public bool CanConvertAllRungsInIl
        {
            get { return !Messages.Any(m => m.PreventsIlConversion); }
        }

        public void SelectMessageByRungController(RungController rungController)
        {
            SelectedMessage = rungController == null ? null : Messages.FirstOrDefault(m => m.Rung == rungController.Entity);
        }
    }
}
