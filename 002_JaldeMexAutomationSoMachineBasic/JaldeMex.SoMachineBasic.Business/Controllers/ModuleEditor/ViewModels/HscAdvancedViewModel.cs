using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The counter assistant's view of a counter: the counter type (which chooses the page and
    /// help section) and the preset, edited on the counter itself; it remembers whether the
    /// assistant changed them since it was last cleaned.
    /// </summary>
    public class HscAdvancedViewModel : ViewModelBase
    {
        private readonly HscViewModel _counter;
        private bool _dirty;

        public HscAdvancedViewModel(HscViewModel counter)
        {
            _counter = counter;
        }

        public HscViewModelTypeEnum ViewModelType
        {
            get { return _counter.Type; }
            set
            {
                if (_counter.Type != value)
                {
                    _counter.Type = value;
                    _dirty = true;
                    OnPropertyChanged("ViewModelType");
                }
            }
        }

        public int Preset
        {
            get { return _counter.Preset; }
            set
            {
                if (_counter.Preset != value)
                {
                    _counter.Preset = value;
                    _dirty = true;
                    OnPropertyChanged("Preset");
                }
            }
        }

        public bool DeepDirty
        {
            get { return _dirty; }
        }

        /// <summary>
        /// Forgets the edits of the page being shown.
        /// </summary>
        public void CleanCurrentViewModel()
        {
            _dirty = false;
        }

        /// <summary>
        /// Forgets the edits of the assistant and those of the counter it edits.
        /// </summary>
        public void CleanInDepth()
        {
            _dirty = false;
            _counter.SetClean();
        }
    }
}
