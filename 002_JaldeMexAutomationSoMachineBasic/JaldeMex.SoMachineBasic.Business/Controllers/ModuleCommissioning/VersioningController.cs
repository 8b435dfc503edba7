using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning
{
    /// <summary>
    /// Versions of the connected controller against those this software ships: firmware and
    /// the catalog level of the application.
    /// </summary>
    public class VersioningController : ViewModelBase
    {
        private readonly ConnectionPollingService _service;
        private ConnectedCpuViewModel _lastController;
        private string _levelMaxPlcString;

        public VersioningController(ConnectionPollingService service)
        {
            _service = service;
        }

        /// <summary>
        /// Firmware version this software brings for the last connected controller, from its
        /// catalogue entry; null when the catalogue gives none.
        /// </summary>
        public Version ShippedFirmwareVersion
        {
            get { return _lastController == null ? null : CatalogHelper.GetFirmwareVersion(_lastController.Reference); }
        }

        /// <summary>
        /// Catalog version of the application in the controller (the firmware level).
        /// </summary>
        public Version CatalogVersionPlcApplication { get; private set; }

        /// <summary>
        /// The controller's level as shown; its change tells listeners to reload limits.
        /// </summary>
        public string LevelMaxPlcString
        {
            get { return _levelMaxPlcString; }
            private set
            {
                _levelMaxPlcString = value;
                OnPropertyChanged("LevelMaxPlcString");
            }
        }

        /// <summary>
        /// True when the last connected controller runs older firmware than the one shipped for it.
        /// </summary>
        public bool IsFirmwareOutdated
        {
            get { return _lastController != null && _lastController.FirmwareVersion != null && ShippedFirmwareVersion != null && _lastController.FirmwareVersion < ShippedFirmwareVersion; }
        }

        /// <summary>
        /// Reads the versions of the connected controller.
        /// </summary>
        public void Refresh()
        {
            ConnectedCpuViewModel cpu = _service.CpuToMonitor;
            if (cpu != null)
            {
                _lastController = cpu;
            }

            CatalogVersionPlcApplication = cpu == null ? null : cpu.FirmwareVersion;
            LevelMaxPlcString = CatalogVersionPlcApplication == null ? string.Empty : CatalogVersionPlcApplication.ToString();
            OnPropertyChanged("IsFirmwareOutdated");
        }

        /// <summary>
        /// Brings the last connected controller to the shipped firmware when it runs an older one:
        /// reconnects to it, writes the firmware and disconnects. False when its firmware is not
        /// older or that controller no longer answers.
        /// </summary>
        public bool AutomaticallyUpdateFirmware()
        {
            if (!IsFirmwareOutdated || _service.IsConnected || !_service.Connect(_lastController))
            {
                return false;
            }

            try
            {
                _service.UpdateFirmware(ShippedFirmwareVersion);
                Refresh();
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
            finally
            {
                _service.Disconnect();
            }
        }
    }
}
