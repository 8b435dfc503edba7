namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// A discrete output assigned to a counter or pulse generator.
    /// </summary>
    public class AssignedOutput : AssignedIo
    {
        public AssignedOutput(string address, string usageDescription)
            : base(address, usageDescription)
        {
        }
    }
}
