/*
 * Checks that the main window's status icons follow the program and configuration checks, read
 * through the main presenter's application context and the shared hardware error service. Every
 * test starts from a fresh default project and leaves one behind, because the context and services
 * are process-wide.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Start;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, the start: the tab status icons of the main window read what the program's checks set,
    /// through the main presenter they take as data context.
    /// </summary>
    public class TabStatusTests : IDisposable
    {
        public TabStatusTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        public void Dispose()
        {
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        [Fact]
        public void ProgramIconShowsErrorsWhileTheProgramCheckFindsOneAndClearsWhenFixedOrReplaced()
        {
            var workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            var main = new MainPresenter();
            // The first MAST unit's controller is fetched from the workspace, and its first rung
            // receives a contact at row 0, column 0, joined to the left rail.
            var rung = ((IlLadderController)workspace.GetPouController(SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous[0])).Rungs[0];
            var contact = rung.AddNewElement(new LadderCell { Row = 0, Column = 0, LadderProgramElement = new LadderProgramElement(ProgramElementTypes.LadderProgramInput), Connection = Connections.LeftConnected }, false);
            // Each operand typed runs the program check.
            contact.Descriptor = "%I0.99";
            // %I0.99 is an operand the program check rejects, so the program status goes to
            // ERRORS.
            Assert.Equal(MessageLevel.ERRORS, main.ApplicationContext.ProgramStatus);

            contact.Descriptor = "%I0.0";
            Assert.Equal(MessageLevel.NoMessage, main.ApplicationContext.ProgramStatus);

            // A new project replaces the messages of the one before.
            contact.Descriptor = "%I0.99";
            StartProject.CreateNew(StartProject.DefaultReference);
            // The status is cleared even though the old contact still holds the bad operand. It
            // belongs to the project that was replaced.
            Assert.Equal(MessageLevel.NoMessage, main.ApplicationContext.ProgramStatus);
        }

        [Fact]
        public void ConfigurationIconShowsErrorWhileTheConfigurationCheckFindsAFault()
        {
            // This test uses a JM-C40TE2 project, the controller the expanders below are added to.
            StartProject.CreateNew("JM-C40TE2");
            var hardware = new HardwareConfigurationPresenter();
            // The icon's view model is the shared one of HardwareErrorManagementService. The
            // presenter's MaxErrorLevel is checked against it further down.
            var icon = HardwareErrorManagementService.Instance.PlcViewModel;
            var changes = new List<string>();
            // Property names are recorded so the test can show that the icon was notified, not
            // only that the value changed.
            icon.PropertyChanged += (sender, args) => changes.Add(args.PropertyName);
            Assert.Equal(DeviceMessageLevel.None, icon.MaxErrorLevel);

            // The expander and more analog outputs than its 24 V supply feeds, dropped as the hardware view drops them.
            foreach (var reference in new[] { "JM-XPS", "JM-X2AO", "JM-X2AO", "JM-X2AO", "JM-X2AO", "JM-X2AO" })
            {
                hardware.DraggedDevice = new ModuleExtensionObject { Reference = reference };
                // Count + 1 drops each module after the last extension, as a drop past the end of
                // the chain would.
                hardware.DragOverPosition = hardware.PlcEntity.Extensions.Count + 1;
                hardware.AddExtensionCommandExecute();
            }
            Assert.Equal(DeviceMessageLevel.Error, icon.MaxErrorLevel);
            Assert.Equal(DeviceMessageLevel.Error, hardware.MaxErrorLevel);
            Assert.Contains("MaxErrorLevel", changes);

            StartProject.CreateNew(StartProject.DefaultReference);
            // A new project resets the shared view model. The presenter is disposed afterwards
            // because it stays attached to shared state.
            Assert.Equal(DeviceMessageLevel.None, icon.MaxErrorLevel);
            hardware.Dispose();
        }
    }
}
