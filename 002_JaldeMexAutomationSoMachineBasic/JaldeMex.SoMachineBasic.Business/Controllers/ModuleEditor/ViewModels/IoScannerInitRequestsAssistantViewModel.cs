/*
 * Holds the editable init requests of a scanned device and implements the copy and compare
 * operations its generic assistant base works with. Clone makes a new instance and fills it
 * through CopyFrom. CopyFrom replaces the whole list with copies of the other instance's requests.
 * SameAs compares the two lists item by item, in order.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The initialization requests of a scanned device, as the init requests assistant edits them.
    /// </summary>
    public class IoScannerInitRequestsAssistantViewModel : IoScannerAssistantViewModel<IoScannerInitRequestsAssistantViewModel>
    {
        private ICommand _cancelCommand;

        public IoScannerInitRequestsAssistantViewModel()
        {
            InitRequests = new ObservableCollection<IoScannerInitRequestViewModel>();
        }

        public ObservableCollection<IoScannerInitRequestViewModel> InitRequests { get; private set; }

        public ICommand CancelInitRequestsAssistantCommand
        {
            // The command is created on first read and then reused; it runs CancelEdits from the
            // base class.
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(CancelEdits)); }
        }

        public override object Clone()
        {
            var copy = new IoScannerInitRequestsAssistantViewModel();
            copy.CopyFrom(this);
            return copy;
        }

        public override bool SameAs(IoScannerInitRequestsAssistantViewModel other)
        {
            // The counts are compared first because Zip stops at the shorter list. Without that
            // check, [A] and [A, B] would form one pair, both would match, and the lists would
            // count as the same.
            return InitRequests.Count == other.InitRequests.Count && InitRequests.Zip(other.InitRequests, (a, b) => a.SameAs(b)).All(same => same);
        }

        public override void CopyFrom(IoScannerInitRequestsAssistantViewModel other)
        {
            InitRequests.Clear();
            foreach (var request in other.InitRequests)
            {
                // Each request is copied, so the two instances end up with separate request view
                // models.
                InitRequests.Add(request.Copy());
            }
        }
    }
}
