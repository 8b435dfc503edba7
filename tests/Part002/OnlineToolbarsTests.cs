/*
 * Follows the path the write-bit and binary-instruction toolbars use. The connection comes into
 * step only after a download. A text value written with
 * MonitorableValueHelper.SetMonitorableFieldValue reaches the controller and raises
 * ValueStatusChanged, reporting whether it was accepted. Typed text is converted into the integer
 * for its type. One SimulatedController per test instance is registered and selected in the
 * constructor, and connecting is left to each test. Dispose disconnects, clears the registered
 * controllers and the helper's InvalidAddress list, then recreates the default project.
 */
using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.MemoryObjects;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Start;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, online monitoring as the write-bit and binary-instruction toolbars drive it: the toolbar is
    /// offered once connected to a controller that holds the project, and a value goes through
    /// MonitorableValueHelper to the controller-link stand-in.
    /// </summary>
    public class OnlineToolbarsTests : IDisposable
    {
        private readonly ConnectionController _connection;
        /// <summary>
        /// Kept as a field so tests can inspect the bits and words written to it.
        /// </summary>
        private readonly SimulatedController _plc = new SimulatedController("PLC1", "CPU24") { State = PlcStates.Stopped };

        public OnlineToolbarsTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            Context.CurrentProject.Name = "Pumps";
            _connection = new ConnectionController();
            ConnectionPollingService.Instance.SimulateController(_plc);
            // Only the device is chosen here. Each test decides when to connect.
            _connection.ConnectionDevicesController.SetDefaultSelectedDevice();
        }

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
            _connection.DisconnectCommandExecute(false, null);
            ConnectionPollingService.Instance.ClearSimulatedControllers();
            // InvalidAddress belongs to the singleton helper. Clearing it keeps addresses reported
            // here out of later tests.
            WatchListHelper.Instance.InvalidAddress.Clear();
            StartProject.CreateNew(StartProject.DefaultReference);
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
                ladder.SelectedRung.AddNewElement(new LadderCell { Row = 0, Column = i, LadderProgramElement = new LadderProgramElement(ProgramElementTypes.LadderProgramInput), Connection = Connections.LeftConnected }, false).Descriptor = operands[i];
            }
        }

        [Fact]
        public void WriteBit_OfferedOnceInSyncAndWrittenToTheController()
        {
            Assert.True(_connection.ConnectCommandExecute());
            // Connected but not yet in step. ConnectedAndSync turns true only after the download.
            Assert.False(Context.ApplicationContext.ConnectedAndSync);
            Assert.True(_connection.DownloadCommandExecute());
            Assert.True(Context.ApplicationContext.ConnectedAndSync);

            // %M3 is placed after the download, and its project object is then the one written
            // below.
            Use("%M3");
            var bit = Context.CurrentProject.SoftwareConfiguration.MemoryBits[3];
            bool? accepted = null;
            // Records the last IsValid reported. It stays null until an event is raised, so the
            // True check below also proves an event arrived.
            bit.ValueStatusChanged += (s, e) => accepted = e.IsValid;
            MonitorableValueHelper.SetMonitorableFieldValue(bit, "1");

            Assert.True(_plc.MemoryBits[3]);
            Assert.Equal("1", bit.GetRuntimeValue());
            Assert.True(accepted);

            // A word takes no text: nothing is written and the value is reported refused.
            var word = Context.CurrentProject.SoftwareConfiguration.GetOrAddMemoryObject("%MW5");
            word.ValueStatusChanged += (s, e) => accepted = e.IsValid;
            // "abc" is not a number. The word reports invalid and the controller's word 5 stays 0.
            MonitorableValueHelper.SetMonitorableFieldValue(word, "abc");
            Assert.False(accepted);
            Assert.Equal(0, _plc.MemoryWords[5]);
        }

        [Fact]
        public void TypedValuesAreConvertedToTheIntegerOfTheirType()
        {
            object result;
            // 70000 is above the range of an IEC INT, so the conversion fails. 16#FFFF is IEC hex
            // notation for a WORD and comes back as the ushort 65535.
            Assert.False(WatchListHelper.TypeConverterForUmas.GetIntegerForUmasUsage("70000", "INT", out result, false));
            Assert.True(WatchListHelper.TypeConverterForUmas.GetIntegerForUmasUsage("16#FFFF", "WORD", out result, false));
            Assert.Equal((ushort)65535, result);
            // REAL text converts to the exact int the test expects, and GetFloatFromByte rebuilds
            // a float from four bytes given high byte first.
            Assert.True(WatchListHelper.TypeConverterForUmas.GetIntegerForUmasUsage("3.14159274", "REAL", out result, false));
            Assert.Equal(1078530011, result);
            Assert.Equal(3.14159274f, MonitorableValueHelper.GetFloatFromByte(0x40, 0x49, 0x0F, 0xDB));
        }
    }
}
