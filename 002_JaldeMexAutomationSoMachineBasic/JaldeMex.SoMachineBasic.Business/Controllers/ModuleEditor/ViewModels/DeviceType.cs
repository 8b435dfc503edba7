/*
 * Names four device kinds: Cpu, Extension, Cartridge and CartridgeAnalogIo.
 */
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    public enum DeviceType
    {
        Cpu,
        Extension,
        Cartridge,
        CartridgeAnalogIo
    }
}
