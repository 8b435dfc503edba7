namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// A PLC object whose value of type <typeparamref name="T"/> can be written while monitoring.
    /// </summary>
    public interface IWritableValue<T>
    {
        T Value { get; set; }
    }
}
