using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A memory bit %Mi, or a system bit %Si when <see cref="IsSystem"/>.
    /// </summary>
    public class MemoryBit : BasePlcObject, IWritableValue<bool>
    {
        private bool _value;

        public MemoryBit(int index, bool isSystem = false)
        {
            Index = index;
            IsSystem = isSystem;
            Address = (isSystem ? "%S" : "%M") + index;
        }

        public bool IsSystem { get; private set; }

        public bool Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }
    }
}
