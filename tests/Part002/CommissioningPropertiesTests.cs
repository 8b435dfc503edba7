using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.CheckPlc;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.FirmwareUpdate;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.RtcTime;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, jobs 25-29, 32, 34, 35: through the controllers under the commissioning,
    /// properties, system settings and backup presenters, on the controller-link stand-in.
    /// </summary>
    public class CommissioningPropertiesTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "cp" + Guid.NewGuid().ToString("N"));
        private readonly Context _context = new Context();
        private readonly ConnectionPollingService _link = new ConnectionPollingService();
        private readonly View _view = new View();
        private readonly ConnectionController _connection;

        public CommissioningPropertiesTests()
        {
            Directory.CreateDirectory(_dir);
            _connection = new ConnectionController(_link, _context) { AttachedView = _view };
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private SimulatedController SimulateAndConnect()
        {
            var plc = new SimulatedController("PLC1", "CPU24") { ApplicationName = "App", State = PlcStates.Stopped };
            _link.SimulateController(plc);
            _connection.ConnectionDevicesController.SetDefaultSelectedDevice();
            Assert.True(_connection.ConnectCommandExecute());
            return plc;
        }

        [Fact]
        public void Job25_NoControllerFound_ConnectionIsRefused()
        {
            _connection.ConnectionDevicesController.SetDefaultSelectedDevice();

            Assert.Empty(_connection.ConnectionDevicesController.Devices);
            Assert.False(_connection.ConnectCommandCanExecute());
            Assert.False(_connection.ConnectCommandExecute());
            Assert.False(_context.ApplicationContext.IsConnected);
        }

        [Fact]
        public void OnlineChangesBackupIsRefusedUntilConnected()
        {
            Assert.False(_connection.BackupOnlineChangesCommandExecute());
            Assert.False(_connection.DownloadMetadataCommandExecute());
            var plc = SimulateAndConnect();

            Assert.True(_connection.BackupOnlineChangesCommandExecute());
            Assert.Equal("App", plc.BackupApplicationName);
        }

        [Fact]
        public void Job25_SimulatedController_ConnectsAndDisconnects()
        {
            SimulateAndConnect();

            Assert.True(_context.ApplicationContext.IsConnected);
            Assert.Equal("1.0.0.0", _connection.VersioningController.LevelMaxPlcString);
            _connection.DisconnectCommandExecute(false, null);
            Assert.False(_context.ApplicationContext.IsConnected);
            Assert.False(_link.IsConnected);
        }

        [Fact]
        public void Job25_ProtectedApplication_DownloadNeedsItsPassword()
        {
            _context.CurrentProject.GlobalProperties.ApplicationProtection.SetPassword(PasswordType.Download, "secret1");
            SimulateAndConnect();

            Assert.False(_connection.DownloadCommandExecute());
            Assert.False(_connection.TryToUnlockProtectedApplication(PasswordType.Download, "wrong"));
            Assert.Equal(InformationLevel.Warning, _view.LastLevel);
            Assert.True(_connection.TryToUnlockProtectedApplication(PasswordType.Download, "secret1"));
            Assert.True(_connection.DownloadCommandExecute());
        }

        [Fact]
        public void Job26_FirmwareUpdate_NoControllerFoundThenSimulated()
        {
            string file = Path.Combine(_dir, "fw.mfw");
            File.WriteAllText(file, "2.1.0.0");
            var firmware = new FirmwareUpdateController(_link, _context) { AttachedView = new View(), FilePath = file };

            firmware.UpdateCommandExecute();
            Assert.Null(firmware.UpdatedVersion);

            var plc = new SimulatedController("PLC1", "CPU24");
            _link.SimulateController(plc);
            firmware.UpdateCommandExecute();
            Assert.Equal(new Version(2, 1, 0, 0), plc.FirmwareVersion);
            Assert.False(_link.IsConnected);
        }

        [Fact]
        public void Job27_MemoryManagement_ActionsFollowTheController()
        {
            var memory = new MemoryManagementController(_connection) { AttachedView = _view, FolderPath = _dir };
            Assert.False(memory.BackupCommandCanExecute());
            Assert.False(memory.ResetCommandCanExecute());

            SimulatedController plc = SimulateAndConnect();
            plc.MemoryWords[3] = 120;
            Assert.True(memory.BackupCommandCanExecute());
            memory.BackupCommandExecute();
            Assert.Contains("%MW3;120", File.ReadAllLines(Path.Combine(_dir, "Memories.csv")));

            plc.State = PlcStates.Running;
            Assert.False(memory.ResetCommandCanExecute());
            plc.State = PlcStates.Stopped;
            memory.ResetCommandExecute();
            Assert.Equal(0, plc.MemoryWords[3]);

            memory.FilePath = Path.Combine(_dir, "Memories.csv");
            memory.RestoreCommandExecute();
            Assert.Equal(120, plc.MemoryWords[3]);
            Assert.Equal("file", _view.LastCall);
        }

        [Fact]
        public void Job28_CheckPlc_ReadsTheControllerOrSaysNoneIsConnected()
        {
            var check = new CheckPlcController(_connection);
            Assert.Equal(PlcStates.Unknown, check.PlcState);
            Assert.False(check.RefreshCommandCanExecute());

            SimulatedController plc = SimulateAndConnect();
            plc.Diagnostics.Add("I/O error on module 1");
            check.Refresh();
            Assert.Equal("App", check.ApplicationName);
            Assert.Equal(DeviceMessageLevel.Error, check.Messages.Single().Level);
        }

        [Fact]
        public void Job29_Rtc_SetAndReadOnTheStandIn()
        {
            var rtc = new RtcTimeController(_link, _context) { IsManual = true, ManualTime = new DateTime(2030, 1, 2, 3, 4, 5) };
            Assert.False(rtc.ApplyCommandCanExecute());
            Assert.Null(rtc.ReadPlcTime());

            SimulatedController plc = SimulateAndConnect();
            rtc.ApplyCommandExecute();
            Assert.InRange(rtc.ReadPlcTime().Value, new DateTime(2030, 1, 2, 3, 4, 4), new DateTime(2030, 1, 2, 3, 4, 10));

            plc.HasRtc = false;
            Assert.Null(rtc.ReadPlcTime());
        }

        [Fact]
        public void Job32_ProjectProperties_SavedToTheProject()
        {
            var properties = new ModulePropertiesController(_context) { AttachedView = _view };
            properties.ProjectInformationsViewModel.ProjectName = "Line 4";
            properties.UserInformationsViewModel.Author = "Ann";
            Assert.True(properties.ApplyCommandCanExecute());

            properties.ApplyCommandExecute();

            Assert.Equal("Line 4", _context.CurrentProject.Name);
            Assert.Equal("Ann", _context.CurrentProject.GlobalProperties.ProjectInformations.Author);
            Assert.False(properties.ApplyCommandCanExecute());
        }

        [Fact]
        public void Job32_Protection_WrongPasswordRefused()
        {
            var properties = new ModulePropertiesController(_context) { AttachedView = _view };
            properties.ProjectProtectionViewModel.Active = true;
            properties.ProjectProtectionViewModel.Password = "abcd1";
            properties.ProjectProtectionViewModel.ConfirmPassword = "abcd2";
            properties.ApplyCommandExecute();
            Assert.False(_context.CurrentProject.GlobalProperties.ProjectProtection.Active);
            Assert.Equal("confirmation", _view.LastCall);

            properties.ProjectProtectionViewModel.ConfirmPassword = "abcd1";
            properties.ApplyCommandExecute();
            ProjectProtection protection = _context.CurrentProject.GlobalProperties.ProjectProtection;
            Assert.True(protection.Active);
            Assert.False(protection.CheckPassword("abcd2"));

            _view.TypedPassword = "wrong";
            properties.ProjectProtectionViewModel.Active = false;
            properties.ApplyCommandExecute();
            Assert.True(protection.Active);

            _view.TypedPassword = "abcd1";
            properties.ApplyCommandExecute();
            Assert.False(protection.Active);
        }

        [Fact]
        public void Job34_SystemSettings_SavedAndReloaded()
        {
            UserDataHelper.FilePath = Path.Combine(_dir, "UserData.xml");
            var settings = new SystemSettingsController();
            settings.GeneralSettingsViewModel.InvertHelpShortcut = true;
            settings.SmartCodingSettingsViewModel.SmartCodingEnabled = false;
            Assert.True(settings.ApplyCommandCanExecute());
            settings.ApplyCommandExecute();

            UserDataHelper.FilePath = Path.Combine(_dir, "UserData.xml");
            var reloaded = new SystemSettingsController();
            Assert.True(UserDataHelper.RetrieveInvertHelpShortcut());
            Assert.False(reloaded.SmartCodingSettingsViewModel.SmartCodingEnabled);

            reloaded.LadderEditorSettingsViewModel.GridVisible = false;
            reloaded.CancelCommandExecute();
            Assert.True(reloaded.LadderEditorSettingsViewModel.GridVisible);
        }

        [Fact]
        public void Job35_BackupFound_NewestFirst_OpenAndDelete()
        {
            var older = new FileInfo(Path.Combine(_dir, "a.bak"));
            var newer = new FileInfo(Path.Combine(_dir, "b.bak"));
            File.WriteAllText(older.FullName, "a");
            File.WriteAllText(newer.FullName, "b");
            File.SetLastWriteTime(older.FullName, DateTime.Now.AddDays(-1));
            older.Refresh();
            var backups = new BackupFoundController(new Dictionary<FileInfo, ProjectInformations> { { older, new ProjectInformations() }, { newer, new ProjectInformations() } });

            Assert.Equal("b.bak", backups.Backups.First().Key.Name);
            Assert.False(backups.OpenCommandCanExecute(null));
            backups.Selection = backups.Backups.First();
            backups.OpenCommandExecute(null);
            Assert.Equal(newer.FullName, backups.FileToOpen.FullName);

            backups.DeleteCommandExecute(null);
            Assert.False(File.Exists(newer.FullName));
            Assert.Single(backups.Backups);
        }

        private sealed class Context : ISoMachineBasicContext
        {
            public IApplicationContext ApplicationContext { get; } = new ApplicationContext();

            public ProjectDescriptor CurrentProject { get; } = new ProjectDescriptor();

            public PlcObjects PlcObjects { get { return new PlcObjects(this); } }
        }

        private sealed class View : IModuleCommissioningView, IMemoryManagementView, IFirmwareUpdateView, IModulePropertiesView
        {
            public string LastCall;
            public InformationLevel LastLevel;
            public string TypedPassword;

            public void Display(string message, string title, InformationLevel level) { LastLevel = level; }
            public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses) { return QuestionResponses.Yes; }
            public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false) { }
            public void SetFocus() { }
            public void DisplayIpAddressConfiguration(NetManageController netManageController, NetworkCpuViewModel device) { }
            public void DisplaySerialLineConfiguration(ModemCpuViewModel modemCpuViewModel) { }
            public void CloseSerialLineConfigurationWindow() { }
            public void ShowDownloadSettingsWindow(bool isConnected, bool canResetMemories, bool canSelectMetadata) { }
            public void CloseDownloadSettingsWindow() { }
            public void DisplayPcAndPlcDifferences(ProjectDescriptor project1, ProjectDescriptor project2) { }
            public string GetFolder() { return null; }
            public string GetSourceFile(string filter) { return null; }
            public string GetFirmwareFile() { return null; }
            public void ShowReport(string file = "") { LastCall = "file"; }
            public void CloseView() { }
            public string GetPathFileToOpen() { return null; }
            public void AskApplyChanges() { }
            public void AlertBadPasswordConfirmation() { LastCall = "confirmation"; }
            public void AlertBadPasswordExpression(int minLenght, int maxLenght) { LastCall = "expression"; }
            public bool AskPassword(PasswordType type, Func<string, bool> passwordVerifier) { return passwordVerifier(TypedPassword); }
            public void AlertApplicationNotProtected() { }
        }
    }
}
