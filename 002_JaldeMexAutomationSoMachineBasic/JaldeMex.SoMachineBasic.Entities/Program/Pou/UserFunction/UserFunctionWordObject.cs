using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction
{
    /// <summary>
    /// A word declared by a user function block instance (input, output or local), monitored
    /// and written bit by bit like a memory word.
    /// </summary>
    public class UserFunctionWordObject : BasePlcObject, IWritableValue<short>
    {
        public UserFunctionObjectType Type { get; set; }

        /// <summary>
        /// The object's value (<see cref="BasePlcObject.Value"/>) as a short.
        /// </summary>
        short IWritableValue<short>.Value
        {
            get { return ToNumber(Value); }
            set { Value = value.ToString(System.Globalization.CultureInfo.InvariantCulture); }
        }

        private static short ToNumber(string text)
        {
            short number;
            return short.TryParse(text, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out number) ? number : (short)0;
        }

        /// <summary>An input is written by the block's caller on every cycle, so it is not written online.</summary>
        public bool CanWrite
        {
            get { return Type != UserFunctionObjectType.Input; }
        }

        public string GetRuntimeValue()
        {
            return Value;
        }
    }
}
