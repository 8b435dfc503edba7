using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A memory double word %MDi of the PLC memory.
    /// </summary>
    public class MemoryDoubleWord : BasePlcObject, IWritableValue<int>
    {
        private int _value;

        public MemoryDoubleWord(int index)
        {
            Index = index;
            Address = "%MD" + index;
        }

        public int Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        public bool CanWrite
        {
            get { return true; }
        }

        public string GetRuntimeValue()
        {
            return RuntimeValue;
        }
    }
}
