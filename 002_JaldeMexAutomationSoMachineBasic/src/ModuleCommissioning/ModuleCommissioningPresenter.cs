/*
 * Tracks which commissioning page is selected and holds the child presenters that each page binds
 * to. The constructor subscribes to tree selection events, builds the child presenters, and
 * defaults the selection to Connection. The memory management and PLC check presenters share the
 * single ConnectionPresenter instance. When the versioning controller reports a new
 * LevelMaxPlcString, the memory bit and word maximums are reloaded from the catalog for the
 * monitored CPU. When the project CPU changes and has no internal RTC, an RTC page selection falls
 * back to Connection.
 */
using System;
using System.ComponentModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.CheckPlc;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.FirmwareUpdate;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.MemoryManagement;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.RtcTimeManagement;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning
{
    /// <summary>
    /// Represents the presenter for commissioning properties module.
    /// </summary>
    public class ModuleCommissioningPresenter : ModuleCommissioningController
    {
        #region Fields

        /// <summary>
        /// Backing field for SelectedCommissioningTreeItemType. This class writes it only through
        /// the property setter, so every change in this class raises a notification.
        /// </summary>
        private CommissioningTreeItemType _selectedCommissioningTreeItemType;

        #endregion

        #region Properties

        public CommissioningTreeItemType SelectedCommissioningTreeItemType
        {
            get
            {
                return _selectedCommissioningTreeItemType;
            }
            set
            {
                _selectedCommissioningTreeItemType = value;

                // Raised after the field is stored, so listeners read the new value. It is also
                // raised when the same value is assigned again.
                RaisePropertyChanged("SelectedCommissioningTreeItemType");
            }
        }

        public MemoryManagementPresenter MemoryManagementPresenter { get; private set; }

        public FirmwareUpdatePresenter FirmwareUpdatePresenter { get; private set; }

        public ConnectionPresenter ConnectionPresenter { get; private set; }

        public CheckPlcPresenter CheckPlcPresenter { get; private set; }

        public RtcTimePresenter RtcTimePresenter { get; private set; }

        #endregion

        #region Constructor

        public ModuleCommissioningPresenter()
        {
            // ThreadOption.UIThread delivers OnPropertiesTreeSelectionChanged on the UI thread, so
            // the selection property changes there too.
            PresenterHelper.Suscribe<CommissioningTreeSelectionChangeEvent, CommissioningTreeSelectionChangeEventArgs>(OnPropertiesTreeSelectionChanged, ThreadOption.UIThread);

            FirmwareUpdatePresenter = new FirmwareUpdatePresenter();

            // ConnectionPresenter.Instance is handed to the memory management and PLC check
            // presenters below, so all three work against the same connection object.
            ConnectionPresenter = ConnectionPresenter.Instance;
            MemoryManagementPresenter = new MemoryManagementPresenter(ConnectionPresenter);
            CheckPlcPresenter = new CheckPlcPresenter(ConnectionPresenter);
            RtcTimePresenter = new RtcTimePresenter();

            // Set through the property so the initial page is also announced; it is the fallback
            // page when RTC is unavailable.
            SelectedCommissioningTreeItemType = CommissioningTreeItemType.Connection;

            // Connection versions events
            ConnectionPresenter.VersioningController.PropertyChanged += OnVersioningControllerPropertyChanged;

            // RTC events
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.PropertyChanged += Cpu_PropertyChanged;
        }

        #endregion

        #region Event Handlers

        private void OnVersioningControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var versionController = sender as VersioningController;
            // Only LevelMaxPlcString changes from a VersioningController are handled; other
            // senders and properties are ignored.
            if (versionController != null && e.PropertyName.Equals("LevelMaxPlcString"))
            {
                // The CPU currently watched by the polling service; when it or its Reference is
                // null, the maxima are left unchanged.
                ConnectedCpuViewModel cpu = ConnectionPollingService.Instance.CpuToMonitor;
                var catalog = ServiceLocator.Current.GetInstance<ICatalogCustomService>();
                var managementLevel = ServiceLocator.Current.GetInstance<IManagementLevelService>();

                // Set max ranges to maximum possible value
                Version catalogVersion = versionController.CatalogVersionPlcApplication;
                // The catalog lookup needs a CPU reference and an application catalog version that
                // the management level service accepts; otherwise nothing is updated.
                if (cpu != null && cpu.Reference != null && managementLevel.CheckCatalogCompatibility(catalogVersion))
                {
                    // With an empty PLC there is no application version to follow, so the highest
                    // catalog version is used instead.
                    if (ConnectionPollingService.Instance.PlcState == PlcStates.Empty)
                    {
                        // No application loaded so the max level possible is used to load catalog data
                        catalogVersion = managementLevel.GetCatalogVersionMax();
                    }

                    // Whatever version was chosen is mapped to a compatible catalog version before
                    // any value is read.
                    catalogVersion = managementLevel.GetCatalogCompatibleVersion(catalogVersion);

                    // The catalog detail field for the internal bit end range is read for the CPU
                    // reference and parsed as an integer to give the bit upper limit.
                    MemoryManagementPresenter.MemoryManagementVm.MemoryBitMax =
                        TryParseHelper.TryParseInt(catalog.LoadValue(catalogVersion, cpu.Reference, JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog.DetailFields.DetailMemoryInternalBitEndRangeConfigure));
                    MemoryManagementPresenter.MemoryManagementVm.MemoryWordMax =
                        TryParseHelper.TryParseInt(catalog.LoadValue(catalogVersion, cpu.Reference, JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog.DetailFields.DetailMemoryInternalWordEndRangeEntity));

                    // Called after both maxima are assigned, so the range reset works against the
                    // new limits.
                    MemoryManagementPresenter.MemoryManagementVm.ResetRanges();
                }
            }
        }

        private void OnPropertiesTreeSelectionChanged(CommissioningTreeSelectionChangeEventArgs args)
        {
            // A None selection keeps the current page instead of clearing it.
            if (args.CommissioningTreeItemType != CommissioningTreeItemType.None)
            {
                SelectedCommissioningTreeItemType = args.CommissioningTreeItemType;
            }
        }

        #region RTC

        /// <summary>
        /// Runs for any CPU property change and rechecks InternalRtc each time, not only when that
        /// flag changes.
        /// </summary>
        void Cpu_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // If RTC is not available and RtcTimeTemplate is selected, switch to Connection template
            if (!CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.InternalRtc && SelectedCommissioningTreeItemType == CommissioningTreeItemType.RtcTime)
            {
                // For example, with RtcTime selected and InternalRtc now false, the page switches
                // to Connection; with any other page selected nothing changes.
                SelectedCommissioningTreeItemType = CommissioningTreeItemType.Connection;
            }
        }

        #endregion

        #endregion
    }
}
