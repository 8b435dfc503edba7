/*
 * Lets the user pick a firmware file and writes the version read from it into the controller
 * selected in the connection's device list. The update is offered only while the application has
 * no connection of its own and no other operation runs. It then opens a temporary link through the
 * polling service and marks the shared context as busy. Afterwards it always disconnects and
 * clears the busy flag. Results and refusals reach the user as messages on the attached view.
 */
using System;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.FirmwareUpdate
{
    /// <summary>
    /// Writes a firmware file into the controller chosen in the connection's device list while the
    /// application is not connected. The file's first line holds the firmware version.
    /// </summary>
    public class FirmwareUpdateController : BaseController<IFirmwareUpdateView>
    {
        public static string MessageTitle
        {
            get { return Resources.LocalizationResources.FirmwareLabel; }
        }

        private readonly ConnectionPollingService _service;
        private readonly ConnectionDevicesController _devices;
        private string _filePath;

        /// <summary>
        /// Takes the shared polling service, the shared context and the connection presenter's
        /// device list; the other constructor accepts them as arguments.
        /// </summary>
        public FirmwareUpdateController()
            : this(ConnectionPollingService.Instance, SoMachineBasicContext.Instance, UI.Presenters.SharedPresenters.ConnectionPresenter.Instance.ConnectionDevicesController)
        {
        }

        public FirmwareUpdateController(ConnectionPollingService service, ISoMachineBasicContext context, ConnectionDevicesController devices)
            : base(context)
        {
            _service = service;
            _devices = devices;
        }

        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                RaisePropertyChanged("FilePath");
            }
        }

        public bool UpdateCommandCanExecute()
        {
            // File.Exists returns false for a null or empty path, so when no file is chosen the
            // command is disabled.
            return !ApplicationContext.IsConnected && !ApplicationContext.OperationInProgress && File.Exists(_filePath) && _devices.SelectedDevice != null;
        }

        /// <summary>
        /// Updates the chosen controller; refused with a message when it does not answer or the
        /// file holds no version.
        /// </summary>
        public void UpdateCommandExecute()
        {
            // Checked again here, so a call made while the conditions no longer hold does nothing
            // and shows no message.
            if (!UpdateCommandCanExecute())
            {
                return;
            }

            Version version;
            // Only the first line is read. An empty file yields null, which becomes an empty
            // string and fails to parse. A first line such as 1.2.3 parses, while text that is not
            // a dotted version is rejected.
            if (!Version.TryParse(File.ReadLines(_filePath).FirstOrDefault() ?? string.Empty, out version))
            {
                Notify("The file is not a firmware file.", InformationLevel.Error);
                return;
            }

            ConnectedCpuViewModel device = _devices.SelectedDevice;
            // A failed connect returns before the busy flag is set, so this path needs no cleanup.
            if (!_service.Connect(device))
            {
                Notify("No controller found.", InformationLevel.Error);
                return;
            }

            ApplicationContext.OperationInProgress = true;
            try
            {
                _service.UpdateFirmware(version);
                Notify("Firmware " + version + " written to " + device.Name + ".", InformationLevel.Information);
            }
            catch (InvalidOperationException e)
            {
                Notify(e.Message, InformationLevel.Error);
            }
            finally
            {
                _service.Disconnect();
                ApplicationContext.OperationInProgress = false;
            }
        }

        public bool ResetCommandCanExecute()
        {
            return !string.IsNullOrEmpty(_filePath);
        }

        public void ResetCommandExecute()
        {
            FilePath = null;
        }

        public bool ChangeFilePathCommandCanExecute()
        {
            return !ApplicationContext.OperationInProgress;
        }

        public void ChangeFilePathCommandExecute()
        {
            if (AttachedView != null)
            {
                string path = AttachedView.GetPathFileToOpen();
                if (path != null)
                {
                    FilePath = path;
                }
            }
        }

        /// <summary>
        /// Messages are dropped when no view is attached.
        /// </summary>
        private void Notify(string message, InformationLevel level)
        {
            if (AttachedView != null)
            {
                AttachedView.Display(message, MessageTitle, level);
            }
        }
    }
}
