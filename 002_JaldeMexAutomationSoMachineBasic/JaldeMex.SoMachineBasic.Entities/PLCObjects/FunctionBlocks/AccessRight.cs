namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// What may be done with a parameter of a block while connected to a controller.
    /// </summary>
    public enum AccessRight
    {
        NotAccessible,
        ReadOnly,
        ReadAndWrite
    }
}
