/*
 * Slot positions Cpu, Cartridge1, Cartridge2, Extension and Outside, numbered 0 to 4.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.HardwareConfigurationViews
{
    public enum SlotType
    {
        Cpu, 
        Cartridge1,
        Cartridge2,
        Extension,
        Outside
    }
}
