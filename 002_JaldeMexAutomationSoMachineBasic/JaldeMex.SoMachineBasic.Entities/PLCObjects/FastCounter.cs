namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// A fast counter %FCi.
    /// </summary>
    public class FastCounter : BasePlcObject
    {
        public FastCounter(int index)
        {
            Index = index;
            Address = "%FC" + index;
        }
    }
}
