using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree
{
    /// <summary>
    /// A command for the hardware tree or the editor, with the entity (serial line, Modbus TCP)
    /// and the device it is about.
    /// </summary>
    public class HardwareTreeViewCommandEventArgs
    {
        public HardwareTreeViewCommandEventArgs(RequestedCommand requestedCommand, object selectedEntity = null, SerialLineIoScannerDeviceEntity selectedElement = null)
        {
            RequestedCommand = requestedCommand;
            SelectedEntity = selectedEntity;
            SelectedElement = selectedElement;
        }

        public RequestedCommand RequestedCommand { get; private set; }

        public object SelectedEntity { get; private set; }

        public SerialLineIoScannerDeviceEntity SelectedElement { get; private set; }
    }
}
