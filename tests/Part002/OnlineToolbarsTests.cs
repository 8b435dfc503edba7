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
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, job 23 as the write-bit and binary-instruction toolbars drive it: the toolbar is
    /// offered once connected to a controller that holds the project, and a value goes through
    /// MonitorableValueHelper to the controller-link stand-in.
    /// </summary>
    public class OnlineToolbarsTests : IDisposable
    {
        private readonly ConnectionController _connection;
        private readonly SimulatedController _plc = new SimulatedController("PLC1", "CPU24") { State = PlcStates.Stopped };

        public OnlineToolbarsTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            Context.CurrentProject.Name = "Pumps";
            _connection = new ConnectionController();
            ConnectionPollingService.Instance.SimulateController(_plc);
            _connection.ConnectionDevicesController.SetDefaultSelectedDevice();
        }

        private static ISoMachineBasicContext Context
        {
            get { return SoMachineBasicContext.Instance; }
        }

        public void Dispose()
        {
            _connection.DisconnectCommandExecute(false, null);
            ConnectionPollingService.Instance.ClearSimulatedControllers();
            WatchListHelper.Instance.InvalidAddress.Clear();
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        [Fact]
        public void Job23_WriteBit_OfferedOnceInSyncAndWrittenToTheController()
        {
            Assert.True(_connection.ConnectCommandExecute());
            Assert.False(Context.ApplicationContext.ConnectedAndSync);
            Assert.True(_connection.DownloadCommandExecute());
            Assert.True(Context.ApplicationContext.ConnectedAndSync);

            new MemoryAllocationController(Context.CurrentProject.SoftwareConfiguration).Allocate(new[] { "%M3" });
            var bit = Context.CurrentProject.SoftwareConfiguration.MemoryBits[3];
            bool? accepted = null;
            bit.ValueStatusChanged += (s, e) => accepted = e.IsValid;
            MonitorableValueHelper.SetMonitorableFieldValue(bit, "1");

            Assert.True(_plc.MemoryBits[3]);
            Assert.Equal("1", bit.GetRuntimeValue());
            Assert.True(accepted);
        }

        [Fact]
        public void OperandsOfABlockAreClassedForTheToolbar()
        {
            var software = Context.CurrentProject.SoftwareConfiguration;
            new MemoryAllocationController(software).Allocate(new[] { "%M1", "%MW0" });
            software.MemoryWords[0].Symbol = "LEVEL";
            var objects = Context.PlcObjects;

            var word = new MonitoredObjectViewModel("%MW0", objects);
            Assert.True(word.IsAnalog);
            Assert.Equal("LEVEL", word.DisplayedExpression);
            Assert.True(new MonitoredObjectViewModel("%M1", objects).IsDigital);
            Assert.True(new MonitoredObjectViewModel("%MW0:X3", objects).IsDigital);
            Assert.Same(word.BaseObject, new MonitoredObjectViewModel("%MW0:X3", objects).BaseObject);
            var constant = new MonitoredObjectViewModel("%KW2", objects);
            Assert.True(constant.IsConstant);
            Assert.False(constant.IsAnalog);
        }

        [Fact]
        public void TypedValuesAreConvertedToTheIntegerOfTheirType()
        {
            object result;
            Assert.False(WatchListHelper.TypeConverterForUmas.GetIntegerForUmasUsage("70000", "INT", out result, false));
            Assert.True(WatchListHelper.TypeConverterForUmas.GetIntegerForUmasUsage("16#FFFF", "WORD", out result, false));
            Assert.Equal((ushort)65535, result);
            Assert.True(WatchListHelper.TypeConverterForUmas.GetIntegerForUmasUsage("3.14159274", "REAL", out result, false));
            Assert.Equal(1078530011, result);
            Assert.Equal(3.14159274f, MonitorableValueHelper.GetFloatFromByte(0x40, 0x49, 0x0F, 0xDB));
        }
    }
}
