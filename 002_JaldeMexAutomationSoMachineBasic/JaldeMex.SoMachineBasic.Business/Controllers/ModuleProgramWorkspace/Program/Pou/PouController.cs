using System.Collections.ObjectModel;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou
{
    /// <summary>
    /// The controller of one program organization unit open in the editors.
    /// </summary>
    public abstract class PouController : INotifyPropertyChanged
    {
        private Entities.Program.Pou.PouBase _pou;
        private Entities.Program.MessageLevel _pouStatus;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The rungs selected in the unit's editor, in selection order (empty for units without rungs).
        /// </summary>
        public ObservableCollection<RungController> SelectedRungs { get; } = new ObservableCollection<RungController>();

        /// <summary>
        /// The POU of the project this controller edits.
        /// </summary>
        public Entities.Program.Pou.PouBase Pou
        {
            get { return _pou; }
            set
            {
                _pou = value;
                PouViewModel = new PouViewModel(this);
                OnPouChanged();
            }
        }

        /// <summary>
        /// The unit as the tree and the editors rename it.
        /// </summary>
        public PouViewModel PouViewModel { get; private set; }

        /// <summary>
        /// The program the unit belongs to, for the rules that look at the other units.
        /// </summary>
        public SoftwareConfiguration Software { get; set; }

        /// <summary>
        /// Where the changes to the unit are recorded for undo; none records nothing.
        /// </summary>
        public ITransactionManager TransactionManager { get; set; }

        /// <summary>
        /// False while the unit is protected against changes.
        /// </summary>
        public bool IsUnlocked
        {
            get { return !IsLocked; }
        }

        public bool IsLocked { get; set; }

        /// <summary>
        /// The application context and open project, given by the workspace that opens the editor.
        /// </summary>
        public ISoMachineBasicContext Context { get; set; }

        /// <summary>
        /// True when neither the unit nor the project is protected against changes (no context:
        /// only the unit's lock counts).
        /// </summary>
        public bool CanEdit
        {
            get { return IsUnlocked && (Context == null || Context.ApplicationContext.CanEditConfiguration); }
        }

        /// <summary>
        /// The worst message level of the unit after the last check.
        /// </summary>
        public Entities.Program.MessageLevel PouStatus
        {
            get { return _pouStatus; }
            set
            {
                _pouStatus = value;
                RaisePropertyChanged("PouStatus");
            }
        }

        /// <summary>
        /// Lets a derived controller follow the content of the unit it edits.
        /// </summary>
        protected virtual void OnPouChanged()
        {
            RaisePropertyChanged("Pou");
        }

        protected void OnPropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        public void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
