/*
 * Exercises online monitoring from start to end with no UI. Each test starts from a fresh project
 * that has %M0 and %TM1 placed in a MAST ladder unit. It registers a SimulatedController with
 * ConnectionPollingService, connects through ConnectionController and usually downloads, so the
 * project and the controller are in step. Then it stores expressions in WatchListHelper, reads
 * them and checks both the watch-list lines and the project objects. The polling service and the
 * helper are process-wide singletons. For that reason, Dispose disconnects, clears the registered
 * controllers and recreates the default project, and each test removes its expressions in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.MemoryObjects;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, watch lists and online monitoring: the watch-list grid's animation table (WatchListHelper), the
    /// sync state the connection sets, and the values the controller link reads into the
    /// objects the lines show, through Business since WPF does not run here.
    /// </summary>
    public class MonitoringTests : IDisposable
    {
        /// <summary>
        /// The polling service is a singleton. Controllers registered in it outlive a test unless
        /// Dispose clears them.
        /// </summary>
        private readonly ConnectionPollingService _link = ConnectionPollingService.Instance;
        private readonly ConnectionController _connection;

        public MonitoringTests()
        {
            // Services are registered before CreateNew so the workspace controller can be resolved
            // while the project is built. The project name matches the ApplicationName the tests
            // give the controller.
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew("JM-C16R");
            Context.CurrentProject.Name = "Conveyor";
            // Placing %M0 and %TM1 here reserves their objects for every test. The third test
            // reads %TM1.PRESET and %TM1.V through that timer.
            Use("%M0", "%TM1");
            _connection = new ConnectionController();
        }

        /// <summary>
        /// Resolved through the service locator on each access and cast to the concrete type,
        /// because the tests call members that the interface does not expose.
        /// </summary>
        private static ProgramWorkspaceController Workspace
        {
            get { return (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>(); }
        }

        private static ISoMachineBasicContext Context
        {
            get { return SoMachineBasicContext.Instance; }
        }

        public void Dispose()
        {
            // The test disconnects before clearing the controllers so monitoring stops first.
            // Recreating the default project leaves the static context as the other test classes
            // expect it.
            _connection.DisconnectCommandExecute(false, null);
            _link.ClearSimulatedControllers();
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        private void Connect(string applicationInPlc)
        {
            // Registers one controller in the Stopped state that carries the given application
            // name. The device controller then picks its default device, and the test fails at
            // once if connecting does not succeed.
            _link.SimulateController(new SimulatedController("PLC1", "CPU24") { ApplicationName = applicationInPlc, State = PlcStates.Stopped });
            _connection.ConnectionDevicesController.SetDefaultSelectedDevice();
            Assert.True(_connection.ConnectCommandExecute());
        }

        /// <summary>
        /// Places the operands as contacts of a new MAST unit, as the editor does; the program
        /// check that change runs reserves their objects.
        /// </summary>
        private void Use(params string[] operands)
        {
            // The cast relies on an IlLadder unit getting an IlLadderController.
            var ladder = (IlLadderController)Workspace.GetPouController(Workspace.AddNewMastPou(LanguageType.IlLadder, -1));
            ladder.AddNewRungCommandExecute();
            for (int i = 0; i < operands.Length; i++)
            {
                // Each operand goes in its own column of row 0, so operands never overwrite one
                // another. The Descriptor is set after the cell is added.
                ladder.SelectedRung.AddNewElement(new LadderCell { Row = 0, Column = i, LadderProgramElement = new LadderProgramElement(ProgramElementTypes.LadderProgramInput), Connection = Connections.LeftConnected }, false).Descriptor = operands[i];
            }
        }

        [Fact]
        public void AListShownAfterTheDownloadIsReadAtOnceAndEmptiedOutOfStep()
        {
            Connect("Conveyor");
            Assert.True(_connection.DownloadCommandExecute());
            var watchLists = new WatchListController(Context, true);
            var helper = WatchListHelper.Instance;
            try
            {
                // %MW99 is not reserved by the program. It still joins the monitored set, and it
                // is also reported in InvalidAddress.
                helper.StoreWatchlistExpressions(watchLists, new[] { "%M0", "%MW99" });
                Assert.Equal(new[] { "%M0", "%MW99" }, helper.GetMonitoredExpressionsInWatchList(watchLists).OrderBy(e => e));
                Assert.Equal(new[] { "%MW99" }, helper.InvalidAddress);

                // Disconnecting takes the connection out of step. The monitored set then reads as
                // empty even though nothing was removed from the list.
                _connection.DisconnectCommandExecute(false, null);
                Assert.Empty(helper.GetMonitoredExpressionsInWatchList(watchLists));
            }
            finally
            {
                // Runs even when an assertion fails, so the singleton helper carries no
                // expressions into the next test.
                helper.CleanWatchlistExpressions(watchLists);
            }
        }

        [Fact]
        public void TheRungOnScreenIsReadAfterTheDownloadWithoutAWatchList()
        {
            Connect("Conveyor");
            Assert.True(_connection.DownloadCommandExecute());

            // The rung view asks for the operands it shows; no watch list is ever shown.
            Workspace.IlLadderControllers.Last().Rungs.Last().UpdateMonitoredDescriptors(0, 1);

            // _readTimer is private, so reflection reads it. An enabled timer shows that the
            // rung's request alone started periodic reads.
            var readTimer = (System.Windows.Threading.DispatcherTimer)typeof(WatchListHelper)
                .GetField("_readTimer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(WatchListHelper.Instance);
            Assert.True(readTimer.IsEnabled);
        }

        [Fact]
        public void OnlineReadsKeepTheConstantsAndTheConfiguredPresetAndGiveForcedBitsAndBlockMembersToTheirLines()
        {
            var software = Context.CurrentProject.SoftwareConfiguration;
            // Adds %KW0 and the block member's object to the %M0 and %TM1 that the constructor
            // placed.
            Use("%KW0", "%MC_JOG_ATV1");
            // These are project-side values that the online read must leave alone. The configured
            // preset of 100 differs from the 55 the controller reports, so the two sources can be
            // told apart.
            software.ConstantWords[0].Value = "16706";
            software.Timers[1].Preset = 100;
            // Built by hand instead of through Connect, so that its Values table can be filled
            // before the controller is registered.
            var plc = new SimulatedController("PLC1", "CPU24") { ApplicationName = "Conveyor", State = PlcStates.Stopped };
            plc.Values["%TM1.PRESET"] = "55";
            plc.Values["%TM1.V"] = "12";
            plc.Values["%MC_JOG_ATV1.VELOCITY"] = "300";
            _link.SimulateController(plc);
            _connection.ConnectionDevicesController.SetDefaultSelectedDevice();
            Assert.True(_connection.ConnectCommandExecute());
            Assert.True(_connection.DownloadCommandExecute());
            _link.ForceBit("%I0.1", ForceIoEnum.ForcedOne);
            var watchLists = new WatchListController(Context, true);
            var helper = WatchListHelper.Instance;
            try
            {
                helper.StoreWatchlistExpressions(watchLists, new[] { "%KW0", "%I0.1", "%TM1.PRESET", "%TM1.V", "%MC_JOG_ATV1.VELOCITY" });
                Assert.Empty(helper.InvalidAddress);
                // The line is created before the read so that its handler records every Value it
                // shows. The assertion only needs 300 to appear once.
                var velocity = new WatchListItemViewModel(new WatchListItemEntity { Address = "%MC_JOG_ATV1.VELOCITY" });
                var shown = new List<string>();
                velocity.PropertyChanged += (sender, e) => { if (e.PropertyName == "Value") shown.Add(velocity.Value); };
                // Reads every animation-table object once, directly, without waiting for the
                // timer.
                helper.ReadAnimationTableObjects(Workspace);
                Assert.Contains("300", shown);
            }
            finally
            {
                // The expressions to remove are taken from the helper itself, so what is removed
                // matches what it holds.
                helper.DynamicallyRemoveAnimationTableObjects(watchLists, helper.GetMonitoredExpressionsInWatchList(watchLists));
            }

            // After the read, the constant keeps its project text and the forced bit reaches the
            // CPU's digital input 1 as "1". The configured preset stays 100, while fresh lines for
            // PRESET and V show the controller's 55 and 12.
            Assert.Equal("16706", software.ConstantWords[0].Value);
            Assert.Equal("1", Context.CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs[1].Value);
            Assert.Equal(100, software.Timers[1].Preset);
            Assert.Equal("55", new WatchListItemViewModel(new WatchListItemEntity { Address = "%TM1.PRESET" }).Value);
            Assert.Equal("12", new WatchListItemViewModel(new WatchListItemEntity { Address = "%TM1.V" }).Value);
        }

        [Fact]
        public void AValueTypedInAWatchListLineIsWrittenToTheControllerButNotToAConstant()
        {
            var software = Context.CurrentProject.SoftwareConfiguration;
            Use("%KW0", "%M0");
            software.ConstantWords[0].Value = "16706";
            Connect("Conveyor");
            Assert.True(_connection.DownloadCommandExecute());

            // Setting a line's Value writes it to the controller. %M0 reads back as "1" from the
            // link, and the project's memory bit holds "1" too.
            new WatchListItemViewModel(new WatchListItemEntity { Address = "%M0" }).Value = "1";
            Assert.Equal("1", _link.ReadValue("%M0"));
            Assert.Equal("1", software.MemoryBits[0].Value);

            // The constant word keeps its project text after its line is set to 5.
            new WatchListItemViewModel(new WatchListItemEntity { Address = "%KW0" }).Value = "5";
            Assert.Equal("16706", software.ConstantWords[0].Value);
        }
    }
}
