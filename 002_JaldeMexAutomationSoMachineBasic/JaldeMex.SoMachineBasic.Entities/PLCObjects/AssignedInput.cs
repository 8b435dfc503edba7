namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// A discrete input assigned to a counter or pulse generator.
    /// </summary>
    public class AssignedInput : AssignedIo
    {
        public AssignedInput(string address, string usageDescription)
            : base(address, usageDescription)
        {
        }
    }
}
