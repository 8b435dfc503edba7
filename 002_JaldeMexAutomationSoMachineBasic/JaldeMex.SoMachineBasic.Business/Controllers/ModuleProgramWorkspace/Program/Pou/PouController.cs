namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou
{
    /// <summary>
    /// The controller of one program organization unit open in the editors.
    /// </summary>
    public abstract class PouController
    {
        /// <summary>
        /// The POU of the project this controller edits.
        /// </summary>
        public Entities.Program.Pou.PouBase Pou { get; set; }
    }
}
