namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// A shift bit register %SBRi.
    /// </summary>
    public class ShiftBitRegister : BasePlcObject
    {
        public ShiftBitRegister(int index)
        {
            Index = index;
            Address = "%SBR" + index;
        }
    }
}
