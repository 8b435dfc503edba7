namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// A writable object with a value of type T (bool for a bit, short for a word).
    /// </summary>
    public interface IWritableValue<T> : IWritableObject
    {
        T Value { get; set; }
    }
}
