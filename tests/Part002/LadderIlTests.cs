/*
 * Tests of the Ladder and IL editors of one POU, driven through the same controller calls the
 * workspace and the ladder panel make. Each test starts from a fresh project whose first MAST POU
 * is opened by the program workspace controller, and ends by making the project again. Elements
 * are placed with Place and IL is entered with InstructionLineTyper. Results are read back through
 * the rung's LadderElements and InstructionLines, and undo is checked through the shared
 * transaction manager. Languages[0] is Ladder and Languages[1] is IL, as the IsLadderSelected
 * checks after each conversion show.
 */
using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, the Ladder editor and the IL editor (IL/Ladder conversion), through
    /// IlLadderController and RungController as the program workspace presenter and the
    /// ladder panel call them.
    /// </summary>
    public class LadderIlTests : IDisposable
    {
        /// <summary>
        /// The manager every edit in these tests is recorded in, so Undo here reverses the latest
        /// controller or rung change.
        /// </summary>
        private readonly ITransactionManager _transactions;
        private readonly IlLadderPou _pou;
        private readonly IlLadderController _controller;

        /// <summary>The editor of the MAST POU of the start's new project, as the workspace opens it.</summary>
        public LadderIlTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            _transactions = ServiceLocator.Current.GetInstance<ITransactionManager>();
            // The cast holds because the workspace hands this POU to GetPouController, which
            // returns an IlLadderController for it.
            _pou = (IlLadderPou)SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous[0];
            _controller = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().GetPouController(_pou);
        }

        public void Dispose()
        {
            // Making the project again drops the rungs, objects and undo history this test created
            // before the next test runs.
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        /// <summary>
        /// Places one element as the ladder panel does: selects the tool, adds a left-connected
        /// cell at (row, column), then types its operand. The test at 245 shows that typing the
        /// operand is a rung change of its own. Connectors pass null for the operand.
        /// </summary>
        private void Place(ProgramElementTypes tool, int row, int column, string operand)
        {
            _controller.SelectedTool = new LadderProgramElement(tool);
            var element = _controller.SelectedRung.AddNewElement(new LadderCell
            {
                Row = row, Column = column, LadderProgramElement = _controller.SelectedTool, Connection = Connections.LeftConnected
            }, false);
            element.Descriptor = operand;
        }

        private string[] Il(RungController rung)
        {
            // The IL text of the rung, one entry per instruction line in rung order.
            return rung.InstructionLines.Select(l => l.InstText).ToArray();
        }

        [Fact]
        public void LadderRungWithContactAndCoilConvertsToIlAndBackAndUndoes()
        {
            // A new project's POU has one rung, and it is selected.
            var rung = _controller.SelectedRung;
            Place(ProgramElementTypes.LadderProgramInput, 0, 0, "%I0.0");
            Place(ProgramElementTypes.LadderProgramInputClosed, 0, 1, "%I0.1");
            Place(ProgramElementTypes.LadderProgramOutputCoil, 0, 10, "%Q0.0");
            for (int c = 2; c < 10; c++) Place(ProgramElementTypes.HorizontalConnector, 0, c, null);
            Assert.Same(_pou.RungEntities.Single(), rung.Entity);
            // Three placed elements plus the eight connectors of columns 2 to 9 give the count of
            // 11.
            Assert.Equal(11, rung.Entity.LadderElements.Count);

            // The contact on %I0.0 becomes LD, the closed contact ANDN and the coil ST. The
            // connectors leave no IL line, and the ladder view is emptied.
            _controller.ConvertSelectedPouExecute(RungController.Languages[1], true);
            Assert.False(rung.IsLadderSelected);
            Assert.Equal(new[] { "LD %I0.0", "ANDN %I0.1", "ST %Q0.0" }, Il(rung));
            Assert.Empty(rung.LadderElements);

            _controller.ConvertSelectedPouExecute(RungController.Languages[0], true);
            Assert.True(rung.IsLadderSelected);
            var contacts = rung.LadderElements.Where(e => e.IsContact).OrderBy(e => e.Column).ToList();
            // Back in Ladder the contacts come as ContactNo and ContactNa, not as the input types
            // Place used, and the coil keeps column 10.
            Assert.Equal(new[] { ProgramElementTypes.ContactNo, ProgramElementTypes.ContactNa }, contacts.Select(e => e.ElementType).ToArray());
            var coil = rung.LadderElements.Single(e => e.IsCoil);
            Assert.Equal("%Q0.0", coil.Descriptor);
            Assert.Equal(10, coil.Column);

            // Two undos reverse the two conversions, so column 1 again holds the element type
            // Place put there.
            _transactions.Undo();
            _transactions.Undo();
            Assert.True(rung.IsLadderSelected);
            Assert.Equal(ProgramElementTypes.LadderProgramInputClosed, rung.LadderElements.Single(e => e.Column == 1).ElementType);
            // The third undo takes the count from 11 to 10, so it removes the connector placed
            // last.
            _transactions.Undo();
            Assert.Equal(10, rung.LadderElements.Count);
        }

        [Fact]
        public void IlWithBranchesAndParallelCoilsRoundTrips()
        {
            var rung = _controller.SelectedRung;
            rung.Convert(RungController.Languages[1]);
            // OR puts %M1 on a parallel row, AND( ... ORF ... ) makes a nested branch, ST and R
            // are two coils on the same network, and LDR starts a second network ending in S.
            string[] program = { "LD %I0.0", "OR %M1", "ANDN %I0.2", "AND( %I0.3", "ORF %I0.4", ")", "ST %Q0.0", "R %Q0.1", "LDR %I0.5", "S %Q0.2" };
            InstructionLineTyper.Type(_controller, rung, program);
            Assert.Equal(program, Il(rung));

            Assert.True(rung.Convert(RungController.Languages[0]));
            var ladder = rung.LadderElements;
            // The OR operand sits in row 1, column 0, and connects upward to the LD contact in row
            // 0.
            Assert.Contains(ladder, e => e.Row == 1 && e.Column == 0 && e.Descriptor == "%M1" && (e.Connections & Connections.Top) != 0);
            Assert.Equal(2, ladder.Count(e => e.IsCoil && e.Row < 2));
            Assert.Contains(ladder, e => e.ElementType == ProgramElementTypes.SetCoil && e.Row == 2);

            // Converting back must give the same ten lines, so nothing of the program is lost
            // between the two languages.
            Assert.True(rung.Convert(RungController.Languages[1]));
            Assert.Equal(program, Il(rung));
        }

        [Fact]
        public void RungsThatCannotBeConvertedStayAsTheyAre()
        {
            var rung = _controller.SelectedRung;
            Place(ProgramElementTypes.LadderProgramInput, 0, 0, "%I0.0");
            Place(ProgramElementTypes.TimerFunctionBlock, 0, 1, "%TM0");
            Place(ProgramElementTypes.Coil, 0, 10, "%Q0.0");
            // A timer block has no IL form here, so the command is disabled. Running it anyway, as
            // at 160, leaves all three elements in Ladder.
            Assert.False(_controller.ConvertSelectedPouCanExecute(RungController.Languages[1]));
            _controller.ConvertSelectedPouExecute(RungController.Languages[1], true);
            Assert.True(rung.IsLadderSelected);
            Assert.Equal(3, rung.LadderElements.Count);

            rung.LadderElements.Single(e => e.IsFunctionBlock).IsSelected = true;
            _controller.DeleteSelectedLadderItemsExecute();
            // With the block deleted, only the contact at column 0 and the coil at column 10
            // remain, with empty cells between them, and conversion still fails.
            Assert.False(rung.Convert(RungController.Languages[1]));

            // An unclosed AND( and a lone LD with no output both give null rather than a partial
            // ladder.
            Assert.Null(LadderIlConverter.ToLadder(new[] { "LD %I0.0", "AND( %I0.1", "ST %Q0.0" }, 11));
            Assert.Null(LadderIlConverter.ToLadder(new[] { "LD %I0.0" }, 11));
        }

        [Fact]
        public void DeletingRungsAndIlLinesIsUndoneAndTheGridKeepsItsElements()
        {
            var first = _controller.SelectedRung;
            Place(ProgramElementTypes.Coil, 0, 12, "%Q0.0");
            // A new rung becomes the selected rung, so second is the one just added.
            _controller.AddNewRungCommandExecute();
            var second = _controller.SelectedRung;
            second.Convert(RungController.Languages[1]);
            InstructionLineTyper.Type(_controller, second, new[] { "LD %I0.0", "ST %Q0.1" });

            // Reducing is refused from the starting width. Two increases reach 13, and the reduce
            // that follows leaves 13 while the coil occupies column 12.
            Assert.False(_controller.ReduceColumnCountCanExecute());
            _controller.IncreaseColumnCountExecute();
            _controller.IncreaseColumnCountExecute();
            Assert.Equal(13, _controller.ColumnCount);
            _controller.ReduceColumnCountExecute();
            Assert.Equal(13, _controller.ColumnCount);

            _controller.UnSelectAllInstructionsLines();
            second.SelectIlLine(0, true);
            _controller.DeleteInstructions();
            Assert.Equal(new[] { "ST %Q0.1" }, Il(second));
            _transactions.Undo();
            Assert.Equal(new[] { "LD %I0.0", "ST %Q0.1" }, Il(second));

            // As a shift-click selects the clicked rung: the rungs selected before stay selected.
            _controller.SelectRung(first, false, true);
            // Both rungs are selected at this point, so the delete empties the controller's rungs
            // and the POU's entities. The undo restores both in their order, with RungIndex 0 and
            // 1.
            _controller.DeleteSelectedRungCommandExecute();
            Assert.Empty(_controller.Rungs);
            Assert.Empty(_pou.RungEntities);
            _transactions.Undo();
            Assert.Equal(new[] { first, second }, _controller.Rungs);
            Assert.Equal(new[] { 0, 1 }, _pou.RungEntities.Select(r => r.RungIndex));
        }

        [Fact]
        public void LadderSettings_ShortcutSetAndGridFromSystemSettings()
        {
            // The settings are the user's: the page reads them from the user data when it is made.
            string savedSet = UserDataHelper.Retrieve("LadderShortcutSet", "SoMachine");
            // Both saved values are kept so the finally block can write them back.
            string savedGrid = UserDataHelper.Retrieve("LadderGridVisible", bool.TrueString);
            UserDataHelper.Store("LadderGridVisible", bool.TrueString);
            // Building the controller once with a shown grid, before subscribing, makes the grid's
            // first change the move to hidden.
            new SystemSettingsController();
            int gridChanges = 0;
            EventHandler onGrid = (s, e) => gridChanges++;
            LadderSettings.GridLinesStyleChanged += onGrid;
            try
            {
                UserDataHelper.Store("LadderShortcutSet", "Melsoft");
                UserDataHelper.Store("LadderGridVisible", bool.FalseString);
                new SystemSettingsController();

                Assert.Same(DefaultShortcutSets.MelsoftShortcutSet, LadderSettings.ShortcutSet);
                Assert.Equal(GridLinesStyle.None, LadderSettings.GridLinesStyle);
                // Hiding the grid raised the style event once. Showing it again at 230 raises the
                // second event, which 233 counts.
                Assert.Equal(1, gridChanges);

                // An unknown set name falls back to the default set; a shown grid gets its style back.
                UserDataHelper.Store("LadderShortcutSet", "Unknown");
                UserDataHelper.Store("LadderGridVisible", bool.TrueString);
                new SystemSettingsController();
                Assert.Same(DefaultShortcutSets.SoMachineShortcutSet, LadderSettings.ShortcutSet);
                Assert.Equal(GridLinesStyle.Dot, LadderSettings.GridLinesStyle);
                Assert.Equal(2, gridChanges);
            }
            finally
            {
                // The user's own settings file: the test leaves it as it found it.
                UserDataHelper.Store("LadderShortcutSet", savedSet);
                UserDataHelper.Store("LadderGridVisible", savedGrid);
                // Building the controller again applies the restored values. The handler is still
                // attached then, but the counts were already checked.
                new SystemSettingsController();
                LadderSettings.GridLinesStyleChanged -= onGrid;
            }
        }

        [Fact]
        public void ContactOperand_ResolvedToProjectObject()
        {
            var software = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration;
            // The operand typed is one change of the rung: the program check it runs allocates %M3.
            Place(ProgramElementTypes.LadderProgramInput, 0, 0, "%m3");
            var contact = Assert.IsType<LadderContactOrCoilViewModel>(_controller.SelectedRung.LadderElements.Single(e => e.IsContact));
            var bit = software.MemoryBits[3];
            Assert.True(bit.IsAllocated);
            Assert.Same(bit, contact.BaseObject);
            Assert.Equal(DeviceBasedLadderElementValidationStates.Valid, contact.ValidationState);
            bit.Symbol = "PUMP";
            // The symbol was set in capitals and is found in lower case, so the lookup ignores
            // case.
            Assert.True(SoMachineBasicContext.Instance.PlcObjects.ContainsSymbol("pump"));

            contact.Descriptor = "%I0.99";
            Assert.Equal(DeviceBasedLadderElementValidationStates.UnknownObject, contact.ValidationState);
            _transactions.Undo();
            // Undo restores the text exactly as it was typed, lower case included.
            Assert.Equal("%m3", contact.Descriptor);
            // A descriptor of one space counts as empty.
            contact.Descriptor = " ";
            Assert.Equal(DeviceBasedLadderElementValidationStates.EmptyDescriptor, contact.ValidationState);
        }

        [Fact]
        public void IlLineSplit_KeepsEscapedSeparatorsInStrings()
        {
            // The '$!' inside the quoted string must not split it. After the split on '!',
            // ConvertBackTwoCharsIntoGuid maps the parts back, so "'a$!b'" stays one operand.
            var converted = "LD!'a$!b'".ConvertTwoCharsIntoGuid(false);
            var parts = converted.Instruction.Split(new[] { '!' }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(new[] { "LD", "'a$!b'" }, converted.ConvertedExpression.ConvertBackTwoCharsIntoGuid(parts));
            Assert.True("'a$!b'".IsStrings());
            Assert.True("16#1F".IsHexadecimal());
            // G is not a hexadecimal digit, so the 16# form is rejected.
            Assert.False("16#1G".IsHexadecimal());
        }

        [Fact]
        public void RungHeight_FollowsRowsUsedAndSelection()
        {
            var rung = _controller.SelectedRung;
            int heightChanges = 0, rowsAdded = 0, columnsAdded = 0;
            rung.LadderPanelHeightChanged += (s, e) => heightChanges++;
            rung.RowAdded += (s, e) => rowsAdded++;
            rung.NewColumnAdded += (s, e) => columnsAdded++;
            // An empty rung shows MinLadderRows rows of CellHeight under the fixed part of the
            // rung.
            Assert.Equal(RungSettings.RungSizeWithoutLadderOrIL + RungController.MinLadderRows * LadderSettings.CellHeight, rung.RungHeight);

            Place(ProgramElementTypes.LadderProgramInput, 3, 0, "%I0.0");
            Assert.Equal(1, rowsAdded);
            // With an element in row 3, rows 0 to 3 are used. The selected rung then shows 5 rows,
            // one more than the four used.
            rung.UpdateRungHeight(false, true);
            Assert.Equal(RungSettings.RungSizeWithoutLadderOrIL + 5 * LadderSettings.CellHeight, rung.RungHeight);

            // Leaving the rung keeps its rows until a decrease is allowed.
            rung.UpdateRungHeight(false, false);
            Assert.Equal(RungSettings.RungSizeWithoutLadderOrIL + 5 * LadderSettings.CellHeight, rung.RungHeight);
            rung.UpdateRungHeight(true, false);
            Assert.Equal(RungSettings.RungSizeWithoutLadderOrIL + 4 * LadderSettings.CellHeight, rung.RungHeight);
            Assert.Equal(2, heightChanges);

            _controller.IncreaseColumnCountExecute();
            Assert.Equal(1, columnsAdded);
        }

        [Fact]
        public void MonitoredOperands_AreThoseOfTheVisibleRowsOrLines()
        {
            var rung = _controller.SelectedRung;
            Place(ProgramElementTypes.LadderProgramInput, 0, 0, "%I0.0");
            Place(ProgramElementTypes.LadderProgramInput, 2, 0, "%I0.2");
            Place(ProgramElementTypes.LadderProgramOutputCoil, 2, 10, "%Q0.0");

            // The arguments are the first row and the row count, so rows 1 and 2 give %I0.2 and
            // %Q0.0, and row 0 alone gives %I0.0.
            rung.UpdateMonitoredDescriptors(1, 2);
            Assert.Equal(new[] { "%I0.2", "%Q0.0" }, rung.MonitoredDescriptors.OrderBy(d => d));
            rung.UpdateMonitoredDescriptors(0, 1);
            Assert.Equal(new[] { "%I0.0" }, rung.MonitoredDescriptors);

            _controller.AddNewRungCommandExecute();
            var il = _controller.SelectedRung;
            il.Convert(RungController.Languages[1]);
            InstructionLineTyper.Type(_controller, il, new[] { "LD %M1", "ADD %MW0 16#0F", "ST %Q0.1" });
            il.UpdateMonitoredDescriptors(il.InstructionLines[1].SerialNumber, 2);
            Assert.Equal(new[] { "%MW0", "%Q0.1" }, il.MonitoredDescriptors.OrderBy(d => d));

            il.StopMonitoring();
            Assert.Empty(il.MonitoredDescriptors);
        }

        [Fact]
        public void BranchMode_ClosingLinkShownThenKept_AndMovesStayInGrid()
        {
            var rung = _controller.SelectedRung;
            Place(ProgramElementTypes.LadderProgramInput, 0, 0, "%I0.0");
            _controller.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramInput);
            // Passing true with an upper connection at row 1 adds a contact in parallel with the
            // one in row 0.
            var parallel = rung.AddNewElement(new LadderCell
            {
                Row = 1, Column = 0, LadderProgramElement = _controller.SelectedTool, Connection = Connections.LeftConnected | Connections.UpperConnected
            }, true);

            // The closing link is added floating, in the parallel element's row, at the column
            // just past its width.
            rung.UpdateBranch(parallel);
            var link = rung.LadderElements.Single(e => e.ElementType == ProgramElementTypes.LadderProgramVerticalLink);
            Assert.True(link.IsFloating);
            Assert.Equal(1, link.Row);
            Assert.Equal(parallel.Width, link.Column);

            // A settled element is in the way one row up, not in the grid's last row.
            Assert.False(rung.LadderElements.IsMoveValid(parallel, 0, -1, 4, _controller.ColumnCount));
            Assert.False(rung.LadderElements.IsMoveValid(parallel, 0, 3, 4, _controller.ColumnCount));
            Assert.True(rung.LadderElements.IsMoveValid(parallel, 0, 2, 4, _controller.ColumnCount));

            // Validating the element and then the branch settles the link, and one undo removes it
            // again.
            rung.ValidateElement(parallel);
            rung.ValidateBranchingItem();
            Assert.False(link.IsFloating);
            Assert.Contains(link, rung.LadderElements);
            _transactions.Undo();
            Assert.DoesNotContain(link, rung.LadderElements);

            _controller.AddNewRungCommandExecute();
            var other = _controller.SelectedRung;
            // The element leaves the source rung and arrives floating in the target, with the same
            // entity Id.
            var moved = other.MoveLadderElementBetweenRung(rung, parallel);
            Assert.DoesNotContain(parallel, rung.LadderElements);
            Assert.True(moved.IsFloating);
            Assert.Equal(parallel.Entity.Id, moved.Entity.Id);
        }

        /// <summary>
        /// Types IL lines the way the IL editor does: a rung with no line gets one from its IL
        /// menu (its InsertNewLineCommand), Enter opens a new line after the edited one, the line box
        /// writes its text.
        /// </summary>
        private static class InstructionLineTyper
        {
            /// <summary>
            /// Each line is appended after the current last one, and the text goes to the line that
            /// is then last. This keeps the lines in the given order.
            /// </summary>
            public static void Type(IlLadderController controller, RungController rung, string[] lines)
            {
                foreach (var text in lines)
                {
                    var last = rung.InstructionLines.LastOrDefault();
                    if (last == null)
                    {
                        // With no line yet, the rung's own command creates the first one. Every
                        // later line comes from the controller's InsertNewLine with the rung's
                        // last line and -1.
                        rung.InsertNewLineCommand.Execute(null);
                    }
                    else
                    {
                        controller.InsertNewLine(System.Tuple.Create(last, -1));
                    }
                    var line = rung.InstructionLines.Last();
                    line.InstText = text;
                }
            }
        }

        [Fact]
        public void CancelledDragPutsMovedElementBackAndDropsNewOne()
        {
            var rung = _controller.SelectedRung;
            Place(ProgramElementTypes.LadderProgramInput, 0, 0, "%I0.0");
            var placed = rung.LadderElements.GetItemFromCell(0, 0);
            // The placed element is made floating and moved to (2, 3) as a drag would, and stays
            // selected.
            placed.IsFloating = true;
            placed.Row = 2;
            placed.Column = 3;
            placed.IsSelected = true;
            // The new coil is added floating and comes in at row 3, one row below the moved
            // element. BackupPosition.Row -1 shows it has no earlier place.
            var added = rung.AddNewElement(new LadderProgramElement(ProgramElementTypes.LadderProgramOutputCoil), Connections.LeftConnected, true);
            Assert.Equal(3, added.Row);
            Assert.Equal(-1, added.BackupPosition.Row);

            // Cancelling the drag puts the moved element back at (0, 0), no longer floating, and
            // drops the element added during it.
            rung.ResetTemporaryItems(false);

            Assert.Same(placed, rung.LadderElements.GetItemFromCell(0, 0));
            Assert.False(placed.IsFloating);
            Assert.DoesNotContain(added, rung.LadderElements);
        }
    }
}
