/*
 * Replays the application's start without views: it registers every service in the service
 * locator, creates the default project, applies the saved ladder settings and simulates
 * controllers, then checks the results. The service locator and SoMachineBasicContext.Instance are
 * process-wide, so every test calls StartServices.Register first and CreateNew afterwards. The
 * registered services are compared against a scan of the part's source, so a new GetInstance call
 * with no matching entry in Implementations fails the first test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Business.Services.IndexedFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Start;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, the start's registrations and new project, as the application runs them
    /// before it makes its views (the workspace controller stands for its WPF presenter).
    /// </summary>
    public class StartJobTests
    {
        /// <summary>Each service resolved in part 002, with the class that does its work.</summary>
        private static readonly Dictionary<Type, Type> Implementations = new Dictionary<Type, Type>
        {
            { typeof(IProgramWorkspaceController), typeof(ProgramWorkspaceController) },
            { typeof(ISoMachineBasicContext), typeof(SoMachineBasicContext) },
            { typeof(ITransactionManager), typeof(TransactionManager) },
            { typeof(ICatalogueService), typeof(CatalogueService) },
            { typeof(ICatalogCustomService), typeof(CatalogCustomService) },
            { typeof(IManagementLevelService), typeof(ManagementLevelService) },
            { typeof(IInstructionValidatorManager), typeof(InstructionValidatorManager) },
            { typeof(IDebugMessageService), typeof(DebugMessageService) },
            { typeof(IProgramValidationService), typeof(ProgramValidationService) },
            { typeof(IValidationService), typeof(ProgramValidationService) },
            { typeof(IDragAndDropService), typeof(DragAndDropService) },
            { typeof(INotifyUser), typeof(UserNotifier) },
            { typeof(IProjectDirtyService), typeof(ProjectDirtyService) },
            { typeof(IIndexedFunctionBlockService), typeof(IndexedFunctionBlockService) },
            { typeof(IAsyncCodeGeneratorService), typeof(AsyncCodeGeneratorService) },
            { typeof(IRisingFallingHandler), typeof(StartServices.RisingFallingHandler) }
        };

        [Fact]
        public void StartRegistersEveryServiceCreatesTheProjectAndJoinsTheTreeToItsWorkspace()
        {
            // Register takes a factory for the workspace controller. Registration has to come
            // before CreateNew, because creating the project resolves services through the
            // locator.
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);

            // Compares names only, sorted on both sides. IProgramValidationService and
            // IValidationService are separate keys, so both must appear among the resolved names.
            Assert.Equal(Implementations.Keys.Select(t => t.Name).OrderBy(n => n), ResolvedServiceNames());
            foreach (var service in Implementations)
            {
                Assert.IsType(service.Value, ServiceLocator.Current.GetInstance(service.Key));
            }
            // The locator hands out the existing singletons rather than new objects. Both
            // validation interfaces also share one instance, so messages set through one are seen
            // through the other.
            Assert.Same(SoMachineBasicContext.Instance, ServiceLocator.Current.GetInstance<ISoMachineBasicContext>());
            Assert.Same(CatalogueService.Default, ServiceLocator.Current.GetInstance<ICatalogueService>());
            Assert.Same(ServiceLocator.Current.GetInstance<IProgramValidationService>(), ServiceLocator.Current.GetInstance<IValidationService>());

            var project = SoMachineBasicContext.Instance.CurrentProject;
            Assert.Equal(StartProject.DefaultReference, project.HardwareConfiguration.Plc.Cpu.Reference);
            Assert.NotNull(project.HardwareConfiguration.Plc.SerialLineConfiguration);
            // A new project starts with exactly one MAST POU, empty undo history and no dirty
            // flag. Creating it is therefore not recorded as a user change.
            Assert.Single(project.SoftwareConfiguration.MastPous);
            Assert.False(ServiceLocator.Current.GetInstance<ITransactionManager>().CanUndo);
            Assert.False(project.IsDirty);

            // The MAST POU is open: the workspace view's first load shows the view of the selection.
            var program = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            // Passing null lets the controller pick the view itself. It chooses the program editor
            // for the single MAST POU.
            program.UpdateDisplayedView(null);
            Assert.Same(project.SoftwareConfiguration.MastPous[0], program.SelectedPouController.Pou);
            Assert.Equal(WorkspaceViewType.ProgramEditor, program.CurrentView);

            // The window makes the workspace before the tree; the tree's selection reaches it through
            // the event aggregator.
            var workspace = new ModulePropertiesPresenter();
            var tree = new PropertiesTreePresenter();
            // Before any tree selection, the workspace shows the user information page.
            Assert.Equal(PropertiesTreeItemType.UserInformations, workspace.SelectedPropertiesTreeItemType);
            // Children of the first root item are searched for the application protection entry.
            // Single throws if there is none or more than one.
            tree.SelectedItem = tree.ItemsList[0].Children.Cast<PropertiesTreeItemViewModel>().Single(i => i.Type == PropertiesTreeItemType.ApplicationProtection);
            Assert.Equal(PropertiesTreeItemType.ApplicationProtection, workspace.SelectedPropertiesTreeItemType);
            Assert.Same(workspace.ApplicationProtectionViewModel, workspace.CurrentPropertiesViewModel);
            // Keeps the tree presenter reachable to the end of the test. After its last use the
            // JIT may treat it as dead, and whatever holds it only weakly could lose it before the
            // assertions.
            GC.KeepAlive(tree);
        }

        [Fact]
        public void StartPutsTheSavedLadderSettingsInForceAndSimulatesAControllerReachedThroughAModem()
        {
            // The stored values are read first so the finally block can write them back. Otherwise
            // the test would change the settings file of whoever runs it.
            string savedSet = UserDataHelper.Retrieve("LadderShortcutSet", "SoMachine");
            string savedGrid = UserDataHelper.Retrieve("LadderGridVisible", bool.TrueString);
            var shortcuts = LadderSettings.ShortcutSet;
            var grid = LadderSettings.GridLinesStyle;
            var devices = ConnectionPresenter.Instance.ConnectionDevicesController;
            try
            {
                // The values are stored before ApplySavedSettings runs, since that call reads them
                // into LadderSettings. Storing them afterwards would leave the settings in force
                // unchanged.
                UserDataHelper.Store("LadderShortcutSet", "Melsoft");
                UserDataHelper.Store("LadderGridVisible", bool.FalseString);
                StartServices.Register(() => new ProgramWorkspaceController());
                StartServices.ApplySavedSettings();
                StartProject.CreateNew(StartProject.DefaultReference);
                // Simulated controllers are added after the project exists. The modem entry then
                // carries the new project's controller reference.
                StartProject.SimulateControllers();

                Assert.Same(DefaultShortcutSets.MelsoftShortcutSet, LadderSettings.ShortcutSet);
                // A stored false for grid visibility maps to no grid lines at all.
                Assert.Equal(GridLinesStyle.None, LadderSettings.GridLinesStyle);

                // The connection page selects the controller on Ethernet; the user picks the modem one.
                devices.SetDefaultSelectedDevice();
                // With the Ethernet controller selected, the serial line command is disabled. It
                // becomes enabled once the modem controller is chosen.
                Assert.IsType<NetworkCpuViewModel>(devices.SelectedDevice);
                Assert.False(ConnectionPresenter.Instance.EditSerialLineCommand.CanExecute(null));
                devices.SelectedDevice = devices.Devices.OfType<ModemCpuViewModel>().Single();
                Assert.Equal(StartProject.DefaultReference, devices.SelectedDevice.Reference);
                Assert.True(ConnectionPresenter.Instance.EditSerialLineCommand.CanExecute(null));
            }
            finally
            {
                // The user's own settings file, the settings in force and the link: as they were.
                UserDataHelper.Store("LadderShortcutSet", savedSet);
                UserDataHelper.Store("LadderGridVisible", savedGrid);
                LadderSettings.ShortcutSet = shortcuts;
                LadderSettings.GridLinesStyle = grid;
                // The simulated controllers are cleared before RefreshDevices. That way the device
                // list is rebuilt without them for later tests.
                ConnectionPollingService.Instance.ClearSimulatedControllers();
                devices.RefreshDevices();
            }
        }

        [Fact]
        public void AnArgumentThatNamesNoControllerOfTheCatalogueLeavesTheDefaultOne()
        {
            // A first argument that the catalogue holds as a controller reference is used as it
            // stands.
            Assert.Equal("JM-C16R", StartProject.ControllerReference(new[] { "JM-C16R" }));
            foreach (var argument in new[] { "JM-C99X", string.Empty, "JM-X8DI" })
            {
                // An unknown reference, an empty string and a reference that is not a controller
                // all fall back to DefaultReference. So does an empty argument array, checked
                // below.
                Assert.Equal(StartProject.DefaultReference, StartProject.ControllerReference(new[] { argument }));
            }
            Assert.Equal(StartProject.DefaultReference, StartProject.ControllerReference(new string[0]));
        }

        [Fact]
        public void LoadingAProjectClearsTheProgramTreesSelectionAndUndoHistory()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            var workspace = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            var tree = new ProgramTreeController();
            // Adding a POU selects it and leaves an undoable step. The tree's TransactionManager
            // sees that step, so tree and workspace share one undo history.
            workspace.AddNewMastPou(LanguageType.IlLadder, -1);
            Assert.NotNull(workspace.SelectedPouController);
            Assert.True(tree.TransactionManager.CanUndo);

            // Loading an empty descriptor stands for opening a project. It has to clear both the
            // workspace selection and the undo history.
            SoMachineBasicContext.Instance.CurrentProject.Load(new ProjectDescriptor(), string.Empty);

            Assert.Null(workspace.SelectedPouController);
            Assert.False(tree.TransactionManager.CanUndo);
            // Leaves a fresh default project behind, because the context is shared with the other
            // tests.
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        /// <summary>The names of the services that part 002's code resolves through the locator.</summary>
        private static IEnumerable<string> ResolvedServiceNames()
        {
            // Walks up from the test assembly's folder until a directory that contains the part's
            // source folder is found.
            var root = new FileInfo(typeof(StartJobTests).Assembly.Location).Directory;
            while (!Directory.Exists(Path.Combine(root.FullName, "002_JaldeMexAutomationSoMachineBasic")))
            {
                root = root.Parent;
            }
            // Matches both GetInstance<T>( and GetInstance(typeof(T)). Group 1 or group 2 holds
            // the type name, which may include a namespace.
            var call = new Regex(@"GetInstance(?:<([\w.]+)>\(|\(typeof\(([\w.]+)\))");
            return Directory.GetFiles(Path.Combine(root.FullName, "002_JaldeMexAutomationSoMachineBasic"), "*.cs", SearchOption.AllDirectories)
                .Where(f => !f.Contains(Path.DirectorySeparatorChar + "obj" + Path.DirectorySeparatorChar))
                .SelectMany(f => call.Matches(File.ReadAllText(f)).Cast<Match>())
                .Select(m => (m.Groups[1].Success ? m.Groups[1].Value : m.Groups[2].Value).Split('.').Last())
                .Distinct().OrderBy(n => n);
        }

    }
}
