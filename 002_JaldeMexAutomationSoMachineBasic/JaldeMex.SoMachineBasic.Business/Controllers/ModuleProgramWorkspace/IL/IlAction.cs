namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL
{
    /// <summary>
    /// A clipboard action on IL lines, which the rung view animates.
    /// </summary>
    public enum IlAction
    {
        Copy,
        Cut,
        Paste
    }
}
