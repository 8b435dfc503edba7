/*
 * Exercises the mapping grids of ProgramWorkspaceController against a fresh project per test. Each
 * test reserves objects by placing operands in a ladder rung, shows a grid by tree item, then
 * edits the row view models and applies or cancels them. Show must come before Apply on the same
 * controller, since Apply works on the mapping type that Show selected and reports acceptance
 * through MappingError. The controller and the project context come from the shared service
 * locator, so Dispose resets the controller's selection, search text and connection flag and
 * replaces the project before the next test. The last test drives the drag-and-drop service on a
 * standalone contact.
 */
using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, memory, I/O and function-block objects: the mapping rows of ProgramWorkspaceController (the base of
    /// ProgramWorkspacePresenter, which the mapping grids bind to), memory allocation and instance
    /// numbering.
    /// </summary>
    public class MappingTests : IDisposable
    {
        private readonly ISoMachineBasicContext _context;
        private readonly ProgramWorkspaceController _controller;

        public MappingTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew("JM-C16R");
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            var cpu = _context.CurrentProject.HardwareConfiguration.Plc.Cpu;
            // Later tests rely on these two settings: timer rows past the first two may not use
            // the 1 ms base, and the second input's symbol blocks a duplicate.
            cpu.TechnicalConfiguration.NumberOf1MsTimerBase = 2;
            cpu.DigitalInputs[1].Symbol = "StartButton";
            // The controller comes from the locator and is cast to the concrete class so the tests
            // can reach its members.
            _controller = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
        }

        public void Dispose()
        {
            // The locator keeps the same controller between tests, so its state is cleared here.
            // The project is then replaced with the default reference, so no test sees another's
            // edits.
            _context.ApplicationContext.IsConnected = false;
            _controller.SelectedDataObjects.Clear();
            _controller.SearchText = null;
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        /// <summary>
        /// Places the operands as contacts of a new MAST unit, as the editor does; the program
        /// check that change runs reserves their objects.
        /// </summary>
        private void Use(params string[] operands)
        {
            // Each call adds its own MAST unit with one new rung, so repeated calls never edit an
            // earlier rung.
            var ladder = (IlLadderController)_controller.GetPouController(_controller.AddNewMastPou(LanguageType.IlLadder, -1));
            ladder.AddNewRungCommandExecute();
            for (int i = 0; i < operands.Length; i++)
            {
                // Operand i goes in column i of row 0, and its descriptor is set on the element
                // after it is added.
                ladder.SelectedRung.AddNewElement(new LadderCell { Row = 0, Column = i, LadderProgramElement = new LadderProgramElement(ProgramElementTypes.LadderProgramInput), Connection = Connections.LeftConnected }, false).Descriptor = operands[i];
            }
        }

        [Fact]
        public void MemoryBitsAreAllocatedFromTheUsedAddressesOrAForcedCount()
        {
            var software = _context.CurrentProject.SoftwareConfiguration;
            // The highest bit used is %M4, so bits %M0 to %M4 are listed. %TM1.Q reserves timers 0
            // and 1, and with no counter address the counters stay empty.
            _controller.MemoryAllocation.Allocate(new[] { "%M4", "%TM1.Q", "%MW3" });
            Show(ProgramTreeItemType.Bit);

            Assert.Equal(new[] { "%M0", "%M1", "%M2", "%M3", "%M4" }, _controller.AllDataObjectsVm.Select(r => r.BaseObject.Address));
            Assert.Equal(2, software.Timers.Count);
            Assert.Empty(software.Counters);

            // Shrinking keeps an object that holds a symbol, outside the allocation.
            software.MemoryBits[3].Symbol = "Kept";
            // In manual mode the forced count of 2 wins over the used %M4. The list still ends at
            // index 3, the bit holding a symbol, so Count is 4 and only indexes 0 and 1 are
            // allocated.
            software.MemoryBitsMemoryAllocation.Allocation = AllocationModeEnum.Manual;
            software.MemoryBitsMemoryAllocation.ForcedCount = 2;
            _controller.MemoryAllocation.Allocate(new[] { "%M4" });
            Assert.Equal(4, software.MemoryBits.Count);
            Assert.Equal(new[] { true, true, false, false }, software.MemoryBits.Select(m => m.IsAllocated));
        }

        [Fact]
        public void AnIoObjectSymbolIsAppliedOnlyWhenItIsAValidUnusedIdentifier()
        {
            Show(ProgramTreeItemType.DigitalInput);
            var row = (PlcObjectViewModel)_controller.SelectedDataObjectVm;
            Assert.Equal("%I0.0", row.Address);

            // The constructor gave the second input the symbol StartButton, so this name, which
            // differs only in case, is refused on apply.
            row.Symbol = "startbutton";
            Apply(false);
            // A symbol starting with a digit fails on the row itself, before any apply.
            row.Symbol = "1Motor";
            Assert.False(row.IsValid);
            row.Symbol = "Motor_1";
            Apply(true);
            // A successful apply writes the symbol to the entity and leaves no pending mapping
            // changes.
            Assert.Equal("Motor_1", _context.CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs[0].Symbol);
            Assert.False(_controller.HasMappingChanges);
        }

        [Fact]
        public void NetworkWordsFollowTheEthernetServicesAndOnlyReceivedWordsTakeAFallback()
        {
            // Enabling EtherNet/IP with an output assembly size of 3 yields three network words,
            // listed under the output assembly section.
            var ethernet = new EthernetEntity();
            ethernet.EthernetIpEntity.Enabled = true;
            ethernet.EthernetIpEntity.OutputAssemblySize = 3;
            _context.CurrentProject.HardwareConfiguration.Plc.Cpu.EthernetConfiguration = ethernet;
            Show(ProgramTreeItemType.OutputAssemblySection);
            Assert.Equal(new[] { "%IWE0", "%IWE1", "%IWE2" }, _controller.AllDataObjectsVm.Select(r => r.BaseObject.Address));

            var row = (NetworkWordViewModel)_controller.AllDataObjectsVm[2];
            // For this word a fallback of 40000 is refused and -5 is accepted. Each outcome is
            // read through MappingError.
            row.FallbackValue = 40000;
            Apply(false);
            row.FallbackValue = -5;
            Apply(true);

            // Shrinking the assembly to one word drops %IWE1. %IWE2, which was given a fallback,
            // stays listed but is no longer allocated.
            ethernet.EthernetIpEntity.OutputAssemblySize = 1;
            Show(ProgramTreeItemType.OutputAssemblySection);
            Assert.Equal(new[] { "%IWE0", "%IWE2" }, _controller.AllDataObjectsVm.Select(r => r.BaseObject.Address));
            Assert.False(_controller.AllDataObjectsVm[1].BaseObject.IsAllocated);

            Show(ProgramTreeItemType.InputAssemblySection);
            // Words under the input assembly section have no fallback, so setting one makes the
            // row invalid.
            var sent = (NetworkWordViewModel)_controller.AllDataObjectsVm[0];
            Assert.False(sent.HasFallback);
            sent.FallbackValue = 1;
            Assert.False(sent.IsValid);
        }

        [Fact]
        public void ATimersPresetAndBaseAreValidatedThenAppliedOrCancelled()
        {
            // Using %TM2 reserves timers 0 to 2, so row index 2 is %TM2. It is the first timer
            // past the two allowed the 1 ms base in the constructor.
            Use("%TM2");
            Show(ProgramTreeItemType.Timer);
            var timer = (TimerViewModel)_controller.AllDataObjectsVm[2];

            // The indexer returns a property's error text, so a non-null value means that field is
            // invalid.
            timer.Preset = 40000;
            Assert.NotNull(timer["Preset"]);
            timer.Preset = 150;
            timer.Base = TimerBase.OneMs;
            Assert.NotNull(timer["Base"]);
            // Apply with an invalid row fails and writes nothing, so the entity keeps its preset
            // of 0.
            Apply(false);
            Assert.Equal(0, _context.CurrentProject.SoftwareConfiguration.Timers[2].Preset);

            timer.Base = TimerBase.TenMs;
            Apply(true);
            var entity = _context.CurrentProject.SoftwareConfiguration.Timers[2];
            Assert.Equal(150, entity.Preset);
            Assert.Equal(TimerBase.TenMs, entity.Base);

            // A retentive TOF timer makes the row invalid. Cancel then reverts the rows of this
            // mapping type to the entity values and clears DeepDirty.
            timer.Type = TimerType.TOF;
            timer.Retentive = true;
            Assert.False(timer.IsValid);
            _controller.CancelAllCommandExecute(_controller.SelectedMappingType);
            Assert.Equal(TimerType.TON, timer.Type);
            Assert.False(timer.DeepDirty);

            // The first timers, within the controller's count, may count in 1 ms.
            var first = (TimerViewModel)_controller.AllDataObjectsVm[0];
            first.Base = TimerBase.OneMs;
            Assert.True(first.IsValid);
        }

        [Fact]
        public void APidsLimitsAreCheckedThenAppliedAndSentOnlineFromTheDigitalIoLevel()
        {
            var software = _context.CurrentProject.SoftwareConfiguration;
            // Using %PID0 reserves one PID, and its row is the one selected after Show.
            Use("%PID0");
            Show(ProgramTreeItemType.Pid);
            var pid = (PidViewModel)_controller.SelectedDataObjectVm;
            // A minimum above the maximum is refused. Raising the maximum to 9000 makes the pair
            // valid, and the setpoint is applied with it.
            pid.MinLimit = 5000;
            pid.MaxLimit = 4000;
            Apply(false);
            pid.MaxLimit = 9000;
            pid.Setpoint = 2500;
            Apply(true);
            Assert.Equal(9000, software.Pids[0].OutputMax);
            // After apply, the PID selection still holds the same row object rather than a rebuilt
            // one.
            Assert.Same(pid, _controller.SelectedPidVm);

            // Online, the settings are sent only from the digital I/O level on.
            _context.ApplicationContext.IsConnected = true;
            _context.CurrentProject.ManagementLevel = ManagementLevel.GlobalLevel;
            // While connected, GlobalLevel does not allow sending the change online, but
            // DigitalIOLevel does.
            Assert.False(_controller.CanSendConfigurationModificationOnline());
            _context.CurrentProject.ManagementLevel = ManagementLevel.DigitalIOLevel;
            Assert.True(_controller.CanSendConfigurationModificationOnline());
        }

        [Fact]
        public void AnEnabledScheduleBlockNeedsRealDatesADayAndAnOutputBit()
        {
            Use("%SCH0");
            Show(ProgramTreeItemType.ScheduleBlock);
            var block = (ScheduleBlockViewModel)_controller.SelectedDataObjectVm;
            // An enabled block is checked in steps. 30 February is refused; 29 February passes the
            // date check, but the block still fails with no day and no output bit.
            block.Enabled = true;
            block.StartMonth = 2;
            block.StartDay = 30;
            Apply(false);
            block.StartDay = 29;
            Apply(false);
            block.Monday = true;
            block.OutputBit = "%Q0.2";
            Apply(true);
            var entity = _context.CurrentProject.SoftwareConfiguration.ScheduleBlocks[0];
            // Monday alone is stored as 2 in Days, and the output bit is written as typed.
            Assert.Equal(2, entity.Days);
            Assert.Equal("%Q0.2", entity.Output);
        }

        [Fact]
        public void ATimersConfigurationIsCopiedToTheSelectedTimersAsEdits()
        {
            // Using %TM3 and %C0 gives four timer rows and one counter. rows[1] is %TM1, the
            // source of the copy.
            Use("%TM3", "%C0");
            Show(ProgramTreeItemType.Timer);
            var rows = _controller.AllDataObjectsVm.Cast<TimerViewModel>().ToList();
            rows[1].Preset = 25;
            rows[1].Type = TimerType.TP;
            rows[1].Symbol = "PUMP_DELAY";
            Apply(true);

            // Copy needs a selected row. Once the selection is cleared, paste has no target and
            // cannot execute.
            _controller.SelectedDataObjects.Add(rows[1]);
            Assert.True(_controller.CopyFunctionBlockConfigurationCanExecute());
            // The grid's menu opened on the symbol cell searches the symbol.
            _controller.SearchText = "PUMP_DELAY";
            _controller.CopyFunctionBlockConfigurationExecute();
            _controller.SelectedDataObjects.Clear();
            Assert.False(_controller.PasteFunctionBlockConfigurationCanExecute());

            _controller.SelectedDataObjects.Add(rows[2]);
            _controller.SelectedDataObjects.Add(rows[3]);
            // Pasting onto rows 2 and 3 only edits those rows, so the entity keeps preset 0 until
            // apply. After apply, timers 1 to 3 share type TP and %TM3 has preset 25.
            _controller.PasteFunctionBlockConfigurationExecute();
            Assert.True(_controller.HasMappingChanges);
            Assert.Equal(0, _context.CurrentProject.SoftwareConfiguration.Timers[3].Preset);
            Apply(true);
            Assert.All(_context.CurrentProject.SoftwareConfiguration.Timers.Skip(1), t => Assert.Equal(TimerType.TP, t.Type));
            Assert.Equal(25, _context.CurrentProject.SoftwareConfiguration.Timers[3].Preset);

            // A counter row takes no timer settings.
            Assert.False(new CounterViewModel(_context.CurrentProject.SoftwareConfiguration.Counters[0]).CopyConfigurationFrom(rows[1]));
        }

        [Fact]
        public void ACommunicationBlocksParametersAreCheckedAgainstTheirRangesAndApplied()
        {
            var blocks = _context.CurrentProject.SoftwareConfiguration.FunctionBlocks;
            // Only the READ_VAR blocks are listed under this tree item, so %WRITE_VAR0 is reserved
            // but absent from this grid.
            Use("%READ_VAR0", "%WRITE_VAR0", "%READ_VAR1");
            Show(ProgramTreeItemType.ReadVarBasicConfiguration);
            Assert.Equal(new[] { "%READ_VAR0", "%READ_VAR1" }, _controller.AllDataObjectsVm.Select(r => r.BaseObject.Address));

            var row = (VarBasicViewModel)_controller.AllDataObjectsVm[0];
            // Quantity 200 and the single coil object type each carry an error. With 20 and IW the
            // apply succeeds, the parameter holds 20 and the block no longer matches its defaults.
            row.Quantity = 200;
            row.ObjType = FBComObjTypeParameterEnums.SingleCoil;
            Assert.NotNull(row["Quantity"]);
            Assert.NotNull(row["ObjType"]);
            Apply(false);
            row.Quantity = 20;
            row.ObjType = FBComObjTypeParameterEnums.IW;
            Apply(true);
            Assert.Equal(20, ((ReadVarBasic)blocks[0]).GetParameter("Quantity").Value);
            Assert.False(((ReadVarBasic)blocks[0]).IsObjectByDefault());
        }

        [Fact]
        public void ADraggedBitPreviewsOnAContactAndIsKeptOnlyWhenDropped()
        {
            var service = new DragAndDropService();
            // The drop target is a standalone contact view model reading %I0.0, built with null as
            // its second argument.
            var contact = new DeviceBasedLadderElementViewModel(new LadderEntity { ElementType = ProgramElementTypes.ContactNo, Descriptor = "%I0.0" }, null);
            // Dragging %TM4 is flagged as a function block. Previewing %MW3 on a contact is
            // refused, and the state becomes CannotDrag.
            service.InitializeDragObject("%TM4");
            Assert.True(service.IsDraggingFunctionBlock);
            service.InitializeDragObject("%MW3");
            service.BeginPreviewDropConfiguration(contact);
            Assert.Equal(DragAndDropState.CannotDrag, service.DragAndDropState);

            // The preview writes %M7 onto the contact, and ending it without accepting puts %I0.0
            // back.
            service.InitializeDragObject("%M7");
            service.BeginPreviewDropConfiguration(contact);
            Assert.Equal("%M7", contact.Descriptor);
            service.EndPreviewDropConfiguration(false);
            Assert.Equal("%I0.0", contact.Descriptor);

            // An accepted preview survives commit, and commit clears the dragged address.
            service.BeginPreviewDropConfiguration(contact);
            service.EndPreviewDropConfiguration(true);
            service.CommitDropConfiguration(Guid.NewGuid());
            Assert.Equal("%M7", contact.Descriptor);
            Assert.Null(service.DraggedAddress);
        }

        /// <summary>
        /// The order matters: the mapping type is derived from the tree item, and the rows are
        /// rebuilt for that mapping type.
        /// </summary>
        private void Show(ProgramTreeItemType treeItem)
        {
            _controller.SelectedProgramTreeItemType = treeItem;
            _controller.UpdateSelectedMappingType();
            _controller.UpdateDataObjectsViewModel();
        }

        /// <summary>
        /// Applies every row of the current mapping type, then asserts that acceptance matches a
        /// null MappingError.
        /// </summary>
        private void Apply(bool accepted)
        {
            _controller.ApplyAllCommandExecute(_controller.SelectedMappingType);
            Assert.Equal(accepted, _controller.MappingError == null);
        }
    }
}
