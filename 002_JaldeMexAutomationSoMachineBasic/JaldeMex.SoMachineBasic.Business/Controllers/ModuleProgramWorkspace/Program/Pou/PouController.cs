using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou
{
    /// <summary>
    /// The controller of one program organization unit open in the editors.
    /// </summary>
    public abstract class PouController : INotifyPropertyChanged
    {
        private Entities.Program.Pou.PouBase _pou;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The POU of the project this controller edits.
        /// </summary>
        public Entities.Program.Pou.PouBase Pou
        {
            get { return _pou; }
            set
            {
                _pou = value;
                OnPouChanged();
                OnPropertyChanged("Pou");
            }
        }

        /// <summary>
        /// The application context and open project, given by the workspace that opens the editor.
        /// </summary>
        public ISoMachineBasicContext Context { get; set; }

        /// <summary>
        /// Where the editor records its changes for undo/redo; none records nothing.
        /// </summary>
        public ITransactionManager TransactionManager { get; set; }

        /// <summary>
        /// True when the project may be changed (no context: nothing forbids it).
        /// </summary>
        public bool CanEdit
        {
            get { return Context == null || Context.ApplicationContext.CanEditConfiguration; }
        }

        protected virtual void OnPouChanged()
        {
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
