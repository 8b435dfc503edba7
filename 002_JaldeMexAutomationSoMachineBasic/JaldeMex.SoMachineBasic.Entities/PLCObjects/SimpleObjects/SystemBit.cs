namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A system bit %Si of the controller: its meaning is fixed by the controller, the project
    /// gives it a symbol and comment.
    /// </summary>
    public class SystemBit : BasePlcObject
    {
        public SystemBit(int index)
        {
            Index = index;
            Address = "%S" + index;
        }
    }
}
