/*
 * Checks that Context.PlcObjects returns the very instances the project's software and hardware
 * configuration hold. This holds whether the ladder, a watch-list line or the element properties
 * panel asks. It also checks that constants imported from a file, edited in the grid and reset all
 * act on a single store. The constructor saves the constant import/export settings and creates a
 * temporary folder. Dispose hides the properties panel, closes every displayed view, restores
 * those settings, recreates the default project and deletes the folder, because the workspace
 * controller and the context outlive a test.
 */
using System;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002: the objects that the program allocates and the hardware holds are the
    /// ones that Context.PlcObjects finds for the ladder, the watch lists and the element
    /// properties, and the constants have one store for import, grid and
    /// export; on the services and the new project of the start.
    /// </summary>
    public class PlcObjectsRegistryTests : IDisposable
    {
        private readonly ISoMachineBasicContext _context;
        private readonly ProgramWorkspaceController _workspace;
        /// <summary>
        /// A unique temporary folder per test instance, so runs cannot read each other's CSV files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "registry-" + Guid.NewGuid().ToString("N"));
        private readonly ConstantExportType _exportType;
        private readonly string _exportDirectory;
        private readonly string _importFilePath;

        public PlcObjectsRegistryTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            _workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            // Saved so that Dispose can put back the settings the import test overwrites.
            _exportType = _workspace.ConstantImportExportController.ExportType;
            _exportDirectory = _workspace.ConstantImportExportController.ExportDirectory;
            _importFilePath = _workspace.ConstantImportExportController.ImportFilePath;
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            _workspace.ElementPropertiesController.UpdateVisibility(false);
            // Always closes the first view ("0") and repeats until none is left.
            while (_workspace.DisplayedViewCount > 0)
            {
                _workspace.CloseViewCommandExecute("0");
            }
            _workspace.ConstantImportExportController.ExportType = _exportType;
            _workspace.ConstantImportExportController.ExportDirectory = _exportDirectory;
            _workspace.ConstantImportExportController.ImportFilePath = _importFilePath;
            StartProject.CreateNew(StartProject.DefaultReference);
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void ObjectsAllocatedByTheProgramCheckAreFoundByTheLadderTheWatchListAndTheElementProperties()
        {
            var software = _context.CurrentProject.SoftwareConfiguration;
            var pou = _workspace.AddNewMastPou(LanguageType.IlLadder, -1);
            var ladder = (IlLadderController)_workspace.GetPouController(pou);
            _workspace.OpenPou(pou);
            ladder.AddNewRungCommandExecute();
            // Contact at column 0, timer block at 1, coil at 10, word-bit contact at 6 and a
            // closed contact at 7.
            var contact = Place(ladder, ProgramElementTypes.LadderProgramInput, 0, "%M3");
            var timer = Place(ladder, ProgramElementTypes.TimerFunctionBlock, 1, "%TM1");
            // The lower-case %tm1.q resolves to the timer object itself, the same instance as the
            // block.
            var output = Place(ladder, ProgramElementTypes.Coil, 10, "%tm1.q");
            // A bit of a word resolves to the word %MW5.
            var wordBit = Place(ladder, ProgramElementTypes.LadderProgramInput, 6, "%MW5:X2");
            // %XY7 matches no object. Its check posts the only debug message asserted below.
            var unknown = Place(ladder, ProgramElementTypes.LadderProgramInputClosed, 7, "%XY7");
            // Adds a watch list through the tree controller. The workspace's WatchListController
            // then holds it as SelectedWatchList.
            new ProgramTreeController().AddNewWatchListCommandExecute();
            var watchLists = _workspace.WatchListController;
            watchLists.AddNewObjectToWatchListCommandExecute("%M3", null);
            var line = watchLists.SelectedWatchList.WatchListItemsViewModel.Single();
            var messages = ServiceLocator.Current.GetInstance<IDebugMessageService>();

            Assert.Same(software.MemoryBits[3], contact.BaseObject);
            Assert.Same(software.Timers[1], timer.BaseObject);
            Assert.Same(software.Timers[1], output.BaseObject);
            Assert.Same(software.MemoryWords[5], wordBit.BaseObject);
            Assert.Equal("'%XY7' is not an object of the project.", Assert.Single(messages.Messages).Text);
            Assert.True(line.IsValid);
            Assert.Same(software.MemoryBits[3], line.BaseObject);

            contact.IsSelected = true;
            // The panel is made visible before the command, so that showing properties opens the
            // AddDdtEntityView view and points it at memory bit 3.
            _workspace.ElementPropertiesController.UpdateVisibility(true);
            _workspace.ShowElementPropertiesFromLadderCommandExecute();
            Assert.Contains(_workspace.DisplayedViews, v => v.Item1 == WorkspaceViewType.AddDdtEntityView);
            Assert.Same(software.MemoryBits[3], _workspace.ElementPropertiesController.Element);
            Assert.Equal("%M3", _workspace.ElementPropertiesController.Results[0].BaseObjectAddress);
            contact.IsSelected = false;
            unknown.IsSelected = true;
            // For the element whose operand matches no object, the panel's Element becomes null.
            _workspace.ShowElementPropertiesFromLadderCommandExecute();
            Assert.Null(_workspace.ElementPropertiesController.Element);

            // A project loaded or a controller set is what the registry reads next.
            _context.CurrentProject.Load(new ProjectDescriptor { Name = "Other" }, "other.smbp");
            // After loading another project, the contact's BaseObject is null.
            Assert.Null(contact.BaseObject);
            new HardwareConfigurationController().SetController("JM-C16R");
            // After SetController, a lower-case lookup returns the new CPU's digital input 8
            // itself.
            Assert.Same(_context.CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs[8], _context.PlcObjects.GetPlcObject("%i0.8", false, false));
        }

        [Fact]
        public void AnImportedConstantIsShownByTheGridAndTheGridEditIsWhatTheProjectHolds()
        {
            var constants = _workspace.ConstantImportExportController;
            var file = Path.Combine(_folder, "in.csv");
            // One line in address;value form, which the import reads into constant word 0.
            File.WriteAllLines(file, new[] { "%KW0;42" });
            constants.ImportFilePath = file;
            constants.ImportConstantCommandExecute();

            // These three calls select the constant-word mapping and rebuild the grid rows. Single
            // requires that only the imported constant is listed.
            _workspace.SelectedProgramTreeItemType = ProgramTreeItemType.ConstantWords;
            _workspace.UpdateSelectedMappingType();
            _workspace.UpdateDataObjectsViewModel();
            var row = (ConstantWordViewModel)_workspace.AllDataObjectsVm.Single();
            Assert.Equal("42", row.Value);
            Assert.Same(row.BaseObject, _context.PlcObjects.GetPlcObject("%KW0", false, false));

            // The edit stays in the row until ApplyMemoryEditionCommandExecute writes it to the
            // project.
            row.DecimalValue = 99;
            _workspace.ApplyMemoryEditionCommandExecute();
            Assert.Equal("99", _context.CurrentProject.SoftwareConfiguration.ConstantWords[0].Value);

            // Kept before the reset, because afterwards the project no longer lists it.
            var constant = (ConstantWord)row.BaseObject;
            _workspace.ResetConstantsCommandExecute();
            // Reset, the constant the program doesn't use is left out by the check the reset runs.
            Assert.True(constant.IsObjectByDefault());
            Assert.DoesNotContain(constant, _context.CurrentProject.SoftwareConfiguration.ConstantWords);
        }

        private static DeviceBasedLadderElementViewModel Place(IlLadderController ladder, ProgramElementTypes tool, int column, string operand)
        {
            // Sets the controller's tool and places it in row 0 at the given column. The cast
            // fails for elements whose view model is not device-based.
            ladder.SelectedTool = new LadderProgramElement(tool);
            var element = ladder.SelectedRung.AddNewElement(new LadderCell
            {
                Row = 0, Column = column, LadderProgramElement = ladder.SelectedTool, Connection = Connections.LeftConnected
            }, false);
            element.Descriptor = operand;
            return (DeviceBasedLadderElementViewModel)element;
        }
    }
}
