using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program
{
    /// <summary>
    /// What a paste of rungs or POUs can carry beside the program: the symbols and the
    /// configurations (function blocks...) of the copied objects. Options the copied data has
    /// nothing for are not offered.
    /// </summary>
    public class ProgramOptionViewModel : INotifyPropertyChanged
    {
        private bool _pasteSymbols;
        private bool _pasteConfigurations;

        public ProgramOptionViewModel(bool canPasteSymbols, bool canPasteConfigurations)
        {
            CanPasteSymbols = canPasteSymbols;
            CanPasteConfigurations = canPasteConfigurations;
            _pasteSymbols = canPasteSymbols;
            _pasteConfigurations = canPasteConfigurations;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool CanPasteSymbols { get; private set; }

        public bool CanPasteConfigurations { get; private set; }

        public bool AtLeastOneOptionAvailable
        {
            get { return CanPasteSymbols || CanPasteConfigurations; }
        }

        /// <summary>
        /// Gets or sets whether the symbols are pasted; always false when not offered.
        /// </summary>
        public bool PasteSymbols
        {
            get { return _pasteSymbols; }
            set { Set(ref _pasteSymbols, value && CanPasteSymbols, "PasteSymbols"); }
        }

        /// <summary>
        /// Gets or sets whether the configurations are pasted; always false when not offered.
        /// </summary>
        public bool PasteConfigurations
        {
            get { return _pasteConfigurations; }
            set { Set(ref _pasteConfigurations, value && CanPasteConfigurations, "PasteConfigurations"); }
        }

        private void Set(ref bool field, bool value, string name)
        {
            if (field == value) return;
            field = value;
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
