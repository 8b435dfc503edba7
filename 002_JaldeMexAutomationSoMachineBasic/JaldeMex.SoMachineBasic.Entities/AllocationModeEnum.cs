namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// How the memory of a kind of object is reserved: up to the highest index the program uses,
    /// or a count the user (or the online block list) forces.
    /// </summary>
    public enum AllocationModeEnum
    {
        Automatic,
        Manual,
        BasIecLarge
    }
}
