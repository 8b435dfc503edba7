/*
 * Exercises ladder rung editing on a live rung controller without any WPF. Each test places
 * elements through RungController. It records the edit through the static RungControllerChanges
 * helpers or through DragAndDropService, changes the view models by hand, and then checks the
 * result through the shared ITransactionManager's undo and redo. The constructor builds a fresh
 * default project and takes the selected rung of its first MAST unit. Dispose builds another fresh
 * project, so elements added by one test never reach the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramConversion;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, the Ladder editor: the calls the ladder panel makes on the rung controller,
    /// RungControllerChanges and the drag and drop service when lines are erased, elements
    /// removed and blocks dropped or moved (WPF does not run here).
    /// </summary>
    public class LadderPanelTests : IDisposable
    {
        /// <summary>
        /// Resolved after the project exists; every undo and redo assertion goes through this one
        /// manager.
        /// </summary>
        private readonly ITransactionManager _transactions;
        private readonly IlLadderController _controller;
        private readonly RungController _rung;

        /// <summary>The rung of the MAST POU of the start's new project, in the editor the workspace opens.</summary>
        public LadderPanelTests()
        {
            // Registered before the project is created, so the workspace controller factory is in
            // place when the project and the controller are resolved below.
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            _transactions = ServiceLocator.Current.GetInstance<ITransactionManager>();
            var workspace = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            // The cast throws InvalidCastException unless the first MAST unit of the new project
            // has an IlLadderController.
            _controller = (IlLadderController)workspace.GetPouController(SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.MastPous[0]);
            _rung = _controller.SelectedRung;
        }

        public void Dispose()
        {
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        /// <summary>
        /// Places one element of the given type and connections at a row and column, passing false
        /// to AddNewElement as the other file's helper does. It returns the view model so a test
        /// can change its Connections or reach its Entity.
        /// </summary>
        private LadderElementViewModel Place(ProgramElementTypes type, int row, int column, Connections connections)
        {
            return _rung.AddNewElement(new LadderCell { Row = row, Column = column, LadderProgramElement = new LadderProgramElement(type), Connection = connections }, false);
        }

        [Fact]
        public void ErasedLineIsRecordedBeforeTheCellChangesAndUndoes()
        {
            var cell = Place(ProgramElementTypes.Contact, 0, 0, Connections.Left | Connections.Right);
            // The two maps give the connections before (Left|Right) and after (Left). Because the
            // view model is changed by hand afterwards, undo and redo can restore the cell only
            // from these recorded maps.
            RungControllerChanges.EraseLine(_rung.Entity.Id,
                new Dictionary<LadderEntity, Connections> { { cell.Entity, Connections.Left | Connections.Right } },
                new Dictionary<LadderEntity, Connections> { { cell.Entity, Connections.Left } });
            cell.Connections &= ~Connections.Right;

            _transactions.Undo();
            Assert.Equal(Connections.Left | Connections.Right, cell.Connections);
            _transactions.Redo();
            Assert.Equal(Connections.Left, cell.Connections);
        }

        [Fact]
        public void RemovedConnectorComesBackOnUndo()
        {
            var link = Place(ProgramElementTypes.HorizontalConnector, 0, 1, Connections.None);
            // The removal is recorded first, with an empty second list. RemoveElement then takes
            // the connector out of both the view-model list and the entity's element list, as the
            // two assertions check.
            RungControllerChanges.RemoveLadderElements(_rung.Entity.Id, new List<LadderElementViewModel> { link }, new List<LadderElementViewModel>());
            _rung.RemoveElement(link);

            Assert.DoesNotContain(link, _rung.LadderElements);
            Assert.DoesNotContain(link.Entity, _rung.Entity.LadderElements);
            _transactions.Undo();
            Assert.Contains(link, _rung.LadderElements);
        }

        [Fact]
        public void TimerDraggedFromTheGridIsPlacedOffTheRailAndAddedOnDrop()
        {
            // Builds the tool the grid would supply for %TM2: the block type comes from the
            // descriptor, and the factory turns it into a program element.
            var tool = new InstructionValidatorManager().LadderProgramElementFactory(ILtoLadderConverter.GetFunctionBlockTypeFromDescriptor("%TM2"), "%TM2");
            _controller.SelectedTool = tool;
            // Dropped at column 0, but the assertions expect column 1, off the rail, with the
            // block still floating until it is validated.
            var block = _rung.AddNewElementCustomDragDrop("%TM2", new LadderCell { Row = 0, Column = 0, LadderProgramElement = tool }, true);

            Assert.Equal(ProgramElementTypes.TimerFunctionBlock, block.ElementType);
            Assert.Equal(1, block.Column);
            Assert.Equal("%TM2", block.Descriptor);
            Assert.True(block.IsFloating);

            // Begin and End bracket validation and recording, so a single Undo below removes the
            // whole drop.
            RungControllerChanges.BeginAddingLadderElements();
            Assert.True(_rung.ValidateItemsPosition(new List<LadderElementViewModel> { block }, false, true));
            RungControllerChanges.EndAddingLadderElements(_rung.Entity.Id, new List<LadderElementViewModel> { block }, new List<LadderElementViewModel>());
            Assert.True(block.IsValidated);
            Assert.False(block.IsFloating);
            _transactions.Undo();
            Assert.DoesNotContain(block, _rung.LadderElements);
        }

        [Fact]
        public void ElementMovedOntoAnotherGoesBackAndFloatingStepsAreNotRecorded()
        {
            Place(ProgramElementTypes.ContactNo, 0, 0, Connections.Left);
            var moved = Place(ProgramElementTypes.ContactNo, 0, 3, Connections.Left);
            // Marks the element as being dragged, so its move onto the cell already taken at (0,0)
            // is a floating step.
            moved.IsFloating = true;
            _rung.MoveElement(moved, new LadderCell { Row = 0, Column = 0 }, true);

            // Validation fails on the occupied cell and the element returns to column 3. A single
            // Undo then removes the element itself, which shows the floating move left nothing on
            // the undo stack.
            Assert.False(_rung.ValidateItemsPosition(new List<LadderElementViewModel> { moved }, true, true));
            Assert.Equal(3, moved.Column);
            _transactions.Undo();
            Assert.DoesNotContain(moved, _rung.LadderElements);
        }

        [Fact]
        public void ConnectionsLeadingNowhereAreTakenOff()
        {
            // This element has Top while sitting in row 0, and its Right meets the contact placed
            // at (0,1).
            var first = Place(ProgramElementTypes.Contact, 0, 0, Connections.Left | Connections.Right | Connections.Top);
            // Nothing is placed next to (1,4), so neither of its sides leads anywhere.
            var lone = Place(ProgramElementTypes.Contact, 1, 4, Connections.Left | Connections.Right);
            Place(ProgramElementTypes.Contact, 0, 1, Connections.Left);

            _rung.LadderElements.ValidateConnections(first);
            _rung.LadderElements.ValidateConnections(lone);

            // Only Top is removed from the first contact, while the lone contact loses both of its
            // sides.
            Assert.Equal(Connections.Left | Connections.Right, first.Connections);
            Assert.Equal(Connections.None, lone.Connections);
        }

        [Fact]
        public void DirtyMarkingFollowsTheLastStackedState()
        {
            var dirty = new ProjectDirtyService();
            // Two states are pushed, activation last, so activation is on top and the service is
            // active.
            dirty.StackDeactivation();
            dirty.StackActivation();
            Assert.True(dirty.IsActive);
            // The first pop uncovers the deactivation. The second pop empties the stack, and the
            // service then reports active.
            dirty.UnStackDeactivation();
            Assert.False(dirty.IsActive);
            dirty.UnStackDeactivation();
            Assert.True(dirty.IsActive);
        }

        [Fact]
        public void BlockDragIsRefusedWhereNoElementFollowsAndStaysKnownAfterCommit()
        {
            var service = new DragAndDropService();
            service.InitializeDragObject("%TM1");
            service.BeginPreviewDropFunctionBlock();
            // With no element below the drag, the drop is refused.
            service.DragOverFunctionBlock(null);
            Assert.Equal(DragAndDropState.CannotDrag, service.DragAndDropState);
            // Over a timer block at (0,1), the drag becomes allowed.
            service.DragOverFunctionBlock(Place(ProgramElementTypes.TimerFunctionBlock, 0, 1, Connections.Left));
            Assert.Equal(DragAndDropState.CanDrag, service.DragAndDropState);

            service.EndPreviewDropFunctionBlock();
            service.CommitDropFunctionBlock();
            // After the commit, the service still reports a block drag and keeps the address given
            // to InitializeDragObject.
            Assert.True(service.IsDraggingFunctionBlock);
            Assert.Equal("%TM1", service.DraggedAddress);
        }
    }
}
