namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug
{
    /// <summary>
    /// The editor a program message comes from.
    /// </summary>
    public enum MessageSource
    {
        Ladder,
        Il,
        Grafcet
    }
}
