using System;
using System.Linq;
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
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, jobs 21 and 23: the watch-list grid's animation table (WatchListHelper), the
    /// sync state the connection sets, and the operands the monitoring controls show
    /// (MonitoredObjectViewModel), through Business since WPF does not run here; on the services
    /// and the new project of the start.
    /// </summary>
    public class MonitoringTests : IDisposable
    {
        private readonly ISoMachineBasicContext _context;
        private readonly ProgramWorkspaceController _workspace;
        private readonly ConnectionController _connection = new ConnectionController();

        public MonitoringTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            _context.CurrentProject.Name = "Conveyor";
            _workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            _workspace.MemoryAllocation.Allocate(new[] { "%M0", "%TM1" });
        }

        public void Dispose()
        {
            if (_context.ApplicationContext.IsConnected)
            {
                _connection.DisconnectCommandExecute(false, null);
            }
            ConnectionPollingService.Instance.ClearSimulatedControllers();
            WatchListHelper.Instance.CleanWatchlistExpressions(_workspace.WatchListController);
            WatchListHelper.Instance.InvalidAddress.Clear();
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        private void Connect(string applicationInPlc)
        {
            ConnectionPollingService.Instance.SimulateController(new SimulatedController("PLC1", "CPU24") { ApplicationName = applicationInPlc, State = PlcStates.Stopped });
            _connection.ConnectionDevicesController.SetDefaultSelectedDevice();
            Assert.True(_connection.ConnectCommandExecute());
        }

        [Fact]
        public void Job23_VisibleWatchedObjectsAreReadOnlyWhileTheControllerHoldsTheProject()
        {
            var watchLists = _workspace.WatchListController;
            var helper = WatchListHelper.Instance;
            helper.StoreWatchlistExpressions(watchLists, new[] { "%M0", "%MW99" });
            Assert.Empty(helper.AnimationTableObjects);

            Connect("Conveyor");
            Assert.True(_connection.DownloadCommandExecute());
            Assert.True(_context.ApplicationContext.ConnectedAndSync);
            Assert.Equal(new[] { "%M0", "%MW99" }, helper.AnimationTableObjects.OrderBy(e => e));
            Assert.Equal(new[] { "%MW99" }, helper.InvalidAddress);

            // The grid scrolled: only the difference is sent.
            helper.DynamicallyRemoveAnimationTableObjects(watchLists, new[] { "%MW99" });
            helper.DynamicallyAddAnimationTableObjects(watchLists, new[] { "%TM1.Preset" });
            Assert.Equal(new[] { "%M0", "%TM1.Preset" }, helper.GetMonitoredExpressionsInWatchList(watchLists).OrderBy(e => e));
            Assert.Empty(helper.InvalidAddress);

            _connection.DisconnectCommandExecute(false, null);
            Assert.Empty(helper.AnimationTableObjects);
        }

        [Fact]
        public void OperandsAreShownByTheKindOfTheirValue()
        {
            var bit = new MonitoredObjectViewModel("%M0", _context.PlcObjects);
            Assert.True(bit.IsMonitored && bit.IsDigital);
            Assert.Equal("BaseObject.Value", bit.ValueBindingName);

            var preset = new MonitoredObjectViewModel("%TM1.Preset", _context.PlcObjects);
            Assert.True(preset.IsAnalog && !preset.IsDigital);
            Assert.Equal("BaseObject.Preset", preset.ValueBindingName);

            var bitString = new MonitoredObjectViewModel("%M0:8", _context.PlcObjects);
            Assert.True(OperandTypeHelpers.IsBitString(bitString.OperandVariable.RangeType));
            Assert.Same(bit.BaseObject, bitString.BaseObject);

            var constant = new MonitoredObjectViewModel("16#FF", _context.PlcObjects);
            Assert.True(constant.IsConstant && !constant.IsMonitored);
            Assert.Equal("DisplayedExpression", constant.ValueBindingName);

            var input = new MonitoredObjectViewModel("%I0.0", _context.PlcObjects);
            Assert.Equal(ForceIoEnum.NotForced, input.Force);
            ((DigitalInput)input.BaseObject).Force = ForceIoEnum.ForcedOne;
            Assert.Equal(ForceIoEnum.ForcedOne, input.Force);
        }
    }
}
