using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// Base of the I/O scanner assistants: the view keeps a copy (ViewModelBase) when the
    /// assistant opens; the assistant has pending edits while it differs from that copy, and
    /// cancelling restores the copy.
    /// </summary>
    public abstract class IoScannerAssistantViewModel<T> : ViewModelBase where T : IoScannerAssistantViewModel<T>
    {
        public T ViewModelBase { get; set; }

        public bool DeepDirty
        {
            get { return ViewModelBase != null && !SameAs(ViewModelBase); }
        }

        public abstract object Clone();

        public abstract bool SameAs(T other);

        public abstract void CopyFrom(T other);

        protected void CancelEdits()
        {
            if (ViewModelBase != null)
            {
                CopyFrom(ViewModelBase);
                OnPropertyChanged(string.Empty);
            }
        }
    }
}
