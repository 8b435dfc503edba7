/*
 * Exercises the Grafcet chart editor end to end on a freshly created project, in which the
 * constructor adds one Grafcet POU to the MAST task and takes the controller the workspace keeps
 * for it. Tests drive that controller the way the editor does: adding steps, linking them through
 * transitions, copying, pasting and removing links. They then check the POU's element list, step
 * numbers, statuses, the project's step table and the undo stack of the shared transaction
 * manager. All this state sits behind the service locator, so Dispose unlocks the application and
 * recreates the default project for the next test. The last test builds fork node view models
 * directly over a small IGrafcetActions implementation that records the links it is asked to draw.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Project;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.Automation.SoMachineBasic.Start;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// The Grafcet editor: through GrafcetController, which GrafcetPresenter's commands and
    /// the diagram's linking tool call, added and opened by the start's program workspace as the
    /// program tree does.
    /// </summary>
    public class GrafcetTests : IDisposable
    {
        private readonly ISoMachineBasicContext _context;
        private readonly ITransactionManager _transactions;
        private readonly GrafcetPou _pou;
        private readonly GrafcetController _controller;

        public GrafcetTests()
        {
            // Runs before CreateNew, the same order every test class of this part uses, so the
            // workspace fetched from the locator below belongs to the new project.
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            _transactions = ServiceLocator.Current.GetInstance<ITransactionManager>();
            var workspace = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            // AddNewMastPou returns the general POU type; the cast to GrafcetPou holds because the
            // Grafcet language is the one asked for.
            _pou = (GrafcetPou)workspace.AddNewMastPou(LanguageType.Grafcet, -1);
            _controller = workspace.GetPouController(_pou);
        }

        public void Dispose()
        {
            // StepsNeedAFreeCellInTheGridAndAnEditableProject sets IsLocked, so the lock is
            // cleared before the project is recreated and does not carry into the next test.
            _context.ApplicationContext.IsLocked = false;
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        [Fact]
        public void StepsLinkedThroughATransitionValidateAndUndo()
        {
            // AddStep takes the row first and the column second, so these two unlinked steps sit
            // two rows apart; validating them gives only a Warning, which the linked chart below
            // turns into Success.
            var first = _controller.AddStep(0, 0);
            var second = _controller.AddStep(2, 0);
            _controller.ValidateGrafcetController();
            Assert.Equal(MessageLevel.Warning, _controller.PouStatus);

            // Linking two steps creates exactly one transition between them; it is captured here,
            // before the back link adds a second transition.
            _controller.AddLinkStep(first, second);
            var transition = Assert.Single(_pou.Elements.OfType<GrafcetTransition>());
            // The back link closes the loop from second to first, so the chart holds two steps and
            // two transitions, which is the 4 element controllers counted below.
            _controller.AddLinkStep(second, first);

            Assert.Same(first, transition.From);
            Assert.Same(second, transition.To);
            // The step added first is the initial step and takes number 0, the second takes 1, and
            // the project's step table marks number 1 as defined.
            Assert.True(first.IsInitialStep);
            Assert.Equal(new[] { 0, 1 }, _pou.Elements.OfType<GrafcetNodeStep>().Select(s => s.StepIlLadderPou.StepNumber));
            Assert.Equal(MessageLevel.Success, _controller.PouStatus);
            Assert.Equal(4, _controller.GrafcetElementControllers.Count);
            Assert.True(_context.CurrentProject.SoftwareConfiguration.GrafcetSteps[1].Defined);

            // Each link is one transaction: two undos leave only the two steps with no successors,
            // and one redo brings back the first link.
            _transactions.Undo();
            _transactions.Undo();
            Assert.Equal(2, _pou.Elements.Count);
            Assert.All(_pou.Elements, e => Assert.False(e.Successors.Any()));
            _transactions.Redo();
            // The restored step is looked up by Id rather than reused through the first variable.
            var restored = _pou.Elements.OfType<GrafcetNodeStep>().Single(s => s.Id == first.Id);
            // The step's To is the transition and that transition's To is the second step, so the
            // link from first to second is back.
            Assert.Equal(second.Id, ((GrafcetTransition)restored.To).To.Id);
        }

        [Fact]
        public void ATransitionsConditionIsCheckedWithTheProgramAndGivesItsUnitsStatus()
        {
            // One linked pair gives one transition, and that transition has its own controller,
            // which checks its condition program.
            _controller.AddLinkStep(_controller.AddStep(0, 0), _controller.AddStep(2, 0));
            var transition = _controller.GrafcetElementControllers.OfType<TransitionPouController>().Single();
            // The default condition (LD 0 / ENDT) is valid: the diagram's default-transition check compares Success.
            Assert.Equal(MessageLevel.Success, transition.PouStatus);

            // A condition contact naming no object of the project makes the transition, and the chart, faulty.
            transition.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramInput);
            // The contact goes in at row 0, column 0 with the last argument false, the same call
            // the ladder tests use to place a settled element.
            var contact = transition.Rungs[0].AddNewElement(new LadderCell { Row = 0, Column = 0, LadderProgramElement = transition.SelectedTool, Connection = Connections.LeftConnected }, false);
            contact.Descriptor = "%I9.9";
            // The transition's status becomes Error as soon as the descriptor is written; the
            // chart's status is read after ValidateAllGrafcetController.
            Assert.Equal(MessageLevel.Error, transition.PouStatus);
            _controller.ValidateAllGrafcetController();
            Assert.Equal(MessageLevel.Error, _controller.PouStatus);
        }

        [Fact]
        public void AChartTakenOutOfTheProjectTakesItsMessagesAlong()
        {
            // Two unlinked steps make validation record at least one debug message against this
            // POU.
            _controller.AddStep(0, 0);
            _controller.AddStep(2, 0);
            _controller.ValidateGrafcetController();
            var messages = ServiceLocator.Current.GetInstance<IDebugMessageService>().Messages;
            Assert.Contains(messages, m => m.Pou == _pou);

            // A new ProgramTreeController deletes the selected POUs, and the test expects the
            // Grafcet POU added in the constructor to be among them.
            new ProgramTreeController().DeleteSelectedPousCommandExecute();

            Assert.DoesNotContain(_pou, _context.CurrentProject.SoftwareConfiguration.Pous);
            // The same Messages collection read before the delete no longer holds any message for
            // the removed POU.
            Assert.DoesNotContain(messages, m => m.Pou == _pou);
        }

        [Fact]
        public void RemovingALinkDropsTheTransitionLeftLoose()
        {
            // Here the steps sit in adjacent rows, 0 and 1.
            var first = _controller.AddStep(0, 0);
            var second = _controller.AddStep(1, 0);
            _controller.AddLinkStep(first, second);
            var transition = _pou.Elements.OfType<GrafcetTransition>().Single();

            // Removing the link from the transition to the second step leaves the transition with
            // nothing downstream: it is dropped from the POU, first.To is cleared, and only the
            // two step controllers remain.
            _controller.RemoveLink(transition, second);

            Assert.DoesNotContain(transition, _pou.Elements);
            Assert.Null(first.To);
            Assert.Equal(2, _controller.GrafcetElementControllers.Count);
        }

        [Fact]
        public void StepsNeedAFreeCellInTheGridAndAnEditableProject()
        {
            // The step now fills cell (3, 3), so a second step there is refused; row 32 is outside
            // the grid, and DeleteRowCommandCanExecute(3, 0) is expected to be false while the
            // step stands in row 3.
            _controller.AddStep(3, 3);

            Assert.False(_controller.CanAddStep(3, 3));
            Assert.False(_controller.CanAddStep(32, 0));
            Assert.False(_controller.DeleteRowCommandCanExecute(3, 0));
            // While the application is locked, AddStep does nothing and returns null; Dispose
            // clears the lock again.
            _context.ApplicationContext.IsLocked = true;
            Assert.Null(_controller.AddStep(0, 0));
        }

        [Fact]
        public void PastedStepsTakeFreeNumbersAndAreNotInitial()
        {
            var first = _controller.AddStep(0, 0);
            // Copying only keeps the step to paste: pasting onto its own occupied cell (0, 0) is
            // refused, while the free cell one column to the right takes the copy.
            _controller.CopyElements(new IGrafcetElement[] { first });

            Assert.False(_controller.CanPaste(0, 0));
            var pasted = (GrafcetNodeStep)_controller.PasteElements(0, 1).Single();

            // Number 0 is already held by the original, so the copy takes the next free number, 1,
            // and is not the initial step.
            Assert.Equal(1, pasted.StepIlLadderPou.StepNumber);
            Assert.False(pasted.IsInitialStep);
            Assert.Equal(1, pasted.Column);
        }

        [Fact]
        public void StepNumberIsCheckedAgainstOtherStepsAndTheCpuStepBits()
        {
            var first = _controller.AddStep(0, 0);
            var second = _controller.AddStep(2, 0);
            var project = _context.CurrentProject;
            // The CPU's number of Grafcet step bits sets the upper bound checked below.
            var bits = project.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.GrafcetBitsMax;

            // IsExistingGrafcetStep asks whether number 0 is used by a step other than the one
            // passed: false when passing first, which owns 0, and true when passing second.
            Assert.False(ProjectDescriptorUtils.IsExistingGrafcetStep(project, 0, first.StepIlLadderPou));
            Assert.True(ProjectDescriptorUtils.IsExistingGrafcetStep(project, 0, second.StepIlLadderPou));
            // Valid numbers run from 0 to GrafcetBitsMax - 1; the bound itself and -1 are both
            // rejected.
            Assert.True(ProjectDescriptorUtils.IsValidGrafcetStep(project, bits - 1));
            Assert.False(ProjectDescriptorUtils.IsValidGrafcetStep(project, bits));
            Assert.False(ProjectDescriptorUtils.IsValidGrafcetStep(project, -1));
        }

        /// <summary>Clearing a fork's branches (a Reset) removes the links drawn to them.</summary>
        [Fact]
        public void ClearingTheBranchesOfAForkRemovesItsLinks()
        {
            // No controller is involved here: each fork node view model reacts to changes in its
            // fork's To collection and reports links through the recording actions.
            var actions = new RecordingGrafcetActions();
            var andFork = new GrafcetAndFork();
            var orFork = new GrafcetOrFork();
            var andNode = new GrafcetAndForkNodeViewModel(actions, andFork);
            var orNode = new GrafcetOrForkNodeViewModel(actions, orFork);
            var andTarget = new GrafcetOrFork { Row = 1 };
            var orTarget = new GrafcetAndFork { Row = 1 };
            // The targets' view models are registered before the targets are added to To, so
            // GetViewModel can resolve the port to link to.
            actions.Nodes[andTarget] = new GrafcetOrForkNodeViewModel(actions, andTarget);
            actions.Nodes[orTarget] = new GrafcetAndForkNodeViewModel(actions, orTarget);
            andFork.To.Add(andTarget);
            orFork.To.Add(orTarget);
            // One link is recorded for each fork.
            Assert.Equal(2, actions.Links.Count);

            andFork.To.Clear();
            orFork.To.Clear();

            // After the clear, the recorded links are gone and both nodes' output port collections
            // are empty.
            Assert.Empty(actions.Links);
            Assert.Empty(andNode.GrafcetOutputPortViewModel);
            Assert.Empty(orNode.GrafcetOutputPortViewModel);
        }

        /// <summary>The diagram side of the fork nodes: GrafcetPresenter does not load under Mono.</summary>
        private sealed class RecordingGrafcetActions : IGrafcetActions
        {
            /// <summary>
            /// Node view models by element, read back by GetViewModel, which returns null for an
            /// element that is not registered.
            /// </summary>
            public readonly Dictionary<IGrafcetElement, GrafcetNodeViewModel> Nodes = new Dictionary<IGrafcetElement, GrafcetNodeViewModel>();
            /// <summary>
            /// AddLink records its from port and RemoveLink takes it out, so Links holds only the
            /// ports that are still linked.
            /// </summary>
            public readonly List<GrafcetPortViewModel> Links = new List<GrafcetPortViewModel>();
            public GrafcetNodeViewModel GetViewModel(IGrafcetElement element) { GrafcetNodeViewModel node; return Nodes.TryGetValue(element, out node) ? node : null; }
            public void AddLink(GrafcetPortViewModel from, GrafcetPortViewModel to) { Links.Add(from); }
            public void RemoveLink(GrafcetPortViewModel fromPort) { Links.Remove(fromPort); }
            /// <summary>
            /// The layout and redraw callbacks do nothing, the searches return empty lists, and
            /// CanUpdateLayout is always true.
            /// </summary>
            public void RequestUpdate(GrafcetNodeViewModel instigationElement) { }
            public void ForceRedraw(GrafcetNodeViewModel nodeToRedraw) { }
            public IList<T> FindElementsFrom<T>(GrafcetNodeViewModel v, GrafcetElementType t) where T : GrafcetNodeViewModel { return new List<T>(); }
            public IList<T> FindElementsTo<T>(GrafcetNodeViewModel v, GrafcetElementType t) where T : GrafcetNodeViewModel { return new List<T>(); }
            public void ValidateStepNumberConsistency() { }
            public void SetGrafcetEditorView(IGrafcetEditorView editorView) { }
            public void UpdateTransitionLocation(GrafcetTransition transition, int row, int column) { }
            public bool CanUpdateLayout { get { return true; } }
            public void StackCannotUpdateLayout() { }
            public void UnstackCannotUpdateLayout() { }
        }
    }
}
