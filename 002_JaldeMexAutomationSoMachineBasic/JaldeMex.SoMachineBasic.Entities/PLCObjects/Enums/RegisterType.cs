namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Enums
{
    /// <summary>
    /// The order in which a word register gives back the words stored in it.
    /// </summary>
    public enum RegisterType
    {
        Fifo,
        Lifo
    }
}
