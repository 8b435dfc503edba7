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
        private short _value;

        public UserFunctionObjectType Type { get; set; }

        public short Value
        {
            get { return _value; }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }

        /// <summary>An input is written by the block's caller on every cycle, so it is not written online.</summary>
        public bool CanWrite
        {
            get { return Type != UserFunctionObjectType.Input; }
        }

        public string GetRuntimeValue()
        {
            return RuntimeValue;
        }
    }
}
