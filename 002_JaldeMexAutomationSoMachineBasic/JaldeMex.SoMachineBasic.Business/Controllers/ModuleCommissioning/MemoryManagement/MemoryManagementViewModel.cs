using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement
{
    /// <summary>
    /// The %M and %MW ranges a backup or restore covers, bounded by the controller's limits.
    /// </summary>
    public class MemoryManagementViewModel : ViewModelBase
    {
        public MemoryManagementViewModel()
        {
            MemoryBitMax = 511;
            MemoryWordMax = 1999;
            ResetRanges();
        }

        /// <summary>
        /// Highest %M address of the controller.
        /// </summary>
        public int MemoryBitMax { get; set; }

        public int MemoryWordMax { get; set; }

        public int BitStart { get; set; }

        public int BitEnd { get; set; }

        public int WordStart { get; set; }

        public int WordEnd { get; set; }

        public bool AreRangesValid
        {
            get { return 0 <= BitStart && BitStart <= BitEnd && BitEnd <= MemoryBitMax && 0 <= WordStart && WordStart <= WordEnd && WordEnd <= MemoryWordMax; }
        }

        /// <summary>
        /// Whole ranges: from 0 to the maxima.
        /// </summary>
        public void ResetRanges()
        {
            BitStart = 0;
            BitEnd = MemoryBitMax;
            WordStart = 0;
            WordEnd = MemoryWordMax;
            OnPropertyChanged("BitStart");
            OnPropertyChanged("BitEnd");
            OnPropertyChanged("WordStart");
            OnPropertyChanged("WordEnd");
        }
    }
}
