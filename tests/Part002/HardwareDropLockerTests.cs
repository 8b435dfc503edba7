/*
 * Tests the catalogue drop on the hardware editor and how message blocks follow a change of
 * controller, on a project created for a larger controller. Drop sets the dragged device and then
 * the position on HardwareConfigurationController, and the add or replace command called next
 * reads them. Dispose recreates the default project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.MemoryObjects;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// The hardware editor's drop from the catalogue on a module, and the message blocks a controller change
    /// leaves.
    /// </summary>
    public class HardwareDropLockerTests : IDisposable
    {
        private readonly ISoMachineBasicContext _context;
        private readonly HardwareConfigurationController _hardware;

        public HardwareDropLockerTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew("JM-C40TE2");
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            _hardware = new HardwareConfigurationController();
        }

        /// <summary>The start's project again for the tests that follow.</summary>
        public void Dispose()
        {
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        private PlcEntity Plc
        {
            get { return _context.CurrentProject.HardwareConfiguration.Plc; }
        }

        /// <summary>A catalogue drop as the view makes it: the device, then the position.</summary>
        private void Drop(DeviceObject device, int position)
        {
            _hardware.DraggedDevice = device;
            _hardware.DragOverPosition = position;
        }

        [Fact]
        public void CatalogModuleDroppedOnAnotherReplacesIt()
        {
            // Position -1 with the add command appends each module, giving two expansions in the
            // order given.
            foreach (var reference in new[] { "JM-X8DI", "JM-X8DO" })
            {
                Drop(new ModuleExtensionObject { Reference = reference }, -1);
                _hardware.AddExtensionCommandExecute();
            }
            // A third module is dropped at position 2 and then replaces the first expansion: the
            // test expects it in first place, addressed from %I1.0, with the second expansion
            // unchanged.
            Drop(new ModuleExtensionObject { Reference = "JM-X16DI" }, 2);
            _hardware.ReplaceExpansion(false, Plc.Extensions[0]);
            Assert.Equal(new[] { "JM-X16DI", "JM-X8DO" }, Plc.Extensions.Select(e => e.Reference));
            Assert.Equal("%I1.0", Plc.Extensions[0].DigitalInputs[0].Address);
        }

        [Fact]
        public void MessageBlocksLeaveASerialLineTheConfigurationNoLongerHas()
        {
            // Allocating %MSG0 creates the first message block, which is then set to port 2; the
            // update keeps port 2 while the controller has that line.
            new MemoryAllocationController(_context.CurrentProject.SoftwareConfiguration).Allocate(new[] { "%MSG0" });
            var block = _context.CurrentProject.SoftwareConfiguration.MessageBlocks[0];
            block.Port = 2;
            PlcHelper.UpdateMessageBlocks(_context.CurrentProject);
            Assert.Equal(2, block.Port);

            // After switching to the smaller controller, the same update moves the block back to
            // port 1.
            _hardware.SetController("JM-C24TE");
            PlcHelper.UpdateMessageBlocks(_context.CurrentProject);
            Assert.Equal(1, block.Port);
        }
    }
}
