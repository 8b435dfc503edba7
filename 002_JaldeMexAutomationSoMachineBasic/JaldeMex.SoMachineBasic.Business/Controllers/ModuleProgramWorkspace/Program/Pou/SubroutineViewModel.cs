using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou
{
    /// <summary>
    /// A subroutine offered for choice (free POU selector); its PouName follows the unit's name.
    /// </summary>
    public abstract class SubroutineViewModel : ViewModelBase, IReleaseEvent
    {
        protected SubroutineViewModel(Subroutine subroutine)
        {
            Subroutine = subroutine;
            Subroutine.PropertyChanged += OnSubroutinePropertyChanged;
        }

        public Subroutine Subroutine { get; private set; }

        /// <summary>
        /// The number and name of the subroutine, e.g. "SR3 - Motor".
        /// </summary>
        public virtual string PouName
        {
            get { return string.IsNullOrEmpty(Subroutine.Name) ? "SR" + Subroutine.Number : "SR" + Subroutine.Number + " - " + Subroutine.Name; }
        }

        private void OnSubroutinePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name" || e.PropertyName == "Number")
            {
                OnPropertyChanged("PouName");
            }
        }

        public void UnsubscribeEvent()
        {
            Subroutine.PropertyChanged -= OnSubroutinePropertyChanged;
        }
    }
}
