namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou
{
    /// <summary>
    /// The controller of one program organization unit open in the editors.
    /// </summary>
    public abstract class PouController
    {
        private Entities.Program.Pou.PouBase _pou;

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
            }
        }

        /// <summary>
        /// Called when another POU is given to the controller.
        /// </summary>
        protected virtual void OnPouChanged()
        {
        }
    }
}
