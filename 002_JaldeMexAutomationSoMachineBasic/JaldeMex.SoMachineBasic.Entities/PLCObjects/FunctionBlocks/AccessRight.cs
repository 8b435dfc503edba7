namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// What may be done with a parameter of a block while connected to a controller; offline, IN
    /// marks a parameter the program sets and OUT one the block gives back.
    /// </summary>
    public enum AccessRight
    {
        NotAccessible,
        ReadOnly,
        ReadAndWrite,
        IN,
        OUT
    }
}
