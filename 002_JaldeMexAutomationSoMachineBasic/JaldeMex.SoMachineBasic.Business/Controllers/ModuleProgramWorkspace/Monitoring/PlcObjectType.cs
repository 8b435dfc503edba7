namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring
{
    /// <summary>
    /// The kind of a watched object, which decides the value representations it offers.
    /// </summary>
    public enum PlcObjectType
    {
        Variable,
        FunctionBlock,
        RemoteMemoryData
    }
}
