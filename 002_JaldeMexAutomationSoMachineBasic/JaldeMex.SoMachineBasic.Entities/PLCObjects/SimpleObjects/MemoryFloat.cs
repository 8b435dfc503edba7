using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A memory float %MFi; the controller exchanges it as the 32 bits of a double word.
    /// </summary>
    public class MemoryFloat : BasePlcObject, IWritableValue<float>
    {
        public MemoryFloat(int index)
        {
            Index = index;
            Address = "%MF" + index;
        }

        /// <summary>
        /// The object's value (<see cref="BasePlcObject.Value"/>) as a float.
        /// </summary>
        float IWritableValue<float>.Value
        {
            get { return ToNumber(Value); }
            set { Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        private static float ToNumber(string text)
        {
            float number;
            return float.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out number) ? number : (float)0;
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
