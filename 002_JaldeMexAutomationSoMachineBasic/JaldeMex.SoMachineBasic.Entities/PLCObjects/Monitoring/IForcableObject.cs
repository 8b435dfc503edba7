using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring
{
    /// <summary>
    /// A PLC object whose value can be forced while the controller runs (discrete I/O).
    /// </summary>
    public interface IForcableObject
    {
        ForceIoEnum Force { get; set; }

        /// <summary>
        /// True when the object may be forced now.
        /// </summary>
        bool CanForce { get; }
    }
}
