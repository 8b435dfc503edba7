using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    public class DigitalOutput : IoObject, IWritableValue<bool>
    {
        public override bool CanForce
        {
            get { return true; }
        }

        /// <summary>
        /// The value the output takes when the controller stops.
        /// </summary>
        public bool FallbackValue { get; set; }

        /// <summary>
        /// The output reports the alarm state of the controller.
        /// </summary>
        public bool StatusAlarm { get; set; }

        /// <summary>A bit of the I/O is forced, not written.</summary>
        public bool CanWrite
        {
            get { return false; }
        }

        /// <summary>
        /// The object's value (<see cref="BasePlcObject.Value"/>) as a bool.
        /// </summary>
        bool IWritableValue<bool>.Value
        {
            get { return Value == "1"; }
            set { Value = value ? "1" : "0"; }
        }
    }
}
