namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// A step counter %SCi.
    /// </summary>
    public class StepCounter : BasePlcObject
    {
        public StepCounter(int index)
        {
            Index = index;
            Address = "%SC" + index;
        }
    }
}
