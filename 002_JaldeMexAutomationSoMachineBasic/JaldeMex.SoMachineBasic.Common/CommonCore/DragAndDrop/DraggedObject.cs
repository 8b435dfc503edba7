namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.DragAndDrop
{
    /// <summary>
    /// The data a drag carries (an address, a device, ...), typed so that drop targets can ask
    /// for it by its type.
    /// </summary>
    public class DraggedObject<T>
    {
        public DraggedObject(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
