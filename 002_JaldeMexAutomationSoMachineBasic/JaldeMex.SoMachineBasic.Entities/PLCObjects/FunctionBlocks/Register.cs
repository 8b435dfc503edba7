namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A FIFO/LIFO register %Ri.
    /// </summary>
    public class Register : BasePlcObject
    {
        public Register(int index)
        {
            Index = index;
            Address = "%R" + index;
        }
    }
}
