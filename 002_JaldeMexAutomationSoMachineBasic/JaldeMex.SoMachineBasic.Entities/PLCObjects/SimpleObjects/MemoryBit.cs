using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A memory bit %Mi, or a system bit %Si when <see cref="IsSystem"/>.
    /// </summary>
    public class MemoryBit : BasePlcObject, IWritableValue<bool>
    {
        public MemoryBit(int index, bool isSystem = false)
        {
            Index = index;
            IsSystem = isSystem;
            Address = (isSystem ? "%S" : "%M") + index;
        }

        public bool IsSystem { get; private set; }

        /// <summary>A memory bit can be written online; a system bit is set by the controller.</summary>
        public bool CanWrite
        {
            get { return !IsSystem; }
        }

        public string GetRuntimeValue()
        {
            return Value;
        }

        /// <summary>
        /// The object's value (<see cref="BasePlcObject.Value"/>) as a bool.
        /// </summary>
        bool IWritableValue<bool>.Value
        {
            get { return Value == "1" || string.Equals(Value, bool.TrueString, System.StringComparison.OrdinalIgnoreCase); }
            set { Value = value ? "1" : "0"; }
        }
    }
}
