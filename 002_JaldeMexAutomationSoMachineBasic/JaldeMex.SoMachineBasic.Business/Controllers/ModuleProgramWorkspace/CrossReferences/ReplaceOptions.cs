namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences
{
    /// <summary>
    /// Which found references a replace changes: all of them or the selected ones.
    /// </summary>
    public enum ReplaceOptions
    {
        All,
        Selected
    }
}
