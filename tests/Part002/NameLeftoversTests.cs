using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Start;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Names the first commit's views publish reach the code that reads
    /// them under other names.
    /// </summary>
    public class NameLeftoversTests : IDisposable
    {
        public NameLeftoversTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew("JM-C40TE2");
        }

        /// <summary>The start's project again for the tests that follow.</summary>
        public void Dispose()
        {
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        private static ProjectDescriptor Project
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        [Fact]
        public void ElementPropertiesAndCrossReferencesOpenTheScannerOfANetworkObject()
        {
            var plc = Project.HardwareConfiguration.Plc;
            var tree = new ModuleHardwareTreePresenter();
            // The hardware view (as the editor) throws for a type it has no case for.
            var hardware = new HardwareConfigurationPresenter();

            // No serial scanner: element properties names the Ethernet master (cross references the
            // I/O scanner), the tree's Modbus TCP node.
            Assert.NotEqual(300, IoScannerHelper.GetIoScannerDeviceIndex(Project));
            PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs { Type = ModuleHardwareTreeItemType.EthernetMaster });
            var modbus = tree.HardwareTreeViewModel.AllNodes.Single(n => n.Type == ModuleHardwareTreeItemType.DeviceNetwork4);
            Assert.True(modbus.IsSelected);

            // The serial line scans the I/O: cross references names the line's configuration
            // (element properties the Modbus master), the line's scanner node.
            var line = new SerialLineController(true, plc, plc.Cpu, plc.SerialLineConfiguration, 1, Protocol.ModbusSerialLineIO);
            line.ApplyCommandExecute();
            Assert.Equal(300, IoScannerHelper.GetIoScannerDeviceIndex(Project));
            var scanner = tree.HardwareTreeViewModel.AllNodes.Single(n => n.Type == ModuleHardwareTreeItemType.SerialIoScanner);
            PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs { Type = ModuleHardwareTreeItemType.ConfigurationCommConfig });
            Assert.True(scanner.IsSelected);
            hardware.Dispose();
            tree.Dispose();
        }

    }
}
