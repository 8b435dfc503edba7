using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// A threshold of a high-speed counter that can start an event subroutine when it is crossed.
    /// </summary>
    public class Threshold : BasePlcObject
    {
        private TriggerEventTypeEnum _thresholdType;
        private string _subroutineNumber;

        public int Index { get; set; }

        public TriggerEventTypeEnum ThresholdType
        {
            get { return _thresholdType; }
            set
            {
                _thresholdType = value;
                OnPropertyChanged("ThresholdType");
            }
        }

        public string SubroutineNumber
        {
            get { return _subroutineNumber; }
            set
            {
                _subroutineNumber = value;
                OnPropertyChanged("SubroutineNumber");
            }
        }
    }
}
