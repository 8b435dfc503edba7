using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// How the memory and constant words are shown; views follow its MemoryType changes.
    /// </summary>
    public class MemoryObjectRepresentation : ViewModelBase
    {
        private MemoryTypeEnum _memoryType = MemoryTypeEnum.Real;

        public MemoryTypeEnum MemoryType
        {
            get { return _memoryType; }
            set
            {
                if (_memoryType != value)
                {
                    _memoryType = value;
                    OnPropertyChanged("MemoryType");
                }
            }
        }
    }
}
