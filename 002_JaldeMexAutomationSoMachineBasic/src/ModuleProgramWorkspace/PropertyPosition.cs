/*
 * Three placement values, Horizontal, Vertical and Detached, numbered 0 to 2.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public enum PropertyPosition
    {
        Horizontal,
        Vertical,
        Detached
    }
}
