using System;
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
using JaldeMex.Automation.SoMachineBasic.Start;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, jobs 21 and 23: the watch-list grid's animation table (WatchListHelper), the
    /// sync state the connection sets, and the operands the monitoring controls show
    /// (MonitoredObjectViewModel), through Business since WPF does not run here.
    /// </summary>
    public class MonitoringTests : IDisposable
    {
        private readonly ConnectionPollingService _link = ConnectionPollingService.Instance;
        private readonly ConnectionController _connection;

        public MonitoringTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew("JM-C16R");
            Context.CurrentProject.Name = "Conveyor";
            new MemoryAllocationController(Context.CurrentProject.SoftwareConfiguration).Allocate(new[] { "%M0", "%TM1" });
            _connection = new ConnectionController();
        }

        private static ISoMachineBasicContext Context
        {
            get { return SoMachineBasicContext.Instance; }
        }

        public void Dispose()
        {
            _connection.DisconnectCommandExecute(false, null);
            _link.ClearSimulatedControllers();
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        private void Connect(string applicationInPlc)
        {
            _link.SimulateController(new SimulatedController("PLC1", "CPU24") { ApplicationName = applicationInPlc, State = PlcStates.Stopped });
            _connection.ConnectionDevicesController.SetDefaultSelectedDevice();
            Assert.True(_connection.ConnectCommandExecute());
        }

        [Fact]
        public void Job23_VisibleWatchedObjectsAreReadOnlyWhileTheControllerHoldsTheProject()
        {
            var watchLists = new WatchListController(Context, true);
            var helper = WatchListHelper.Instance;
            helper.StoreWatchlistExpressions(watchLists, new[] { "%M0", "%MW99" });
            try
            {
                Assert.Empty(helper.GetMonitoredExpressionsInWatchList(watchLists));

                Connect("Conveyor");
                Assert.True(_connection.DownloadCommandExecute());
                Assert.True(Context.ApplicationContext.ConnectedAndSync);
                Assert.Equal(new[] { "%M0", "%MW99" }, helper.GetMonitoredExpressionsInWatchList(watchLists).OrderBy(e => e));
                Assert.Equal(new[] { "%MW99" }, helper.InvalidAddress);

                // The grid scrolled: only the difference is sent.
                helper.DynamicallyRemoveAnimationTableObjects(watchLists, new[] { "%MW99" });
                helper.DynamicallyAddAnimationTableObjects(watchLists, new[] { "%TM1.Preset" });
                Assert.Equal(new[] { "%M0", "%TM1.Preset" }, helper.GetMonitoredExpressionsInWatchList(watchLists).OrderBy(e => e));
                Assert.Empty(helper.InvalidAddress);

                _connection.DisconnectCommandExecute(false, null);
                Assert.Empty(helper.GetMonitoredExpressionsInWatchList(watchLists));
            }
            finally
            {
                helper.CleanWatchlistExpressions(watchLists);
            }
        }

        [Fact]
        public void OperandsAreShownByTheKindOfTheirValue()
        {
            var bit = new MonitoredObjectViewModel("%M0", Context.PlcObjects);
            Assert.True(bit.IsMonitored && bit.IsDigital);
            Assert.Equal("BaseObject.Value", bit.ValueBindingName);

            var preset = new MonitoredObjectViewModel("%TM1.Preset", Context.PlcObjects);
            Assert.True(preset.IsAnalog && !preset.IsDigital);
            Assert.Equal("BaseObject.Preset", preset.ValueBindingName);

            var bitString = new MonitoredObjectViewModel("%M0:8", Context.PlcObjects);
            Assert.True(OperandTypeHelpers.IsBitString(bitString.OperandVariable.RangeType));
            Assert.Same(bit.BaseObject, bitString.BaseObject);

            var constant = new MonitoredObjectViewModel("16#FF", Context.PlcObjects);
            Assert.True(constant.IsConstant && !constant.IsMonitored);
            Assert.Equal("DisplayedExpression", constant.ValueBindingName);

            var input = new MonitoredObjectViewModel("%I0.0", Context.PlcObjects);
            Assert.Equal(ForceIoEnum.NotForced, input.Force);
            ((DigitalInput)input.BaseObject).Force = ForceIoEnum.ForcedOne;
            Assert.Equal(ForceIoEnum.ForcedOne, input.Force);
        }
    }
}
