/*
 * Tells a scanned device on a serial line apart from a Modbus TCP remote server.
 */
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    public enum IoScannerDeviceType
    {
        Serial,
        Tcp
    }
}
