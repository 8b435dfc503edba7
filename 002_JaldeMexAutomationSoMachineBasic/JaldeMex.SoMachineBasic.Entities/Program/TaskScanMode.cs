/*
 * Lists the two scan modes a task can have: Cyclic and Periodic.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    public enum TaskScanMode
    {
        Cyclic,
        Periodic
    }
}
