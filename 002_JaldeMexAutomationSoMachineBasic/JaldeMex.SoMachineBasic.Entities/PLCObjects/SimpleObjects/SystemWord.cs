using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects
{
    /// <summary>
    /// A system word %SWi of the controller: its meaning is fixed by the controller, the project
    /// gives it a symbol and comment; its value is read while monitoring.
    /// </summary>
    public class SystemWord : BasePlcObject, IMonitorableSingleObject
    {
        public SystemWord(int index)
        {
            Index = index;
            Address = "%SW" + index;
        }

        public string GetRuntimeValue()
        {
            return Value;
        }
    }
}
