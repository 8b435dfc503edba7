/*
 * Represents PLC memory word %MW(index): its value is kept as text on the base object and read or
 * written as a short through the explicit interface property.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A memory word %MWi of the PLC memory.
    /// </summary>
    public class MemoryWord : BasePlcObject, IWritableValue<short>
    {
        public MemoryWord(int index)
        {
            Index = index;
            Address = "%MW" + index;
        }

        /// <summary>
        /// The object's value (<see cref="BasePlcObject.Value"/>) as a short.
        /// </summary>
        short IWritableValue<short>.Value
        {
            get
            {
                short number;
                // Text that is not a plain integer in the short range reads as 0; for example,
                // "40000" overflows and "1.5" fails NumberStyles.Integer.
                return short.TryParse(Value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out number) ? number : (short)0;
            }
            // Invariant formatting keeps the stored text parseable by the getter in any current
            // culture.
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
