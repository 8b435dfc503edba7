namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement
{
    /// <summary>
    /// Which memory an action of the memory management works on.
    /// </summary>
    public enum MemoryOptionTypeEnum
    {
        Target,
        Firmware,
        LogFile,
        Memories,
        PostConf,
        Program
    }
}
