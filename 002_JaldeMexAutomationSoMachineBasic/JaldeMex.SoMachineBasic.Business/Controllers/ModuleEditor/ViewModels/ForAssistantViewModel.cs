/*
 * Lets the FOR assistant edit a ladder FOR block directly: each property reads and writes the
 * block's view model, so edits take effect at once. Cancelling restores the block's descriptor
 * saved at construction. It then tells bindings to reread all three fields.
 */
using System.ComponentModel;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The FOR assistant: edits the index, start and end of a FOR block in place; cancelling
    /// puts back the loop the block had when the assistant opened.
    /// </summary>
    public class ForAssistantViewModel : INotifyPropertyChanged
    {
        private readonly LadderForViewModel _forViewModel;
        private readonly string _initialDescriptor;
        private ICommand _cancelCommand;

        public ForAssistantViewModel(LadderForViewModel forViewModel)
        {
            _forViewModel = forViewModel;
            // Taken once, so every cancel returns to the state when the assistant was created,
            // however many edits came in between.
            _initialDescriptor = forViewModel.Descriptor;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Index
        {
            get { return _forViewModel.Index; }
            set { _forViewModel.Index = value; OnPropertyChanged("Index"); }
        }

        public string StartValue
        {
            get { return _forViewModel.StartValue; }
            set { _forViewModel.StartValue = value; OnPropertyChanged("StartValue"); }
        }

        public string EndValue
        {
            get { return _forViewModel.EndValue; }
            set { _forViewModel.EndValue = value; OnPropertyChanged("EndValue"); }
        }

        public ICommand CancelForAssistantCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(CancelEdits)); }
        }

        private void CancelEdits()
        {
            // Setting the descriptor replaces index, start and end on the block. The three
            // notifications make the assistant's fields show the restored values.
            _forViewModel.Descriptor = _initialDescriptor;
            OnPropertyChanged("Index");
            OnPropertyChanged("StartValue");
            OnPropertyChanged("EndValue");
        }

        private void OnPropertyChanged(string name)
        {
            // Copying the handler to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
