using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// A discrete input that can start an event subroutine on an edge.
    /// </summary>
    public class DiscretInput : IoObject, IWritableValue<bool>
    {
        public override bool CanForce
        {
            get { return true; }
        }

        private TriggerEventTypeEnum _deactivation;
        private string _subroutineNumber;

        /// <summary>
        /// The edge that starts the event; None when the input starts no event.
        /// </summary>
        public TriggerEventTypeEnum Deactivation
        {
            get { return _deactivation; }
            set
            {
                _deactivation = value;
                OnPropertyChanged("Deactivation");
            }
        }

        /// <summary>
        /// The name of the subroutine the event starts.
        /// </summary>
        public string SubroutineNumber
        {
            get { return _subroutineNumber; }
            set
            {
                _subroutineNumber = value;
                OnPropertyChanged("SubroutineNumber");
            }
        }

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
