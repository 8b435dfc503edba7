using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A memory double word %MDi of the PLC memory.
    /// </summary>
    public class MemoryDoubleWord : BasePlcObject, IWritableValue<int>
    {
        public MemoryDoubleWord(int index)
        {
            Index = index;
            Address = "%MD" + index;
        }

        /// <summary>
        /// The object's value (<see cref="BasePlcObject.Value"/>) as an int.
        /// </summary>
        int IWritableValue<int>.Value
        {
            get
            {
                int number;
                return int.TryParse(Value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out number) ? number : 0;
            }
            set { Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        public bool CanWrite
        {
            get { return true; }
        }

        public string GetRuntimeValue()
        {
            return Value;
        }
    }
}
