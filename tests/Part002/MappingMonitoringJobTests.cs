/*
 * Drives the program workspace controller through the same calls its presenters make, with no
 * views loaded. Selecting a tree node fills the mapping grid, grid edits are applied to the
 * project's hardware and software configuration, and watch lists, ladder monitoring and program
 * checks run against simulated controllers. The constructor registers the start services and
 * creates a fresh project named Pumps, the same application name the simulated controllers report.
 * It then attaches a recording fake view and saves the export directory. Dispose reverses each of
 * these steps, closes every displayed view, rebuilds the project and deletes the temporary folder.
 * Use reserves objects through real ladder edits before a node is expected to list them.
 */
using System;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, mapping to program messages: each job from the tree item (or command) that the first commit's
    /// presenters hand on, through ProgramWorkspaceController (the base of
    /// ProgramWorkspacePresenter, whose views do not load here) to the project's objects, on the
    /// services and the new project of the start.
    /// </summary>
    public class MappingMonitoringJobTests : IDisposable
    {
        private readonly ISoMachineBasicContext _context;
        private readonly View _view = new View();
        private readonly ProgramWorkspaceController _workspace;
        /// <summary>
        /// Gets a unique name for each test instance. The folder is created in the constructor,
        /// receives the watch-list CSV, and is deleted recursively in Dispose.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string _watchlistExportDirectory;

        public MappingMonitoringJobTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            _context.CurrentProject.Name = "Pumps";
            _workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            _workspace.AttachedView = _view;
            // Saved so that Dispose can restore the directory the export test replaces.
            _watchlistExportDirectory = _workspace.WatchlistExportDirectory;
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // Clears the singleton's simulated controllers so none is left connected for a later
            // test.
            ConnectionPollingService.Instance.ClearSimulatedControllers();
            _workspace.Connection = null;
            _workspace.AttachedView = null;
            _workspace.WatchlistExportDirectory = _watchlistExportDirectory;
            // Always closes index "0", so the loop ends only if each close lowers
            // DisplayedViewCount.
            while (_workspace.DisplayedViewCount > 0)
            {
                _workspace.CloseViewCommandExecute("0");
            }
            StartProject.CreateNew(StartProject.DefaultReference);
            Directory.Delete(_folder, true);
        }

        /// <summary>What ProgramWorkspacePresenter.UpdateViewModelAccordingToSelectedType does for a tree item.</summary>
        private void SelectInTree(ProgramTreeItemType type)
        {
            // First the item type is set and the mapping type is derived from it, then the grid
            // rows are rebuilt, and the displayed view is updated last from that state.
            _workspace.SelectedProgramTreeItemType = type;
            _workspace.UpdateSelectedMappingType();
            _workspace.UpdateDataObjectsViewModel();
            _workspace.UpdateDisplayedView(null);
        }

        /// <summary>
        /// Places the operands as contacts of a new MAST unit, as the editor does; the program
        /// check that change runs reserves their objects.
        /// </summary>
        private void Use(params string[] operands)
        {
            // Each call adds its own ladder MAST unit and a new rung, so SelectedRung is empty and
            // ready for the operands.
            var ladder = (IlLadderController)_workspace.GetPouController(_workspace.AddNewMastPou(LanguageType.IlLadder, -1));
            ladder.AddNewRungCommandExecute();
            for (int i = 0; i < operands.Length; i++)
            {
                // Operand i becomes an input element in row 0, column i, and its descriptor is set
                // after placement. For example, three operands fill columns 0, 1 and 2.
                ladder.SelectedRung.AddNewElement(new LadderCell { Row = 0, Column = i, LadderProgramElement = new LadderProgramElement(ProgramElementTypes.LadderProgramInput), Connection = Connections.LeftConnected }, false).Descriptor = operands[i];
            }
        }

        [Fact]
        public void SystemBitsNodeShowsItsRowsInTheMappingGridAndARefusedApplyShowsWhy()
        {
            SelectInTree(ProgramTreeItemType.SystemBit);
            Assert.Equal(WorkspaceViewType.DataEditor, _workspace.CurrentView);
            // The first row of the grid is selected by default.
            Assert.Equal("%S0", _workspace.SelectedDataObjectVm.BaseObject.Address);

            var row = (PlcObjectViewModel)_workspace.SelectedDataObjectVm;
            row.Symbol = "1st";
            // The symbol "1st" is expected to be refused, with the reason stored in MappingError.
            _workspace.ApplyAllCommandExecute(ProgramTreeItemType.SystemBit);
            Assert.NotNull(_workspace.MappingError);
            row.Symbol = "COLD_START";
            // A valid symbol clears the error and is written to the first system bit of the
            // project.
            _workspace.ApplyAllCommandExecute(ProgramTreeItemType.SystemBit);
            Assert.Null(_workspace.MappingError);
            Assert.Equal("COLD_START", _context.CurrentProject.SoftwareConfiguration.SystemBits[0].Symbol);
        }

        [Fact]
        public void FastCountersNodeShowsTheControllersCountersAndAppliesTheirSettings()
        {
            SelectInTree(ProgramTreeItemType.FastCounter);
            // The start project's controller exposes exactly these four counters, in address
            // order.
            Assert.Equal(new[] { "%FC0", "%FC1", "%FC2", "%FC3" }, _workspace.AllDataObjectsVm.Select(r => r.BaseObject.Address));

            var counter = (FastCounterViewModel)_workspace.SelectedDataObjectVm;
            counter.Configured = FastCounterConfigured.UpCounter;
            counter.Preset = 500;
            _workspace.ApplyAllCommandExecute(ProgramTreeItemType.FastCounter);
            // The preset reaches counter 0 of the CPU in the hardware configuration, not only the
            // view model.
            Assert.Equal(500, _context.CurrentProject.HardwareConfiguration.Plc.Cpu.FastCounters[0].Preset);
        }

        [Fact]
        public void StatusAndIoScannerNodesShowTheWordsOfTheAnalogInputsAndOfTheScannedDevices()
        {
            SelectInTree(ProgramTreeItemType.InputStatus);
            // The default controller lists two input status words.
            Assert.Equal(new[] { "%IWS0.0", "%IWS0.1" }, _workspace.AllDataObjectsVm.Select(r => r.BaseObject.Address));

            var serialLine = _context.CurrentProject.HardwareConfiguration.Plc.SerialLineConfiguration;
            // The serial line must use the IO scanner protocol before the device added below is
            // expected to produce rows.
            serialLine.Protocol = Protocol.ModbusSerialLineIO;
            var device = new SerialLineIoScannerDeviceEntity { Name = "Drive" };
            device.Channels.Add(new IoScannerChannelEntity { ReadLength = 2, WriteLength = 1 });
            serialLine.Devices.Add(device);
            SelectInTree(ProgramTreeItemType.RegisterInputIoScannerSection);
            // A ReadLength of 2 gives the two input words asserted here, one per register read.
            Assert.Equal(new[] { "%IWN0.0.0", "%IWN0.0.1" }, _workspace.AllDataObjectsVm.Select(r => r.BaseObject.Address));
            SelectInTree(ProgramTreeItemType.IoScannerStatus);
            // The single row wraps the very object the context returns for %IWNS0, not a copy of
            // it.
            Assert.Same(_context.PlcObjects.GetPlcObject("%IWNS0", false, false), Assert.Single(_workspace.AllDataObjectsVm).BaseObject);
        }

        [Fact]
        public void DrumAssistantSetsAStepOutput()
        {
            Use("%DR0");
            SelectInTree(ProgramTreeItemType.Drum);
            var drum = (DrumViewModel)_workspace.SelectedDataObjectVm;
            // Sets output 3 of step 0. The mask is a bit field, so bit 3 alone gives 1 << 3 = 8.
            drum.DrumAdvancedViewModel.Steps[0][3].IsSet = true;
            // Checked before executing, as the command binding would check it.
            Assert.True(_workspace.ApplySelectedDrumCommandCanExecute());
            _workspace.ApplySelectedDrumCommandExecute();
            Assert.Equal(8, _context.CurrentProject.SoftwareConfiguration.Drums[0].StepMasks[0]);
        }

        [Fact]
        public void MotionDriveAndMessageBlocksTheProgramUsesGetTheirInstanceAndFormRow()
        {
            // All three blocks sit in one rung, in columns 0, 1 and 2. Each is then expected under
            // its own node.
            Use("%MC_MOVE_VELOCITY_PTO0", "%MC_JOG_ATV1", "%SEND_RECV_MSG2");

            SelectInTree(ProgramTreeItemType.MC_MoveVelocity_Pto);
            // The node lists exactly one row, and it is the PTO function block view model.
            var motion = Assert.IsType<JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto.FbPtoViewModel>(Assert.Single(_workspace.AllDataObjectsVm));
            motion.Velocity = 2000;
            _workspace.ApplyAllCommandExecute(ProgramTreeItemType.MC_MoveVelocity_Pto);
            // The applied velocity is read back from the block's Velocity parameter.
            Assert.Equal(2000, ((JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.FunctionBlockBase)motion.BaseObject).GetParameter("Velocity").Value);

            SelectInTree(ProgramTreeItemType.MC_Jog_Atv);
            Assert.Equal("%MC_JOG_ATV1", Assert.IsType<DriveViewModel>(Assert.Single(_workspace.AllDataObjectsVm)).BaseObject.Address);
            SelectInTree(ProgramTreeItemType.SendRecvMsgBasic);
            Assert.IsType<SendRecvMsgViewModel>(Assert.Single(_workspace.AllDataObjectsVm));
        }

        [Fact]
        public void CrossReferencesAndElementPropertiesNodesOpenTheirPanesOnce()
        {
            // Selecting CrossReferences a second time does not open a second pane.
            SelectInTree(ProgramTreeItemType.CrossReferences);
            SelectInTree(ProgramTreeItemType.ElementProperties);
            SelectInTree(ProgramTreeItemType.CrossReferences);

            // Panes appear in order of first opening. The element-properties node shows as
            // AddDdtEntityView.
            Assert.Equal<WorkspaceViewType>(new[] { WorkspaceViewType.CrossReferenceView, WorkspaceViewType.AddDdtEntityView }, _workspace.DisplayedViews.Select(v => v.Item1).ToArray());
        }

        [Fact]
        public void SymbolListPaneShowsTheSymbolGivenInAMappingGrid()
        {
            SelectInTree(ProgramTreeItemType.SystemBit);
            ((PlcObjectViewModel)_workspace.SelectedDataObjectVm).Symbol = "COLD_START";
            // The symbol is applied before the symbol list is read, so it must already be in the
            // project.
            _workspace.ApplyAllCommandExecute(ProgramTreeItemType.SystemBit);

            SelectInTree(ProgramTreeItemType.SymbolEntities);
            Assert.Equal(WorkspaceViewType.SymbolList, _workspace.DisplayedViews.Single().Item1);
            // A separate SymbolListController reads the project itself, so the symbol it lists
            // came through the mapping grid.
            var symbols = new SymbolListController(new ConnectionController());
            symbols.UpdateSymbolsList();
            Assert.Contains(symbols.SymbolListItemViewModels, s => s.BaseObject.Address == "%S0");
        }

        [Fact]
        public void ExportAllWatchListsOpensThePopupWhoseCommandWritesTheLists()
        {
            var tree = new Tree();
            tree.AddNewWatchListCommandExecute();
            // Adds %M1 to the watch list just created by the tree command.
            _workspace.WatchListController.AddNewObjectToWatchListCommandExecute("%M1", null);

            // This only asks the view to show the popup. The file is written by the workspace
            // command once the directory is set.
            tree.ExportAll();
            Assert.Equal("ShowExportWatchlistsPopup", _view.LastCall);
            _workspace.WatchlistExportDirectory = _folder;
            _workspace.ExportWatchlistCommandExecute();

            // The first list becomes WatchList0.csv, and the address is followed by a semicolon in
            // its line.
            Assert.Contains("%M1;", File.ReadAllLines(Path.Combine(_folder, "WatchList0.csv")));
        }

        [Fact]
        public void ATracedBlockMemberSamplesTheValueReadFromTheControllerAndTheConfiguredPresetStays()
        {
            // Using %TM1 reserves the timer, so Timers[1] is the object both watch lines refer to.
            Use("%TM1");
            var timer = _context.CurrentProject.SoftwareConfiguration.Timers[1];
            // The configured preset of 100 differs from the 55 the controller sends, so the
            // assertions can tell the configured value from the online one.
            timer.Preset = 100;
            new Tree().AddNewWatchListCommandExecute();
            var watchLists = _workspace.WatchListController;
            watchLists.AddNewObjectToWatchListCommandExecute("%TM1.Preset", null);
            watchLists.AddNewObjectToWatchListCommandExecute("%TM1.V", null);
            var lines = watchLists.SelectedWatchList.WatchListItemsViewModel;
            // Read straight back, so a refusal to trace this line fails here and not in the later
            // checks.
            lines[0].IsTraced = true;
            Assert.True(lines[0].IsTraced);

            // Out of step, the grid stores the expressions of its lines; the download brings them into the read table.
            var animationTable = JaldeMex.Automation.SoMachineBasic.Business.Helpers.WatchListHelper.Instance;
            // The expressions are stored before the download, because the download is what brings
            // them into the read table.
            animationTable.StoreWatchlistExpressions(watchLists, lines.Select(l => l.Expression));
            var plc = new SimulatedController("PLC1", "CPU24") { ApplicationName = "Pumps", State = PlcStates.Stopped };
            // The simulated controller answers 55 for the preset member and 12 for the other line.
            plc.Values["%TM1.PRESET"] = "55";
            plc.Values["%TM1.V"] = "12";
            ConnectionPollingService.Instance.SimulateController(plc);
            var connection = new ConnectionController();
            try
            {
                connection.ConnectionDevicesController.SetDefaultSelectedDevice();
                // Connect and download each report success, and the read below relies on both.
                Assert.True(connection.ConnectCommandExecute());
                Assert.True(connection.DownloadCommandExecute());
                animationTable.ReadAnimationTableObjects(_workspace);
            }
            finally
            {
                // Disconnects and clears the stored expressions even if an assertion fails, so the
                // singleton helper holds none for the next test.
                connection.DisconnectCommandExecute(false, null);
                animationTable.CleanWatchlistExpressions(watchLists);
            }

            // The trace line samples the member its binding names on the line's object: the online one.
            Assert.Equal("BaseObject.RuntimePreset", lines[0].ValueBindingName);
            // The read fills only the runtime member, and the trace line samples that member
            // through its binding.
            Assert.Equal("55", timer.RuntimePreset);
            Assert.Equal(new[] { "55", "12" }, lines.Select(l => l.Value));
            // The configured preset is not overwritten by the online read.
            Assert.Equal(100, timer.Preset);
        }

        [Fact]
        public void TheShownRungIsMonitoredAndAContactTurnedIntoAnotherKindIsSentWhileTheControllerRuns()
        {
            var link = ConnectionPollingService.Instance;
            // Sets the polling singleton as the workspace connection, and Dispose sets it back to
            // null.
            _workspace.Connection = link;
            var pou = _workspace.AddNewMastPou(LanguageType.IlLadder, -1);
            var ladder = (IlLadderController)_workspace.GetPouController(pou);
            ladder.AddNewRungCommandExecute();
            var rung = ladder.SelectedRung;
            var contact = rung.AddNewElement(new LadderCell { Row = 0, Column = 0, LadderProgramElement = new LadderProgramElement(ProgramElementTypes.LadderProgramInput), Connection = Connections.LeftConnected }, false);
            contact.Descriptor = "%I0.0";
            // Running state: the change below is expected to be sent without stopping the
            // controller.
            var plc = new SimulatedController("PLC1", "CPU24") { ApplicationName = "Pumps", State = PlcStates.Running };
            plc.Values["%I0.0"] = "1";
            link.SimulateController(plc);
            try
            {
                Assert.True(link.Connect(link.ScanDevices()[0]));
                // Connecting leaves no pending ladder changes, so the later send covers only the
                // contact swap.
                Assert.False(_workspace.HasLadderChanges);
                rung.UpdateMonitoredDescriptors(0, 1);
                JaldeMex.Automation.SoMachineBasic.Business.Helpers.WatchListHelper.Instance.ReadAnimationTableObjects(_workspace);
                // The monitored value of %I0.0 lands in the first digital input of the
                // configuration.
                Assert.Equal("1", _context.CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs[0].Value);

                // The contact is swapped for the closed kind on the same cell and descriptor,
                // which is the edit the send must carry.
                rung.RemoveElement(contact);
                rung.AddNewElement(new LadderCell { Row = 0, Column = 0, LadderProgramElement = new LadderProgramElement(ProgramElementTypes.LadderProgramInputClosed), Connection = Connections.LeftConnected }, false).Descriptor = "%I0.0";
                Assert.True(_workspace.SendLadderChangesCanExecute());
                _workspace.SendLadderChangesExecute();

                // Sending clears the pending changes, and the controller stays Running.
                Assert.False(_workspace.HasLadderChanges);
                Assert.Equal(PlcStates.Running, plc.State);
            }
            finally
            {
                // Cleared here as well as in Dispose, since this test connects through the
                // singleton directly.
                link.ClearSimulatedControllers();
            }
        }

        [Fact]
        public void GrafcetCheckMessagesReachTheProgramMessages()
        {
            var messages = (DebugMessageService)ServiceLocator.Current.GetInstance<IDebugMessageService>();
            var pou = _workspace.AddNewMastPou(LanguageType.Grafcet, -1);
            var grafcet = (GrafcetController)_workspace.GetPouController(pou);

            var step = grafcet.AddStep(0, 0);
            grafcet.ValidateGrafcetController();
            // A single step in a new chart gives exactly one warning for this unit.
            var message = Assert.Single(messages.Messages, m => m.Pou == pou);
            Assert.Equal(MessageLevel.Warning, message.Level);

            // Validating again replaces the message for this unit instead of adding a second one.
            grafcet.ValidateGrafcetController();
            Assert.Single(messages.Messages, m => m.Pou == pou);

            // A chart's error is listed under the errors the program messages filter keeps, and it stops the compile.
            grafcet.SetOrUnsetInitSteps(new[] { step });
            // Once the step is made initial, the check reports a source code error, and that alone
            // makes the program invalid for compilation.
            grafcet.ValidateGrafcetController();
            Assert.Contains(messages.Messages, m => m.Level == MessageLevel.SourceCodeError);
            Assert.False(messages.IsValidForCompilation);
        }

        /// <summary>The tree's commands, as ProgramTreePresenter runs them.</summary>
        private sealed class Tree : ProgramTreeController
        {
            public void ExportAll()
            {
                // Asserts that the command can run, so a disabled command fails the test instead
                // of being skipped silently.
                Assert.True(ExportAllWatchListsCommandCanExecute());
                ExportAllWatchListsCommandExecute();
            }
        }

        /// <summary>
        /// Records only the export and import popup calls in LastCall. Both path prompts return
        /// null.
        /// </summary>
        private sealed class View : IProgramWorkspaceView
        {
            public string LastCall;

            public void ExpandConfiguration() { }
            public void AskApplyMappingChanges() { }
            public void ShowExportConstantsPopup() { }
            public void ShowImportConstantsPopup() { }
            public void ShowExportWatchlistsPopup() { LastCall = "ShowExportWatchlistsPopup"; }
            public void ShowImportWatchlistsPopup() { LastCall = "ShowImportWatchlistsPopup"; }
            public string GetDirectoryPath() { return null; }
            public string GetFilePath(bool multiple = false) { return null; }
            public void CloseCsvView() { }
            public void SetFocusToPouView() { }
            /// <summary>
            /// Always answers No, so every question the workspace asks is declined.
            /// </summary>
            public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses) { return QuestionResponses.No; }
        }
    }
}
