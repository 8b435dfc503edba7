namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug
{
    /// <summary>
    /// Which program messages the message list shows.
    /// </summary>
    public enum DebugMessageType
    {
        None,
        Warning,
        Error,
        All
    }
}
