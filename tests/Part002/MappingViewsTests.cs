/*
 * Exercises the data logging assistant and the constants grid through the same controller, with a
 * project whose ladder reserves a timer and one data logging block. The constructor shows the data
 * logging grid so its row is selected. It also saves the memory type, which Dispose restores
 * because the constant test switches the controller to double words. Record addresses are checked
 * in the assistant before apply writes them to the block. An edit to a constant in one
 * representation updates the others and is applied through the memory edition command.
 */
using System;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.DataLogging;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.MemoryObjects;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, memory objects and function blocks: the system bits grid, the constants grid (ConstantObjectsView applies its edits through
    /// ApplyMemoryEditionCommand and follows MemoryObjectRepresentation), the data logging grid and its assistant (DataLoggingDataGrid opens
    /// DataLoggingAssistant on the row's DataLoggingAdvancedViewModel), through
    /// ProgramWorkspaceController, the base of the presenter the grids bind to; the motion task
    /// tables assistant's rules.
    /// </summary>
    public class MappingViewsTests : IDisposable
    {
        private readonly ISoMachineBasicContext _context;
        /// <summary>
        /// The data logging block reserved in the constructor; its RecordedObjects holds what the
        /// assistant writes on apply.
        /// </summary>
        private readonly DataLoggingBlock _block;
        private readonly ProgramWorkspaceController _controller;
        /// <summary>
        /// The memory type in effect at start, restored in Dispose.
        /// </summary>
        private readonly MemoryTypeEnum _memoryType;

        public MappingViewsTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew("JM-C16R");
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            _context.CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs[0].Symbol = "Start";
            _controller = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            // Single succeeds because the timer is not among FunctionBlocks, which leaves the data
            // logging block as the only entry.
            Use("%TM0", "%DATALOG0");
            _block = (DataLoggingBlock)_context.CurrentProject.SoftwareConfiguration.FunctionBlocks.Single();
            _memoryType = _controller.MemoryObjectRepresentation.MemoryType;
            // The data logging grid is shown here so each test starts with its row selected.
            _controller.SelectedProgramTreeItemType = ProgramTreeItemType.DataLogging;
            _controller.UpdateSelectedMappingType();
            _controller.UpdateDataObjectsViewModel();
        }

        public void Dispose()
        {
            // The memory type is restored before the project is replaced.
            _controller.SelectMemoryTypeCommandExecute(_memoryType);
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        /// <summary>
        /// Places the operands as contacts of a new MAST unit, as the editor does; the program
        /// check that change runs reserves their objects.
        /// </summary>
        private void Use(params string[] operands)
        {
            // Each call adds a separate MAST unit with one rung, and operand i goes in column i of
            // row 0.
            var ladder = (IlLadderController)_controller.GetPouController(_controller.AddNewMastPou(LanguageType.IlLadder, -1));
            ladder.AddNewRungCommandExecute();
            for (int i = 0; i < operands.Length; i++)
            {
                ladder.SelectedRung.AddNewElement(new LadderCell { Row = 0, Column = i, LadderProgramElement = new LadderProgramElement(ProgramElementTypes.LadderProgramInput), Connection = Connections.LeftConnected }, false).Descriptor = operands[i];
            }
        }

        [Fact]
        public void ADataLoggingRecordTakesKnownBitsAndWordsOnceAndIsWrittenOnApply()
        {
            var assistant = ((DataLoggingViewModel)_controller.SelectedDataObjectVm).DataLoggingAdvancedViewModel;
            // The assistant always offers the block's maximum number of record slots, and an empty
            // address leaves a slot unused.
            Assert.Equal(DataLoggingBlock.MaxRecordedObjects, assistant.Records.Count);

            // Only %I0.0 is accepted, and it takes the symbol Start set in the constructor. The
            // timer, %MW99 and the lowercase repeat of %I0.0 each carry an address error, so the
            // grid fails validation and apply is disabled.
            assistant.Records[0].Address = "%I0.0";
            assistant.Records[1].Address = "%TM0";
            assistant.Records[2].Address = "%MW99";
            assistant.Records[3].Address = "%i0.0";
            Assert.Equal("Start", assistant.Records[0].Symbol);
            Assert.False(assistant.ValidateGrid());
            Assert.Null(assistant.Records[0]["Address"]);
            Assert.All(assistant.Records.Skip(1).Take(3), r => Assert.NotNull(r["Address"]));
            Assert.False(assistant.ApplyAllCommand.CanExecute(null));

            // Clearing the three bad slots makes the grid valid, and apply writes only the filled
            // records.
            assistant.Records[1].Address = string.Empty;
            assistant.Records[2].Address = string.Empty;
            assistant.Records[3].Address = string.Empty;
            assistant.ApplyAllCommand.Execute(null);
            Assert.Equal(new[] { "%I0.0" }, _block.RecordedObjects);

            // Cancel restores the slots from the block rather than the last edit, and clears
            // IsDirty.
            assistant.Records[0].Address = string.Empty;
            assistant.CancelAllCommand.Execute(null);
            Assert.Equal("%I0.0", assistant.Records[0].Address);
            Assert.False(assistant.IsDirty);
        }

        [Fact]
        public void AConstantIsEditedInAnyRepresentationWithinItsSizeAndTheShownKindFollowsTheMemoryType()
        {
            var software = _context.CurrentProject.SoftwareConfiguration;
            // Using %KW0 and %KD0 reserves one constant word and one constant double word.
            Use("%KW0", "%KD0");
            _controller.SelectedProgramTreeItemType = ProgramTreeItemType.Constant;
            _controller.UpdateSelectedMappingType();
            _controller.UpdateDataObjectsViewModel();
            var row = (ConstantWordViewModel)_controller.SelectedDataObjectVm;

            // All representations edit the same value. FFFF reads as -1 in the signed decimal
            // view, and the characters AB set the binary view to their two bytes.
            row.HexaValue = "FFFF";
            Assert.Equal(-1, row.DecimalValue);
            row.AsciiValue = "AB";
            Assert.Equal("0100000101000010", row.BinaryValue);
            // 40000 leaves the command enabled, but the apply fails. MappingError is set and the
            // stored value stays 0.
            row.DecimalValue = 40000;
            Assert.True(_controller.ApplyMemoryEditionCommandCanExecute());
            _controller.ApplyMemoryEditionCommandExecute();
            Assert.NotNull(_controller.MappingError);
            Assert.Equal("0", software.ConstantWords[0].Value);

            // Hex 4142 is stored in decimal as 16706. StringValue shows the bytes in the opposite
            // order from AsciiValue, and with nothing pending the command is disabled.
            row.HexaValue = "4142";
            _controller.ApplyMemoryEditionCommandExecute();
            Assert.Equal("16706", software.ConstantWords[0].Value);
            Assert.Equal("BA", row.StringValue);
            Assert.False(_controller.ApplyMemoryEditionCommandCanExecute());

            // The handler records the last property raised on MemoryObjectRepresentation while the
            // memory type changes to double words.
            string changed = null;
            PropertyChangedEventHandler handler = (s, e) => changed = e.PropertyName;
            _controller.MemoryObjectRepresentation.PropertyChanged += handler;
            _controller.SelectMemoryTypeCommandExecute(MemoryTypeEnum.ConstantDoubleWords);
            _controller.MemoryObjectRepresentation.PropertyChanged -= handler;
            Assert.Equal("MemoryType", changed);
            // The selection moves to %KD0, where 40000 fits the larger size and the row stays
            // valid.
            Assert.Equal("%KD0", _controller.SelectedDataObjectVm.BaseObject.Address);
            ((ConstantWordViewModel)_controller.SelectedDataObjectVm).DecimalValue = 40000;
            Assert.True(_controller.SelectedDataObjectVm.IsValid);
        }
    }
}
