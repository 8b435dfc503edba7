using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks
{
    /// <summary>
    /// A word register %Ri of 16 words, read first in first out or last in first out.
    /// </summary>
    public class Register : BasePlcObject
    {
        public Register(int index)
        {
            Index = index;
            Address = "%R" + index;
        }

        public RegisterType Type { get; set; }

        public override bool IsObjectByDefault()
        {
            return base.IsObjectByDefault() && Type == RegisterType.Fifo;
        }
    }
}
