/*
 * Gives access to the application state, the open project and that project's PLC objects through
 * one interface.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{

    public interface ISoMachineBasicContext
    {
        IApplicationContext ApplicationContext { get; }

        ProjectDescriptor CurrentProject { get; }

        PlcObjects PlcObjects { get; }
    }
}
