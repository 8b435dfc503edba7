using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A memory float %MFi; the controller exchanges it as the 32 bits of a double word.
    /// </summary>
    public class MemoryFloat : BasePlcObject, IWritableValue<float>
    {
        private float _value;

        public MemoryFloat(int index)
        {
            Index = index;
            Address = "%MF" + index;
        }

        public float Value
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
