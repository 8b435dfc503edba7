using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// A bit that can be forced to 0 or 1; a change raises PropertyChanged("Force").
    /// </summary>
    public interface IForcableValue
    {
        ForceIoEnum Force { get; set; }
    }
}
