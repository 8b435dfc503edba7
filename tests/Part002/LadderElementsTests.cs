/*
 * Tests rung elements the way the ladder controls read them, on the MAST POU editor of a freshly
 * created project. Place sets the selected tool, adds a settled element at row 0 in the given
 * column of the selected rung and then writes its operand, so the rung builds the view model type
 * for that tool. The tests read validity flags and property change notifications, the FOR
 * assistant's edit and cancel, synchronization while connected, and the stacking of an element
 * under a floating one. The last test calls the function completion helper directly, with no rung.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation.IntelliSense;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, ladder editor: the elements of a ladder rung as the custom ladder controls read them
    /// (comparison and operation blocks, FOR assistant, synchronized rung, smart coding).
    /// </summary>
    public class LadderElementsTests : IDisposable
    {
        private readonly IlLadderController _controller;

        /// <summary>The editor of the MAST POU of the start's new project, as the workspace opens it.</summary>
        public LadderElementsTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            var workspace = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            _controller = (IlLadderController)workspace.GetPouController(SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous[0]);
        }

        public void Dispose()
        {
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        private LadderElementViewModel Place(ProgramElementTypes tool, int column, string operand)
        {
            // The cell is given the controller's selected tool, so that tool is set before the
            // element is added.
            _controller.SelectedTool = new LadderProgramElement(tool);
            var element = _controller.SelectedRung.AddNewElement(new LadderCell
            {
                Row = 0, Column = column, LadderProgramElement = _controller.SelectedTool, Connection = Connections.LeftConnected
            }, false);
            // The operand is written after the element exists, so its validity check runs on the
            // element already in the rung.
            element.Descriptor = operand;
            return element;
        }

        [Fact]
        public void ComparisonBlockOnRung_ValidityFollowsItsExpression()
        {
            // The tool decides the view model type: a comparison tool gives a
            // LadderComparatorViewModel.
            var block = Assert.IsType<LadderComparatorViewModel>(Place(ProgramElementTypes.CompareOperation, 0, "%MW0 >= 10"));
            Assert.True(block.IsComparisonExpressionValid);
            var changed = new List<string>();
            // Listening starts after placing, so only the changes raised by the edit below are
            // recorded.
            block.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // An expression with no right operand is invalid; the text is still stored as the
            // entity's comparison expression and its operation expression stays null.
            block.Descriptor = "%MW0 >=";
            Assert.False(block.IsComparisonExpressionValid);
            Assert.Contains("IsComparisonExpressionValid", changed);
            Assert.Equal("%MW0 >=", block.Entity.ComparisonExpression);
            Assert.Null(block.Entity.OperationExpression);
            // The static check accepts brackets and parentheses around the parts but rejects an
            // arithmetic expression with no comparison operator.
            Assert.True(LadderComparatorViewModel.IsValidComparison("[ (%MW0 + 1) <> %MW1 ]"));
            Assert.False(LadderComparatorViewModel.IsValidComparison("%MW0 + 1"));
        }

        [Fact]
        public void OperationBlock_NeedsOneTargetAndBalancedExpression()
        {
            var block = Assert.IsType<LadderOperatorViewModel>(Place(ProgramElementTypes.LadderProgramOperationBlock, 0, "%MW0 := %MW1 + 1"));
            Assert.True(block.IsOperationExpressionValid);
            // Rejected: an unclosed parenthesis, an assignment with no target, and two operands
            // before :=.
            Assert.False(LadderOperatorViewModel.IsValidOperation("%MW0 := (%MW1 + 1"));
            Assert.False(LadderOperatorViewModel.IsValidOperation(":= 3"));
            Assert.False(LadderOperatorViewModel.IsValidOperation("%MW0 %MW1 := 3"));
        }

        [Fact]
        public void ForAssistant_EditsTheLoopAndCancelPutsItBack()
        {
            var loop = Assert.IsType<LadderForViewModel>(Place(ProgramElementTypes.For, 0, "%MW0 = 0 TO 10"));
            // The assistant writes each field into the loop element at once, so after the two
            // edits the descriptor reads %MW2 = 0 TO %MW5.
            var assistant = new ForAssistantViewModel(loop);

            assistant.EndValue = "%MW5";
            assistant.Index = "%MW2";
            Assert.Equal("%MW2 = 0 TO %MW5", loop.Descriptor);

            // Cancel restores the descriptor the loop had when the assistant was made, and the
            // assistant's own fields along with it.
            assistant.CancelForAssistantCommand.Execute(null);
            Assert.Equal("%MW0 = 0 TO 10", loop.Descriptor);
            Assert.Equal("10", assistant.EndValue);
        }

        [Fact]
        public void Rung_IsSynchronizedOnlyWhileConnectedAndUnchanged()
        {
            var context = SoMachineBasicContext.Instance;
            var rung = _controller.SelectedRung;
            Place(ProgramElementTypes.LadderProgramInput, 0, "%I0.0");
            // While the application is offline, the rung is not synchronized.
            Assert.False(rung.IsSynchronized);
            try
            {
                // The connection flag is application-wide, so the finally block sets it back to
                // false for the tests that follow.
                context.ApplicationContext.IsConnected = true;
                Assert.True(rung.IsSynchronized);
                var changed = new List<string>();
                rung.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

                // Any edit made while connected raises IsSynchronized and turns it false until
                // MarkSynchronized is called.
                Place(ProgramElementTypes.LadderProgramOutputCoil, 10, "%Q0.0");
                Assert.Contains("IsSynchronized", changed);
                Assert.False(rung.IsSynchronized);

                rung.MarkSynchronized();
                Assert.True(rung.IsSynchronized);
            }
            finally
            {
                context.ApplicationContext.IsConnected = false;
            }
        }

        [Fact]
        public void ElementUnderAFloatingElementIsStackedUntilItMovesAway()
        {
            var rung = _controller.SelectedRung;
            // The contact at column 1 is covered by the floating block added at column 0, so the
            // contact is stacked and the floating block is not.
            var contact = Place(ProgramElementTypes.LadderProgramInput, 1, "%I0.0");
            _controller.SelectedTool = new LadderProgramElement(ProgramElementTypes.CompareOperation);
            var block = rung.AddNewElement(new LadderCell { Row = 0, Column = 0, LadderProgramElement = _controller.SelectedTool }, true);
            Assert.True(contact.IsStacked);
            Assert.False(block.IsStacked);

            // Moving the block to row 0, column 3 uncovers the contact and clears its flag.
            rung.MoveElement(block, 0, 3);
            Assert.False(contact.IsStacked);
        }

        [Fact]
        public void SmartCoding_OffersFunctionsByPrefixWithTheirWriting()
        {
            // A lower-case prefix matches the upper-case identifiers, which come back in
            // alphabetical order.
            var matches = FunctionIntelliSenseHelper.GetMatchingFunctions("a");
            Assert.Equal(new[] { "ABS", "ACOS", "ASIN", "ATAN" }, matches.Select(f => f.FunctionIdentifier).ToArray());
            // ABS is written with parentheses and INC without, and an empty prefix matches
            // nothing.
            Assert.True(matches[0].UseParenthesis);
            Assert.False(FunctionIntelliSenseHelper.GetMatchingFunctions("inc").Single().UseParenthesis);
            Assert.Empty(FunctionIntelliSenseHelper.GetMatchingFunctions(string.Empty));
        }
    }
}
