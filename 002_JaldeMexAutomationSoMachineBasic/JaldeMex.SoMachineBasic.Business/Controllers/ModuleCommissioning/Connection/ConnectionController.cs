/*
 * Drives the commissioning link to one controller through ConnectionPollingService. It connects to
 * the device chosen in ConnectionDevicesController, reads back the application the controller
 * holds, and from it sets the protection flags and the sync, connected and running flags of the
 * shared application context. Each command has a CanExecute guard that its Execute re-checks, and
 * most of them need a connection with no operation in progress. While connected, force requests on
 * the project's forceable bits are forwarded to the controller: connecting starts this following
 * and disconnecting stops it. Messages reach the user only once OnViewLoaded has attached a view.
 */
using System;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCompareProjects;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    /// <summary>
    /// Connection to a controller through ConnectionPollingService (the stand-in of the link):
    /// scan, connect, disconnect, run/stop, download settings and the passwords of a protected
    /// application.
    /// </summary>
    public class ConnectionController : BaseController<IModuleCommissioningView>
    {
        public static string MessageTitle
        {
            get { return Resources.LocalizationResources.CommissioningTitleConnection; }
        }

        /// <summary>
        /// Uses the shared service and context instances; the second constructor lets other ones be
        /// passed in.
        /// </summary>
        public ConnectionController()
            : this(ConnectionPollingService.Instance, SoMachineBasicContext.Instance)
        {
        }

        public ConnectionController(ConnectionPollingService service, ISoMachineBasicContext context)
            : base(context)
        {
            Service = service;
            // The device list and the versioning controller share this service, so the device
            // selected in the list is the one Connect is given here.
            ConnectionDevicesController = new ConnectionDevicesController(service);
            VersioningController = new VersioningController(service);
            NetManageController = new NetManageController(this);
            MainController = new MainController();
            // Memories are reset after each download unless a caller turns this off; metadata is
            // written with a download only when DownloadMetadata is set.
            ResetMemoriesAfterDownload = true;
        }

        /// <summary>
        /// Raised when a connection starts, so typed passwords are dropped.
        /// </summary>
        public event EventHandler ConnectStarted;

        public ConnectionPollingService Service { get; private set; }

        public ConnectionDevicesController ConnectionDevicesController { get; private set; }

        public VersioningController VersioningController { get; private set; }

        public NetManageController NetManageController { get; private set; }

        public MainController MainController { get; set; }

        /// <summary>
        /// Last password typed for reading the protected application.
        /// </summary>
        public string UserPassword { get; set; }

        /// <summary>
        /// Last password typed for downloading over the protected application.
        /// </summary>
        public string DownloadPassword { get; set; }

        /// <summary>
        /// True once the read password of the protected application has been given.
        /// </summary>
        public bool IsApplicationUnlocked { get; private set; }

        /// <summary>
        /// Counterpart of IsApplicationUnlocked for the download password; DownloadCommandExecute
        /// refuses to write while it is false.
        /// </summary>
        public bool IsDownloadUnlocked { get; private set; }

        public bool ResetMemoriesAfterDownload { get; set; }

        public bool DownloadMetadata { get; set; }

        /// <summary>
        /// Until a view is attached, notifications, questions and windows from these commands do
        /// nothing.
        /// </summary>
        public void OnViewLoaded(IModuleCommissioningView view)
        {
            AttachedView = view;
        }

        public bool ConnectCommandCanExecute()
        {
            return !ApplicationContext.IsConnected && !ApplicationContext.OperationInProgress
                   && ConnectionDevicesController.SelectedDevice != null;
        }

        /// <summary>
        /// Connects to the selected controller; when it does not answer the user is told and the
        /// application stays disconnected.
        /// </summary>
        public bool ConnectCommandExecute()
        {
            if (!ConnectCommandCanExecute())
            {
                return false;
            }

            // The handler is copied first so a subscriber removed in between cannot cause a null
            // call; it is raised before the connect attempt, even when that attempt then fails.
            var handler = ConnectStarted;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }

            if (!Service.Connect(ConnectionDevicesController.SelectedDevice))
            {
                Notify("No controller answers on the selected link.", InformationLevel.Error);
                return false;
            }

            // ControllerProtection reads the application again on each of the next two lines, so
            // the protection flags come from fresh reads rather than from this value.
            ProjectDescriptor application = Service.ReadApplication();
            // An unprotected application starts unlocked; with protection active the matching
            // password must first be accepted by TryToUnlockProtectedApplication.
            IsApplicationUnlocked = !ControllerProtection.Active;
            IsDownloadUnlocked = !ControllerProtection.DownloadActive;
            // The project counts as in sync only when the controller holds an application and the
            // comparison finds it equal; an empty controller gives false.
            ApplicationContext.IsSyncWithPlc = application != null
                && new CompareProjectsController(CurrentProject, "Pc", application, "Plc").AreProjectsEqual;
            ApplicationContext.IsConnected = true;
            ApplicationContext.IsRunning = Service.PlcState == PlcStates.Running;
            // Forcing is followed only after the flags are set; DisconnectCommandExecute undoes
            // this before dropping the link.
            FollowForcing(true);
            VersioningController.Refresh();
            RaisePropertyChanged("IsConnected");
            return true;
        }

        /// <summary>
        /// The protection of the application in the connected controller; none when it holds no
        /// downloaded application.
        /// </summary>
        private ApplicationProtection ControllerProtection
        {
            get
            {
                // Nothing is cached: each access queries the service, and a disconnected service
                // counts as holding no application.
                ProjectDescriptor application = Service.IsConnected ? Service.ReadApplication() : null;
                return application == null ? new ApplicationProtection() : application.GlobalProperties.ApplicationProtection;
            }
        }

        public bool DisconnectCommandCanExecute()
        {
            return ApplicationContext.IsConnected && !ApplicationContext.OperationInProgress;
        }

        /// <summary>
        /// Disconnects, after the user agrees when asked; then runs the continuation.
        /// </summary>
        public void DisconnectCommandExecute(bool askConfirmation, Action onDisconnected)
        {
            if (!DisconnectCommandCanExecute())
            {
                return;
            }

            // Without a view the question cannot be asked, so the disconnection goes ahead as if
            // confirmed; any answer other than Yes aborts it.
            if (askConfirmation && AttachedView != null
                && AttachedView.Ask(Resources.LocalizationResources.DisconnectionPopupMessage, MessageTitle, InformationLevel.Question, QuestionResponses.YesNo) != QuestionResponses.Yes)
            {
                return;
            }

            // The force handlers are detached before the link drops, so no force change is sent
            // over a closed link; the context flags are then all cleared.
            FollowForcing(false);
            Service.Disconnect();
            ApplicationContext.IsConnected = false;
            ApplicationContext.IsSyncWithPlc = false;
            ApplicationContext.IsRunning = false;
            VersioningController.Refresh();
            RaisePropertyChanged("IsConnected");
            // The continuation runs only after a real disconnection, not when the guard or the
            // user stops it.
            if (onDisconnected != null)
            {
                onDisconnected();
            }
        }

        public bool RunStopCommandCanExecute()
        {
            // An empty controller has nothing to run, so Run/Stop is refused then.
            return ApplicationContext.IsConnected && !ApplicationContext.OperationInProgress && Service.PlcState != PlcStates.Empty;
        }

        /// <summary>
        /// Starts a stopped controller or stops a running one.
        /// </summary>
        public void RunStopCommandExecute()
        {
            if (!RunStopCommandCanExecute())
            {
                return;
            }

            // Toggles from the state read now: Running becomes Stopped and any other non-empty
            // state becomes Running; IsRunning then reflects the state read back after the change.
            Service.SetState(Service.PlcState == PlcStates.Running ? PlcStates.Stopped : PlcStates.Running);
            ApplicationContext.IsRunning = Service.PlcState == PlcStates.Running;
        }

        /// <summary>
        /// Checks a password of the protected application; a wrong one is refused and told.
        /// </summary>
        public bool TryToUnlockProtectedApplication(PasswordType type, string password)
        {
            // The check uses the protection read from the controller at this moment, not the one
            // seen at connect time; the typed password is not kept by this method.
            if (!ControllerProtection.CheckPassword(type, password))
            {
                Notify(Resources.LocalizationResources.lblWrongPassword, InformationLevel.Warning);
                return false;
            }

            // Any type other than Download unlocks reading, which the PC/PLC comparison needs.
            if (type == PasswordType.Download)
            {
                IsDownloadUnlocked = true;
            }
            else
            {
                IsApplicationUnlocked = true;
            }

            return true;
        }

        public bool DownloadSettingsCommandCanExecute()
        {
            return !ApplicationContext.OperationInProgress;
        }

        public void DownloadSettingsCommandExecute()
        {
            if (AttachedView != null)
            {
                // The window is told whether the link is up and whether the controller is anything
                // but running; the third argument is always true here.
                AttachedView.ShowDownloadSettingsWindow(ApplicationContext.IsConnected, Service.PlcState != PlcStates.Running, true);
            }
        }

        public bool EditSerialLineCommandCanExecute()
        {
            // Only a controller reached through a modem has serial line settings, so the cast in
            // the execute method cannot fail once this check passes.
            return !ApplicationContext.OperationInProgress && ConnectionDevicesController.SelectedDevice is ModemCpuViewModel;
        }

        /// <summary>
        /// Opens the line settings of the modem the selected controller is reached through.
        /// </summary>
        public void EditSerialLineCommandExecute()
        {
            if (EditSerialLineCommandCanExecute() && AttachedView != null)
            {
                AttachedView.DisplaySerialLineConfiguration((ModemCpuViewModel)ConnectionDevicesController.SelectedDevice);
            }
        }

        public bool DownloadCommandCanExecute()
        {
            // Downloading needs the controller not running, so both an empty and a stopped
            // controller allow it.
            return ApplicationContext.IsConnected && !ApplicationContext.OperationInProgress && Service.PlcState != PlcStates.Running;
        }

        /// <summary>
        /// Writes the project's application into the stopped controller, when the download
        /// password (if any) was given.
        /// </summary>
        public bool DownloadCommandExecute()
        {
            if (!DownloadCommandCanExecute())
            {
                return false;
            }

            // The password refusal comes after the guard, so a disconnected or running controller
            // returns false without any message.
            if (!IsDownloadUnlocked)
            {
                Notify(Resources.LocalizationResources.lblProvidePasswordDownload, InformationLevel.Warning);
                return false;
            }

            // Order: application, then optional metadata with a null name written as empty, then
            // the sync flag, then the optional memory reset; an exception from a write leaves
            // IsSyncWithPlc unchanged.
            Service.WriteApplication(CurrentProject);
            if (DownloadMetadata)
            {
                Service.WriteMetadata(CurrentProject.Name ?? string.Empty);
            }

            ApplicationContext.IsSyncWithPlc = true;
            if (ResetMemoriesAfterDownload)
            {
                Service.ResetMemories();
            }

            return true;
        }

        public bool BackupOnlineChangesCommandCanExecute()
        {
            return ApplicationContext.IsConnected && !ApplicationContext.OperationInProgress && Service.PlcState != PlcStates.Empty;
        }

        /// <summary>Keeps the online changes made to the running application in the controller's backup memory.</summary>
        public bool BackupOnlineChangesCommandExecute()
        {
            if (!BackupOnlineChangesCommandCanExecute())
            {
                return false;
            }

            // Unlike a download, this needs neither the download password nor a stopped
            // controller.
            Service.BackupApplication();
            return true;
        }

        public bool DownloadMetadataCommandCanExecute()
        {
            return ApplicationContext.IsConnected && !ApplicationContext.OperationInProgress && Service.PlcState != PlcStates.Empty;
        }

        /// <summary>Writes the project's metadata (its name) into the connected controller.</summary>
        public bool DownloadMetadataCommandExecute()
        {
            if (!DownloadMetadataCommandCanExecute())
            {
                return false;
            }

            // A project without a name writes an empty name rather than failing.
            Service.WriteMetadata(CurrentProject.Name ?? string.Empty);
            return true;
        }

        public bool EditIpAddressCommandCanExecute()
        {
            // The selected device must be on Ethernet; the execute method casts it and hands it to
            // the view together with NetManageController.
            return !ApplicationContext.OperationInProgress && ConnectionDevicesController.SelectedDevice is NetworkCpuViewModel;
        }

        public void EditIpAddressCommandExecute()
        {
            if (EditIpAddressCommandCanExecute() && AttachedView != null)
            {
                AttachedView.DisplayIpAddressConfiguration(NetManageController, (NetworkCpuViewModel)ConnectionDevicesController.SelectedDevice);
            }
        }

        public bool ComparePcAnPlcProjectsCommandCanExecute()
        {
            // Comparing needs the read password to have been accepted, or an unprotected
            // application.
            return ApplicationContext.IsConnected && !ApplicationContext.OperationInProgress && IsApplicationUnlocked;
        }

        /// <summary>
        /// Shows the project against what the controller holds.
        /// </summary>
        public void ComparePcAnPlcProjectsCommandExecute()
        {
            if (ComparePcAnPlcProjectsCommandCanExecute() && AttachedView != null)
            {
                // When the controller gives back no full application, a descriptor holding only
                // the name read from it is compared instead.
                var plcProject = Service.ReadApplication() ?? new ProjectDescriptor { Name = Service.ReadApplicationName() };
                AttachedView.DisplayPcAndPlcDifferences(CurrentProject, plcProject);
            }
        }

        /// <summary>
        /// While connected, a forcing asked on an I/O bit of the project (from the ladder
        /// toolbar) is sent to the controller; a refusal is reported by the bit.
        /// </summary>
        private void FollowForcing(bool follow)
        {
            // With no PLC objects in the context nothing is hooked, and objects added later are
            // not hooked until the next call.
            if (Context.PlcObjects == null)
            {
                return;
            }

            foreach (BasePlcObject bit in Context.PlcObjects.Where(o => o is IForcableValue))
            {
                // Unsubscribing first keeps a bit from getting the handler twice when following is
                // asked repeatedly; with follow false this is the whole effect.
                bit.PropertyChanged -= OnForceChanged;
                if (follow)
                {
                    bit.PropertyChanged += OnForceChanged;
                }
            }
        }

        private void OnForceChanged(object sender, PropertyChangedEventArgs e)
        {
            var bit = (BasePlcObject)sender;
            // Only the Force property is forwarded; any other change on the bit is ignored.
            if (e.PropertyName != "Force")
            {
                return;
            }

            var force = ((IForcableValue)bit).Force;
            // An InvalidOperationException from the service is reported on the bit as a failed
            // status carrying the requested force, not shown to the user; other exceptions
            // propagate.
            try
            {
                Service.ForceBit(bit.Address, force);
            }
            catch (InvalidOperationException)
            {
                bit.ReportValueStatus(force.ToString(), false);
            }
        }

        /// <summary>
        /// Messages are dropped without notice when no view is attached.
        /// </summary>
        internal void Notify(string message, InformationLevel level)
        {
            if (AttachedView != null)
            {
                AttachedView.Display(message, MessageTitle, level);
            }
        }
    }
}
