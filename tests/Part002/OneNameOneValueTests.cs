/*
 * Checks that presenters and controllers agree on state they share. The hardware tree and the
 * hardware view select each other's nodes through published events, and the tree's remove command
 * deletes the module the view added. A user function's tree node opens its editor, and the ladder
 * panel's tool shortcuts map to the element types it places and converts. A bit written online is
 * also what monitoring reads back. Every test starts from the default project with the workspace
 * controller registered. Dispose restores both the project and the polling service, because both
 * live in static singletons.
 */
using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.Automation.SoMachineBasic.Start;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// A value the first commit's code sets under one name reaches the code that reads
    /// it under another (the hardware tree and hardware view presenters; the controllers that the
    /// presenters needing WPF call).
    /// </summary>
    public class OneNameOneValueTests : IDisposable
    {
        public OneNameOneValueTests()
        {
            // The workspace controller has to be registered before CreateNew, and the
            // user-function test resolves it through the locator.
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        /// <summary>The start's project again for the tests that follow.</summary>
        public void Dispose()
        {
            // Only the last test registers a controller, but clearing here keeps it out of later
            // tests. Recreating the project drops the extensions and user functions added here.
            ConnectionPollingService.Instance.ClearSimulatedControllers();
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        private static ProjectDescriptor Project
        {
            // Read from the context singleton on each access, so it follows whatever project was
            // last created or loaded.
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        [Fact]
        public void HardwareTreeAndHardwareViewSelectEachOthersNodes()
        {
            var cpu = Project.HardwareConfiguration.Plc.Cpu;
            var tree = new ModuleHardwareTreePresenter();
            var hardware = new HardwareConfigurationPresenter();

            // The tree's digital inputs node of the controller: the hardware view shows the
            // controller's digital I/O.
            tree.HardwareTreeViewModel.Select(n => n.Type == ModuleHardwareTreeItemType.CPU && n.HardwareDeviceViewModel.DeviceObject == cpu);
            // Select only marks the node. PublishSelectionChange sends the event the hardware view
            // handles, after which the view shows DigitalInput with no row selected (-1).
            tree.PublishSelectionChange();
            Assert.Equal(ConfigurationViewType.DigitalInput, hardware.CurrentConfigurationType);
            Assert.Equal(-1, hardware.SelectedIndex);

            // A double-click on the controller's digital outputs in the hardware view selects the
            // tree's digital outputs node.
            var outputs = tree.HardwareTreeViewModel.AllNodes.Single(n => n.Type == ModuleHardwareTreeItemType.CPU10 && n.HardwareDeviceViewModel.DeviceObject == cpu);
            // Published with the hardware view as Sender, as the view itself would publish it. The
            // tree reacts by selecting the matching node.
            PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs
            {
                Type = ModuleHardwareTreeItemType.DigitalOutput, Device = cpu, Sender = hardware
            });
            Assert.True(outputs.IsSelected);
            // A fresh argument object has DoRefreshModuleEditor set to true, so the event
            // published above also asks for the editor to refresh.
            Assert.True(new CurrentConfigurationItemChangeEventArgs().DoRefreshModuleEditor);
            hardware.Dispose();
            tree.Dispose();
        }

        [Fact]
        public void TreeRemoveCommandRemovesTheModuleTheHardwareViewHolds()
        {
            var hardware = new HardwareConfigurationPresenter();
            // The catalogue reference has to be set before AddExtensionCommandExecute, which adds
            // that module as the controller's only extension.
            hardware.CatalogueReference = "JM-X8DI";
            hardware.AddExtensionCommandExecute();
            var module = Project.HardwareConfiguration.Plc.Extensions.Single();
            // Selecting the controller first puts the view at index 0, so the index 1 checked
            // below can only come from the tree's selection.
            hardware.SelectController();
            var tree = new ModuleHardwareTreePresenter();

            // The tree's module node selects the module in the hardware view (the controller is 0).
            tree.HardwareTreeViewModel.Select(n => n.Type == ModuleHardwareTreeItemType.Power && n.HardwareDeviceViewModel.DeviceObject == module);
            tree.PublishSelectionChange();
            Assert.Equal(1, hardware.SelectedIndex);
            Assert.True(tree.RemoveDeviceCommand.CanExecute(null));
            // Acts on the tree's selected node, the module. The assertion below shows it is gone
            // from the project the hardware view reads.
            tree.RemoveDeviceCommand.Execute(null);

            Assert.Empty(Project.HardwareConfiguration.Plc.Extensions);
            hardware.Dispose();
            tree.Dispose();
        }

        [Fact]
        public void TreeNodeOfAUserFunctionOpensItsEditor()
        {
            var workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            var function = workspace.AddNewUserFunctionPou(LanguageType.IlLadder, -1);
            // The name is set after the unit is created. UpdateDisplayedView finds the unit by
            // this name.
            function.Name = "Scale";

            // The type the tree's user function node (IlLadderPouTreeItemViewModel) carries.
            workspace.SelectedProgramTreeItemType = ProgramTreeItemType.UserFunctionPouItem;
            workspace.SelectedProgramTreeItemName = "Scale";
            // Uses the selected type and name to choose the unit's controller. It also switches
            // the workspace to the program editor.
            workspace.UpdateDisplayedView("UserFunctionPouSection");

            Assert.Same(workspace.GetPouController(function), workspace.SelectedPouController);
            Assert.Equal(WorkspaceViewType.ProgramEditor, workspace.CurrentView);
        }

        [Fact]
        public void ToolsTheShortcutsChooseAreTheOnesTheLadderPanelPlacesAndConverts()
        {
            // Built directly with its own TransactionManager, so this test needs no workspace
            // unit.
            var controller = new IlLadderController(new IlLadderPou { Name = "Main" }, new JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.TransactionManager());
            controller.AddNewRungCommandExecute();
            var rung = controller.SelectedRung;

            // ContactNO, HorizontalLink and Coil shortcuts; the panel places by the editor's tool,
            // and draws wire cells while that tool is its pen (Contact).
            controller.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramInput);
            // Setting the controller's tool also sets the static
            // ProgramEditorContext.SelectedTool, with the generic input mapped to NormallyOpenBit.
            Assert.Equal(ProgramElementTypes.NormallyOpenBit, ProgramEditorContext.SelectedTool.ElementType);
            rung.AddNewElement(new LadderCell { Row = 0, Column = 0, LadderProgramElement = ProgramEditorContext.SelectedTool, Connection = Connections.LeftConnected }, false).Descriptor = "%I0.0";
            controller.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramLink);
            // The link tool maps to Contact, which is the element type used for the wire cells
            // below.
            Assert.Equal(ProgramElementTypes.Contact, ProgramEditorContext.SelectedTool.ElementType);
            // Columns 1 to 9 get wire cells connected left and right, so the contact in column 0
            // reaches the coil in column 10.
            for (int column = 1; column < 10; column++)
            {
                rung.AddNewElement(new LadderCell { Row = 0, Column = column, LadderProgramElement = new LadderProgramElement(ProgramElementTypes.Contact), Connection = Connections.Left | Connections.Right }, false);
            }
            controller.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOutputCoil);
            Assert.Equal(ProgramElementTypes.NormallyBitCoil, ProgramEditorContext.SelectedTool.ElementType);
            rung.AddNewElement(new LadderCell { Row = 0, Column = 10, LadderProgramElement = ProgramEditorContext.SelectedTool, Connection = Connections.LeftConnected }, false).Descriptor = "%Q0.0";

            // Converting to RungController.Languages[1] produces only two instruction lines, a
            // load of the contact and a store to the coil. The wire cells add no lines.
            Assert.True(rung.Convert(RungController.Languages[1]));
            Assert.Equal(new[] { "LD %I0.0", "ST %Q0.0" }, rung.InstructionLines.Select(l => l.InstText).ToArray());
        }

        [Fact]
        public void ValueWrittenOnlineIsTheValueTheMonitoringReads()
        {
            // No ApplicationName is given and nothing is downloaded. The write below only needs a
            // connection, not a project in step.
            var plc = new SimulatedController("PLC1", "CPU24") { State = PlcStates.Stopped };
            ConnectionPollingService.Instance.SimulateController(plc);
            var connection = new ConnectionController();
            connection.ConnectionDevicesController.SetDefaultSelectedDevice();
            Assert.True(connection.ConnectCommandExecute());

            // A MemoryBit built here, not taken from the project.
            var bit = new MemoryBit(3);
            // Writing "1" sets the controller's bit 3.
            MonitorableValueHelper.SetMonitorableFieldValue(bit, "1");

            Assert.True(plc.MemoryBits[3]);
            // The same value has to come back three ways: through the helper, through reflection
            // on the Value property, and through the bool-typed IWritableValue.
            Assert.Equal("1", MonitorableValueHelper.GetMonitorableValue(bit, "Value"));
            Assert.Equal("1", bit.GetType().GetProperty("Value").GetValue(bit, null));
            Assert.True(((IWritableValue<bool>)bit).Value);
            connection.DisconnectCommandExecute(false, null);
        }

    }
}
