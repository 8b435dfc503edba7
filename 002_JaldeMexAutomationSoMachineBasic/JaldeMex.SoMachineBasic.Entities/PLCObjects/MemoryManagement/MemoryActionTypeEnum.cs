namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement
{
    /// <summary>
    /// What the memory management does with the controller's memories.
    /// </summary>
    public enum MemoryActionTypeEnum
    {
        Display,
        Download,
        Backup,
        Restore,
        EraseOnController,
        CreateControllerImage,
        ReadImage
    }
}
