using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// An I/O object of a device: its address, symbol and channel number on the device.
    /// </summary>
    public class IoObject : BasePlcObject, IForcableObject, IForcableValue
    {
        private ForceIoEnum _force;

        public int Channel { get; set; }

        /// <summary>Only a digital input or output can be forced.</summary>
        public virtual bool CanForce
        {
            get { return false; }
        }

        /// <summary>The forcing asked of the controller for this bit.</summary>
        public ForceIoEnum Force
        {
            get { return _force; }
            set
            {
                if (_force != value)
                {
                    _force = value;
                    OnPropertyChanged("Force");
                }
            }
        }

        public string GetRuntimeValue()
        {
            return Value;
        }
    }
}
