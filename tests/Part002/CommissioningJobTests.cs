/*
 * Drives commissioning, properties, report, settings and backup jobs end to end against simulated
 * controllers registered on the shared connection polling service. Each test gets a fresh project,
 * a temporary folder and one fake view that the connection presenter singleton is attached to.
 * Tests pick a controller the way a user does, by refreshing the device list and selecting it by
 * name, then connect through the module's connection presenter. Where a presenter would open a
 * window, the fake view records what it was handed, and the test builds the next presenter from
 * that. Dispose disconnects, removes every simulated controller and resets the project, so no
 * connection or device carries into the next test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.FirmwareUpdate;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.RtcTime;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.Start;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection.DownloadSettings;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCompareProjects;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, commissioning, properties and settings: through the commissioning, properties and system settings presenters
    /// on the project and services of the start, the controller being the link's stand-in; the
    /// jobs whose presenters need WPF go through the controllers those presenters call.
    /// </summary>
    public class CommissioningJobTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for every test, so each test gets its own
        /// uniquely named folder, created in the constructor and deleted recursively in Dispose.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "cj" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A process-wide singleton, so controllers simulated by one test stay visible to the next
        /// unless Dispose clears them.
        /// </summary>
        private readonly ConnectionPollingService _link = ConnectionPollingService.Instance;
        /// <summary>
        /// One object serves as every view the presenters under test need, so values captured by
        /// one presenter can be read back to build another.
        /// </summary>
        private readonly View _view = new View();

        /// <summary>
        /// Order matters: the services, including the program workspace factory, are registered
        /// before the new project is created, and the view is attached last so the singleton
        /// connection presenter reports to this test's view.
        /// </summary>
        public CommissioningJobTests()
        {
            Directory.CreateDirectory(_dir);
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            ConnectionPresenter.Instance.OnViewLoaded(_view);
        }

        /// <summary>
        /// Disconnects before clearing the simulated controllers, then refreshes the device list so
        /// no stale selection survives, detaches the view and resets the project for the next test.
        /// </summary>
        public void Dispose()
        {
            ConnectionPresenter.Instance.DisconnectCommandExecute(false, null);
            _link.ClearSimulatedControllers();
            ConnectionPresenter.Instance.ConnectionDevicesController.RefreshDevices();
            ConnectionPresenter.Instance.OnViewLoaded(null);
            StartProject.CreateNew(StartProject.DefaultReference);
            Directory.Delete(_dir, true);
        }

        /// <summary>
        /// Read on every access rather than cached, so it always returns the project that the last
        /// CreateNew produced.
        /// </summary>
        private static ProjectDescriptor Project
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>Chooses the controller in the connection's device list, as the user does.</summary>
        private static void Choose(SimulatedController plc)
        {
            // The refresh is needed because the device list only shows controllers simulated since
            // the last refresh; Single throws if no device, or more than one, carries that name,
            // so simulated names must be unique.
            var devices = ConnectionPresenter.Instance.ConnectionDevicesController;
            devices.RefreshDevices();
            devices.SelectedDevice = devices.Devices.Single(d => d.Name == plc.Name);
        }

        /// <summary>
        /// Registers the controller only when a scan does not already find it, so reconnecting to
        /// the same controller adds no second device with its name; the connect must succeed and
        /// the module's own connection presenter is returned for further commands.
        /// </summary>
        private ConnectionPresenter Connect(ModuleCommissioningPresenter module, SimulatedController plc)
        {
            if (!_link.ScanDevices().Any(d => d.Name == plc.Name))
            {
                _link.SimulateController(plc);
            }

            Choose(plc);
            Assert.True(module.ConnectionPresenter.ConnectCommandExecute());
            return module.ConnectionPresenter;
        }

        /// <summary>
        /// The controller starts with one phone number; the edit command makes the view capture the
        /// modem view model, which the serial line presenter then wraps.
        /// </summary>
        [Fact]
        public void ModemSettingsAppliedReachTheControllerAndTheDownloadWritesTheChosenMetadata()
        {
            var module = new ModuleCommissioningPresenter();
            var plc = new SimulatedController("PLC2", "JM-C16R") { PhoneNumber = "0123" };
            _link.SimulateController(plc);
            Choose(plc);

            // The fake view's serial line display stores the device in _view.Modem, which the next
            // line reads.
            module.ConnectionPresenter.EditSerialLineCommandExecute();
            var modem = new SerialLineConfigurationPresenter(_view.Modem);
            Assert.Equal("0123", modem.PhoneNumber);
            modem.PhoneNumber = "0456";
            // Applying writes the edited number to the simulated controller itself, not only to
            // the view model.
            modem.ApplyAllCommand.Execute(null);
            Assert.Equal("0456", plc.PhoneNumber);
            // Choosing again rebuilds the device list from the controllers, so the selected device
            // shows the number now held by the controller.
            Choose(plc);
            Assert.Equal("0456", ((ModemCpuViewModel)ConnectionPresenter.Instance.ConnectionDevicesController.SelectedDevice).PhoneNumber);

            // The settings are applied before connecting, so the download that follows carries the
            // metadata choice; the project name, or an empty string when it is null, is what must
            // land on the controller.
            var settings = new DownloadSettingsPresenter(true, true, true) { DownloadMetadata = true };
            settings.ApplyCommandExcecute();
            Connect(module, plc).DownloadCommandExecute();
            Assert.Equal(Project.Name ?? string.Empty, plc.Metadata);
        }

        [Fact]
        public void ProtectionOfTheApplicationInTheControllerLocksItsDownload()
        {
            var module = new ModuleCommissioningPresenter();
            var plc = new SimulatedController("PLC1", "JM-C24TE");
            Project.GlobalProperties.ApplicationProtection.SetPassword(PasswordType.Download, "secret1");
            var connection = Connect(module, plc);
            Assert.True(connection.DownloadCommandExecute());
            connection.DisconnectCommandExecute(false, null);
            Project.GlobalProperties.ApplicationProtection.Clear(PasswordType.Download);

            // Connect returns the same module connection presenter, so the earlier variable still
            // drives this second session.
            Connect(module, plc);
            Assert.False(connection.DownloadCommandExecute());
            // A wrong password leaves the application locked; only the one used at download
            // unlocks it, after which the download goes through.
            Assert.False(connection.TryToUnlockProtectedApplication(PasswordType.Download, "wrong"));
            Assert.True(connection.TryToUnlockProtectedApplication(PasswordType.Download, "secret1"));
            Assert.True(connection.DownloadCommandExecute());
        }

        [Fact]
        public void AutomaticUpdateBringsOnlyOlderFirmwareToTheCatalogueVersion()
        {
            var module = new ModuleCommissioningPresenter();
            foreach (var plc in new[] { new SimulatedController("Old", "JM-C24TE"), new SimulatedController("New", "JM-C24TE") { FirmwareVersion = new Version(3, 2, 0, 0) } })
            {
                var connection = Connect(module, plc);
                // The update runs as the callback passed to the disconnect, and a fresh connect is
                // then needed to read the version the controller now reports.
                connection.DisconnectCommandExecute(false, () => connection.VersioningController.AutomaticallyUpdateFirmware());
                Connect(module, plc);
                // The older controller is raised to the asserted catalogue version while the newer
                // one keeps its own, so the update never downgrades.
                Assert.Equal(plc.Name == "Old" ? "1.2.0.0" : "3.2.0.0", connection.VersioningController.LevelMaxPlcString);
                // Disconnecting at the end of each pass lets the next controller's connect start
                // from a disconnected presenter.
                connection.DisconnectCommandExecute(false, null);
            }
        }

        [Fact]
        public void FirmwareFileGoesToTheChosenController()
        {
            var module = new ModuleCommissioningPresenter();
            var first = new SimulatedController("PLC1", "JM-C24TE");
            var chosen = new SimulatedController("PLC2", "JM-C24TE");
            _link.SimulateController(first);
            _link.SimulateController(chosen);
            string file = Path.Combine(_dir, "fw.mfw");
            // The firmware file's text is the version the simulated controller reports after the
            // update.
            File.WriteAllText(file, "2.1.0.0");
            // The firmware presenter targets the device selected in the connection list, so the
            // choice must precede the update command.
            Choose(chosen);

            module.FirmwareUpdatePresenter.OnViewLoaded(_view);
            module.FirmwareUpdatePresenter.FilePath = file;
            module.FirmwareUpdatePresenter.UpdateCommandExecute();

            Assert.Equal("2.1.0.0", Connect(module, chosen).VersioningController.LevelMaxPlcString);
            // The module must disconnect before connecting to the other controller, which still
            // reports the version it started with.
            module.ConnectionPresenter.DisconnectCommandExecute(false, null);
            Assert.Equal("1.0.0.0", Connect(module, first).VersioningController.LevelMaxPlcString);
        }

        [Fact]
        public void MemoryLimitsComeFromTheCatalogueABackupSavesTheWordsAndAnEraseEndsTheSync()
        {
            var module = new ModuleCommissioningPresenter();
            var memory = module.MemoryManagementPresenter;
            memory.OnViewLoaded(_view);
            memory.FolderPath = _dir;
            // With a folder set but no connection, the backup command is not allowed.
            Assert.False(memory.BackupCommandCanExecute());

            Connect(module, new SimulatedController("PLC1", "JM-C24TE")).DownloadCommandExecute();
            // The value is written through the polling service after the download, so the backup
            // must read it from the controller.
            _link.WriteValue("%MW3", "120");
            Assert.Equal(1999, memory.MemoryManagementVm.MemoryWordMax);
            memory.BackupCommandExecute();
            // Each backup line holds the address and the value separated by a semicolon, in a
            // fixed file named Memories.csv in the chosen folder.
            Assert.Contains("%MW3;120", File.ReadAllLines(Path.Combine(_dir, "Memories.csv")));

            // A download leaves the PC and controller applications in sync; erasing the controller
            // memory must end that state.
            Assert.True(module.ConnectionPresenter.ApplicationContext.IsSyncWithPlc);
            memory.EraseCommandExecute();
            Assert.False(module.ConnectionPresenter.ApplicationContext.IsSyncWithPlc);
        }

        [Fact]
        public void CheckPlcReadsTheDownloadedApplication()
        {
            var module = new ModuleCommissioningPresenter();
            // The name is set before the download so the check reads it back from the controller,
            // which stays stopped after a download.
            Project.Name = "Line4";
            Connect(module, new SimulatedController("PLC1", "JM-C24TE")).DownloadCommandExecute();

            module.CheckPlcPresenter.Refresh();
            Assert.Equal("Line4", module.CheckPlcPresenter.ApplicationName);
            Assert.Equal(PlcStates.Stopped, module.CheckPlcPresenter.PlcState);
        }

        [Fact]
        public void ClockPageShowsTheControllerTimeAndWritesTheTypedOne()
        {
            var module = new ModuleCommissioningPresenter { SelectedCommissioningTreeItemType = CommissioningTreeItemType.RtcTime };
            var rtc = module.RtcTimePresenter;
            // The controller's clock runs three days behind; the view is loaded after connecting
            // so the presenter reads that clock.
            Connect(module, new SimulatedController("PLC1", "JM-C24TE") { ClockOffset = TimeSpan.FromDays(-3) });
            rtc.OnViewLoaded(_view);
            // Comparing against two days ago leaves a day of margin instead of matching the exact
            // offset.
            Assert.True(rtc.PlcTime.Value < DateTime.Now.AddDays(-2));

            rtc.IsManual = true;
            rtc.ManualTime = new DateTime(2030, 5, 1, 12, 0, 0);
            rtc.ApplyCommand.Execute(null);
            // Only the date is compared, since the controller clock keeps running after the typed
            // time is written.
            Assert.Equal(new DateTime(2030, 5, 1), rtc.PlcTime.Value.Date);

            // Changing the project's controller returns the commissioning tree to the connection
            // page.
            new HardwareConfigurationController().SetController("JX-C10");
            Assert.Equal(CommissioningTreeItemType.Connection, module.SelectedCommissioningTreeItemType);
        }

        [Fact]
        public void PcAndPlcCompareAgainstTheDownloadedApplication()
        {
            // The workspace controller comes from the services registered in the constructor, so
            // the POUs it adds land in the current project.
            var workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            // The first POU is added with no input and ends up as the periodic one asserted in the
            // fast task lines; the second is triggered by an input and holds the event task line.
            foreach (var unit in new[] { workspace.AddNewPouToEventOrFast(null, true), workspace.AddNewPouToEventOrFast("%I0.2", false) })
            {
                workspace.GetPouController(unit).Rungs[0].InsertNewLine(null, 0).InstText = unit is PeriodicPou ? "LD %I0.0" : "LD %I0.1";
            }
            // The threshold goes on the first high-speed counter before the download, so the
            // controller receives it.
            var thresholds = Project.HardwareConfiguration.Plc.Cpu.HighSpeedCounters[0].Thresholds;
            thresholds.Add(new Threshold { Index = 0, ThresholdType = TriggerEventTypeEnum.RisingEdge });
            var module = new ModuleCommissioningPresenter();
            var plc = new SimulatedController("PLC1", "JM-C24TE");
            var connection = Connect(module, plc);
            connection.DownloadCommandExecute();
            // The compare command makes the fake view capture the PC and controller projects, from
            // which a compare presenter is built; Line2 and Value2 are the controller side.
            connection.ComparePcAnPlcProjectsCommandExecute();
            var downloaded = new CompareProjectsPresenter(_view.Compared[0], "Pc", _view.Compared[1], "Plc");
            Assert.True(downloaded.AreProjectsEqual);
            Assert.Equal("LD %I0.0", downloaded.FastIlLines.Single().Line2);
            Assert.Equal("LD %I0.1", downloaded.EventIlLines.Single().Line2);

            // A threshold left only on the controller is a difference, and the reconnect sees it.
            thresholds.Clear();
            connection.ComparePcAnPlcProjectsCommandExecute();
            var compare = new CompareProjectsPresenter(_view.Compared[0], "Pc", _view.Compared[1], "Plc");
            var threshold = compare.HardwareDifferences.Single(d => !d.AreEqual());
            // The PC side has no threshold, hence null, while the controller still holds the first
            // counter's rising-edge threshold in the asserted text form.
            Assert.Equal(new[] { null, "%HSC0 0 RisingEdge " }, new[] { threshold.Value1, threshold.Value2 });
            connection.DisconnectCommandExecute(false, null);
            Connect(module, plc);
            // After reconnecting, the difference found on the controller means the application is
            // no longer in sync.
            Assert.False(connection.ApplicationContext.IsSyncWithPlc);

            Project.SoftwareConfiguration.MastTask.Period = 20;
            connection.ComparePcAnPlcProjectsCommandExecute();
            compare = new CompareProjectsPresenter(_view.Compared[0], "Pc", _view.Compared[1], "Plc");
            // The PC period is changed to 20, so the only software difference keeps the value
            // downloaded earlier on the controller side.
            Assert.Equal("10", compare.SoftwareDifferences.Single(d => !d.AreEqual()).Value2);
        }

        [Fact]
        public void PropertiesPageChecksThePasswordAsTheLockerDoes()
        {
            // Activating with matching password and confirmation and applying turns protection on
            // in the project.
            var properties = new ModulePropertiesPresenter { AttachedView = _view };
            properties.ProjectProtectionViewModel.Active = true;
            properties.ProjectProtectionViewModel.Password = "Secret1";
            properties.ProjectProtectionViewModel.ConfirmPassword = "Secret1";
            properties.ApplyCommandExecute();
            ProjectProtection protection = Project.GlobalProperties.ProjectProtection;
            Assert.True(protection.Active);

            properties.ProjectProtectionViewModel.Active = false;
            // Turning protection off asks for the password; the fake view hands the typed text to
            // the presenter's verifier, and the differing case is rejected so protection stays on.
            _view.TypedPassword = "secret1";
            properties.ApplyCommandExecute();
            Assert.True(protection.Active);
            _view.TypedPassword = "Secret1";
            properties.ApplyCommandExecute();
            Assert.False(protection.Active);
        }

        [Fact]
        public void ReportShowsTheChosenSubReportsThePropertiesAndTheBillOfMaterials()
        {
            var properties = new ModulePropertiesPresenter { AttachedView = _view };
            // The author is applied to the project first so the generated report can show it.
            properties.UserInformationsViewModel.Author = "Ann";
            properties.ApplyCommandExecute();
            var tree = new ReportTreePresenter();
            var program = tree.Root.Children.Single(i => i.Name == "Program");
            // The deactivated sub-report is restored in finally so later reports in other tests
            // include the program again.
            try
            {
                program.IsActivated = false;
                // With the program sub-report off its section is missing, while the project
                // section carries the author and the bill of materials names the default
                // controller.
                var report = ReportManager.Instance.CreateReport(new ReportRepository(), false);

                Assert.DoesNotContain(report.Sections, s => s.Title == "Program");
                Assert.Contains("Author: Ann", report.Sections.Single(s => s.Title == "Project").Lines);
                Assert.Contains("Controller: " + StartProject.DefaultReference, report.Sections.Single(s => s.Title == "Bill of materials").Lines);
            }
            finally
            {
                program.IsActivated = true;
            }
        }

        [Fact]
        public void SettingsTreeShowsThePagesAndASmartCodingSettingIsSaved()
        {
            var settings = new SystemSettingsPresenter { AttachedView = _view };
            // The tree has one root holding five settings pages.
            Assert.Equal(5, settings.ItemsList.Single().Children.Count);

            settings.SelectedSystemSettingsTreeItemType = SystemSettingsTreeItemType.SmartCoding;
            // Selecting the page makes the presenter expose that page's view model, which the cast
            // relies on.
            var smartCoding = (SmartCodingSettingsViewModel)settings.CurrentSystemSettingsViewModel;
            bool saved = smartCoding.AutomaticSmartCodingAutoCompletion;
            try
            {
                smartCoding.AutomaticSmartCodingAutoCompletion = false;
                settings.ApplyCommandExecute();
                // Retrieve is given true as its default, so false can only come from the value the
                // apply saved.
                Assert.False(UserDataHelper.Retrieve(SmartCodingSettingsViewModel.AutomaticSmartCodingAutoCompletionKey, true));
            }
            finally
            {
                // The user's own settings file: the test leaves it as it found it.
                smartCoding.AutomaticSmartCodingAutoCompletion = saved;
                settings.ApplyCommandExecute();
            }
        }

        [Fact]
        public void BackupsNewestFirstAndTheSelectedOneDeleted()
        {
            // Two files with the same content size; only their write times order them.
            var older = new FileInfo(Path.Combine(_dir, "a.bak"));
            var newer = new FileInfo(Path.Combine(_dir, "b.bak"));
            File.WriteAllText(older.FullName, "a");
            File.WriteAllText(newer.FullName, "b");
            File.SetLastWriteTime(older.FullName, DateTime.Now.AddDays(-1));
            // FileInfo caches its timestamps, so without the refresh the older file would still
            // show its creation time.
            older.Refresh();
            var backups = new BackupFoundPresenter(new Dictionary<FileInfo, ProjectInformations> { { older, new ProjectInformations() }, { newer, new ProjectInformations() } });

            // The presenter lists backups newest first, so First is the newer file; deleting it
            // removes the file on disk and its entry, leaving only the older one.
            backups.Selection = backups.Backups.First();
            backups.DeleteCommandExecute(null);
            Assert.False(File.Exists(newer.FullName));
            Assert.Equal("a.bak", backups.Backups.Single().Key.Name);
        }

        /// <summary>
        /// Every window or dialog call does nothing; pickers return null, so tests set paths on the
        /// presenters directly, and confirmation questions always answer Yes.
        /// </summary>
        private sealed class View : IModuleCommissioningView, IRtcTimeView, IMemoryManagementView, IFirmwareUpdateView, IModulePropertiesView, ISystemSettingsView
        {
            /// <summary>
            /// Filled when the serial line configuration is displayed, for the test to build its
            /// own modem presenter.
            /// </summary>
            public ModemCpuViewModel Modem;
            /// <summary>
            /// Filled with the PC and controller projects when their differences are displayed.
            /// </summary>
            public ProjectDescriptor[] Compared;
            /// <summary>
            /// The text the password prompt answers with.
            /// </summary>
            public string TypedPassword;

            public void Display(string message, string title, InformationLevel level) { }
            public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses) { return QuestionResponses.Yes; }
            public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false) { }
            public void SetFocus() { }
            public void DisplayIpAddressConfiguration(NetManageController netManageController, NetworkCpuViewModel device) { }
            public void DisplaySerialLineConfiguration(ModemCpuViewModel modemCpuViewModel) { Modem = modemCpuViewModel; }
            public void CloseSerialLineConfigurationWindow() { }
            public void ShowDownloadSettingsWindow(bool isConnected, bool canResetMemories, bool canSelectMetadata) { }
            public void CloseDownloadSettingsWindow() { }
            public void DisplayPcAndPlcDifferences(ProjectDescriptor project1, ProjectDescriptor project2) { Compared = new[] { project1, project2 }; }
            public string GetFolder() { return null; }
            public string GetSourceFile(string filter) { return null; }
            public string GetFirmwareFile() { return null; }
            public void ShowReport(string file = "") { }
            public void CloseView() { }
            public string GetPathFileToOpen() { return null; }
            public void AskApplyChanges() { }
            public void AlertBadPasswordConfirmation() { }
            public void AlertBadPasswordExpression(int minLenght, int maxLenght) { }
            /// <summary>
            /// Runs the presenter's own verifier on the typed text, so the outcome is decided by
            /// the presenter's password check.
            /// </summary>
            public bool AskPassword(PasswordType type, Func<string, bool> passwordVerifier) { return passwordVerifier(TypedPassword); }
            public void AlertApplicationNotProtected() { }
            public void AskApplySettingsChanges() { }
        }
    }
}
