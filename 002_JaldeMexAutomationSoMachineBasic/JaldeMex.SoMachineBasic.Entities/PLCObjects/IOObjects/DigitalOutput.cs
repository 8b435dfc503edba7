using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    public class DigitalOutput : IoObject, IForcableObject
    {
        private ForceIoEnum _force;

        /// <summary>
        /// The forcing state the controller applies to this I/O.
        /// </summary>
        public ForceIoEnum Force
        {
            get { return _force; }
            set
            {
                _force = value;
                OnPropertyChanged("Force");
            }
        }

        /// <summary>
        /// Only an I/O given an address on its device can be forced.
        /// </summary>
        public bool CanForce
        {
            get { return !string.IsNullOrEmpty(Address); }
        }

        /// <summary>
        /// The value the output takes when the controller stops.
        /// </summary>
        public bool FallbackValue { get; set; }

        /// <summary>
        /// The output reports the alarm state of the controller.
        /// </summary>
        public bool StatusAlarm { get; set; }
    }
}
