/*
 * Checks the edited address settings of a network controller and asks the connection service to
 * write them. On success the connection's device list is read again. Each failure is reported
 * through the connection controller's notification and returns false.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    /// <summary>
    /// Writes the Ethernet settings of a controller found on the network.
    /// </summary>
    public class NetManageController
    {
        private readonly ConnectionController _connection;

        public NetManageController(ConnectionController connection)
        {
            _connection = connection;
        }

        public bool EditCommunication(NetworkCpuViewModel device)
        {
            if (device == null || !device.IsValid)
            {
                _connection.Notify("The address settings are not valid.", InformationLevel.Warning);
                return false;
            }

            if (!_connection.Service.WriteAddress(device))
            {
                _connection.Notify("The controller does not answer on the network.", InformationLevel.Error);
                return false;
            }

            // Runs only after a successful write, so the device list is read again after the
            // address has changed.
            _connection.ConnectionDevicesController.RefreshDevices();
            return true;
        }
    }
}
