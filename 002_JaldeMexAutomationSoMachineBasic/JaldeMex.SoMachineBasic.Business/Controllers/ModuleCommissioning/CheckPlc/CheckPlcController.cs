/*
 * Keeps a snapshot of the connected controller's run state, application name, firmware version and
 * self-check messages for a view to bind to. Refresh rebuilds the snapshot once at construction
 * and again on every StateChanged event of the connection's service, so the view follows the link
 * state without being asked.
 */
using System;
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.CheckPlc
{
    /// <summary>
    /// The state of the connected controller: run state, application, firmware and the messages
    /// of its self-check, read again whenever the link reports a change.
    /// </summary>
    public class CheckPlcController : BaseController<ICheckPlcView>
    {
        private readonly ConnectionController _connection;

        public CheckPlcController(ConnectionController connectionController)
            : base(connectionController.Context)
        {
            _connection = connectionController;
            // Created before the handler is attached and before the first Refresh, because both of
            // them clear and fill it.
            Messages = new ObservableCollection<ReportMessage>();
            _connection.Service.StateChanged += (s, e) => Refresh();
            Refresh();
        }

        public PlcStates PlcState { get; private set; }

        public string ApplicationName { get; private set; }

        public Version FirmwareVersion { get; private set; }

        public ObservableCollection<ReportMessage> Messages { get; private set; }

        /// <summary>
        /// Reads the controller; without a connection the check says so and shows nothing else.
        /// </summary>
        public void Refresh()
        {
            // Cleared first so each refresh replaces the previous list instead of appending to it;
            // since the collection is observable, the view sees the clear and each add.
            Messages.Clear();
            if (!_connection.Service.IsConnected)
            {
                PlcState = PlcStates.Unknown;
                ApplicationName = null;
                FirmwareVersion = null;
                Messages.Add(new ReportMessage(DeviceMessageLevel.Info, "No controller is connected."));
            }
            else
            {
                PlcState = _connection.Service.PlcState;
                ApplicationName = _connection.Service.ReadApplicationName();
                FirmwareVersion = _connection.Service.CpuToMonitor.FirmwareVersion;
                foreach (string diagnostic in _connection.Service.ReadDiagnostics())
                {
                    Messages.Add(new ReportMessage(DeviceMessageLevel.Error, diagnostic));
                }

                // A connected controller with no diagnostics gets a single Ok line, so the list is
                // never empty after a refresh.
                if (Messages.Count == 0)
                {
                    Messages.Add(new ReportMessage(DeviceMessageLevel.Ok, "The controller reports no error."));
                }
            }

            // The three properties have private setters that raise no notice, so the changes are
            // announced here once all of them are set; Messages needs no notice because the
            // collection reports its own changes.
            RaisePropertyChanged("PlcState");
            RaisePropertyChanged("ApplicationName");
            RaisePropertyChanged("FirmwareVersion");
        }
    }
}
