namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums
{
    /// <summary>
    /// The forcing state of an I/O object.
    /// </summary>
    public enum ForceIoEnum
    {
        NotForced,
        ForcedZero,
        ForcedOne,
        OffAll
    }
}
