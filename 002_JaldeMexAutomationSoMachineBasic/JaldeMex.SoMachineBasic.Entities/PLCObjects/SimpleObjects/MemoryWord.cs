using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A memory word %MWi of the PLC memory.
    /// </summary>
    public class MemoryWord : BasePlcObject, IWritableValue<short>
    {
        private short _value;

        public MemoryWord(int index)
        {
            Index = index;
            Address = "%MW" + index;
        }

        public short Value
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
