/*
 * Drives the program tree, workspace and editor controllers the way their views would. It covers
 * assigning free POUs to the FAST task or an input event, placing ladder tools, converting rungs
 * between ladder and IL, opening a Grafcet transition's rung, user function properties through
 * their presenter, the MAST period limits, and undoing online changes. FirstRung, Place and
 * PickFromToolbar build rungs, and TreeView answers the tree's free POU question with a preset
 * Answer. Most tests end with Undo to check that each edit was recorded as a transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.Automation.SoMachineBasic.Start;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.UserFunction;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, the program tree, the editors, the tasks and undo: through the controllers that the program tree, the
    /// workspace and the editors' presenters call (WPF does not run here) and through the user
    /// function presenter, which loads; on the services and the new project of the start, fed
    /// with what the first commit's views set.
    /// </summary>
    public class ProgramJobTests : IDisposable
    {
        private readonly ProgramWorkspaceController _workspace;
        private readonly ProgramTreeController _tree;
        private readonly ITransactionManager _transactions;

        /// <summary>
        /// The tree controller is constructed directly, while the workspace and transaction manager
        /// come from the locator after the project exists.
        /// </summary>
        public ProgramJobTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            _workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            _tree = new ProgramTreeController();
            _transactions = ServiceLocator.Current.GetInstance<ITransactionManager>();
        }

        /// <summary>
        /// The connection set by the online-change test is detached before the default project is
        /// recreated.
        /// </summary>
        public void Dispose()
        {
            _workspace.Connection = null;
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        /// <summary>
        /// Read from the context singleton on every access, so it follows whichever project is
        /// current.
        /// </summary>
        private SoftwareConfiguration Software
        {
            get { return SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration; }
        }

        /// <summary>
        /// The first MAST POU of a new project is expected to be an IL/ladder unit, and its first
        /// rung is where tests place elements.
        /// </summary>
        private RungController FirstRung()
        {
            return ((IlLadderController)_workspace.GetPouController(Software.MastPous[0])).Rungs[0];
        }

        /// <summary>
        /// Cells are placed on row 0 with LeftRight connections; the descriptor is set after
        /// placement and may be null, as for the bare contact in the conversion test.
        /// </summary>
        private static LadderElementViewModel Place(RungController rung, ProgramElementTypes type, int column, string descriptor)
        {
            var element = rung.AddNewElement(new LadderCell { Row = 0, Column = column, LadderProgramElement = new LadderProgramElement(type), Connection = Connections.LeftRight }, false);
            element.Descriptor = descriptor;
            return element;
        }

        [Fact]
        public void FreePouAssignedToFastOrAnEventIsWhereTheTreeReadsIt()
        {
            _tree.AddNewFreePouCommandExecute();
            _tree.AddNewFreePouCommandExecute();
            var free = Software.FreePous.ToList();
            // Answer decides which free POU the tree's choice returns: free[0] for the first
            // assignment, then free[1] for the second.
            var view = new TreeView { Answer = free[0] };
            _tree.AttachedView = view;
            var input = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs.First();

            // Assigning without an address is expected to make free[0] the periodic (FAST) POU.
            // Assigning with an input's address attaches free[1] as the event subroutine found
            // under that input's SubroutineNumber.
            _tree.AssignFreePouCommandExecute();
            view.Answer = free[1];
            _tree.AssignFreePouCommandExecute(input.Address);

            // The FAST node shows the first periodic POU; an event node the subroutine its input names.
            Assert.Equal(free[0].Id, Software.PeriodicPous.Single().Id);
            // The periodic POU is compared by Id rather than by reference, and the assigned POU is
            // no longer listed as free.
            Assert.DoesNotContain(free[0], Software.FreePous);
            Assert.Same(free[1], SubroutineHelper.FindSubroutineByName(input.SubroutineNumber, null));
            Assert.Empty(_tree.UnassignedFreePous);

            // The event node, named by its subroutine's number, opens that subroutine: what the
            // workspace presenter does with the selection the tree publishes.
            _workspace.SelectedProgramTreeItemType = ProgramTreeItemType.Edo;
            _workspace.SelectedProgramTreeItemName = input.SubroutineNumber;
            _workspace.UpdateDisplayedView(null);
            Assert.Same(free[1], _workspace.SelectedPouController.Pou);
            Assert.Equal(WorkspaceViewType.ProgramEditor, _workspace.CurrentView);

            // Two Undo calls revert both assignments: no periodic POU remains, the free list
            // equals its earlier contents, and no subroutine is found under the input's number.
            _transactions.Undo();
            _transactions.Undo();
            Assert.Empty(Software.PeriodicPous);
            Assert.Equal(free, Software.FreePous);
            Assert.Null(SubroutineHelper.FindSubroutineByName(input.SubroutineNumber, null));
        }

        /// <summary>
        /// A pick of a ladder tool bar item, as the tool bar does it (its converter needs WPF, which
        /// does not load here): the item's IsChecked binding sets the editor's tool to what
        /// ProgramToolToBooleanConverter.ConvertBack makes of the item's element type, and Enter
        /// (ProgramEditorToolbarHelper.HandleKeyUp) puts that tool, floating and selected, in the
        /// selected rung.
        /// </summary>
        private static LadderElementViewModel PickFromToolbar(IlLadderController ladder, ProgramElementTypes item)
        {
            // The validator manager builds the tool element from the item's type, passing the type
            // name in upper case.
            ladder.SelectedTool = ServiceLocator.Current.GetInstance<IInstructionValidatorManager>().LadderProgramElementFactory(item, item.ToString().ToUpperInvariant());
            // The element joins the selected rung with a horizontal connection and the editor's
            // current branching setting.
            var element = ladder.SelectedRung.AddNewElement(ladder.SelectedTool, Connections.HorizontalConnection, ladder.IsBranchingEnabled());
            // The test checks that the placed element ends up both floating and selected.
            ladder.UpdateLadderSelection(element, true);
            return element;
        }

        [Fact]
        public void ToolbarPlacesAComparisonBlockAndAnXorContactAndTheRungHeaderIsEditedWithUndo()
        {
            var ladder = (IlLadderController)_workspace.GetPouController(Software.MastPous[0]);
            var rung = ladder.SelectedRung;
            // A comparison block is placed and validated, then an XOR contact is moved to (0, 2)
            // and validated, and the rung ordered by column is expected to hold the comparator
            // then the XOR.
            var block = PickFromToolbar(ladder, ProgramElementTypes.Comparator);
            Assert.True(block.IsFloating && block.IsSelected);
            block.Descriptor = "%MW0 > %MW1";
            rung.ValidateElement(block);
            var xor = PickFromToolbar(ladder, ProgramElementTypes.Xor);
            rung.MoveElement(xor, 0, 2);
            rung.ValidateElement(xor);
            Assert.Equal(new[] { ProgramElementTypes.Comparator, ProgramElementTypes.Xor }, rung.LadderElements.OrderBy(e => e.Column).Select(e => e.ElementType).ToArray());

            // The comparator's view model is a binary instruction whose monitored expressions are
            // the two operands taken from its descriptor.
            var toolbarModel = Assert.IsAssignableFrom<LadderBinaryInstructionViewModel>(block);
            Assert.Equal(new[] { "%MW0", "%MW1" }, toolbarModel.MonitoredObjects.Select(o => o.Expression));

            // The label is normalized to upper case and gains the % prefix when it is missing, so
            // %l3 and L3 both read %L3.
            rung.Name = "Start";
            rung.Label = "%l3";
            Assert.Equal("Start", rung.Entity.Name);
            Assert.Equal("%L3", rung.Label);
            rung.Label = "L3";
            Assert.Equal("%L3", rung.Label);
            // Two Undo calls revert the label and then the name, so the second %L3 assignment,
            // which left the value unchanged, is expected to record no transaction.
            _transactions.Undo();
            _transactions.Undo();
            Assert.Null(rung.Entity.Name);
            Assert.Null(rung.Label);
        }

        [Fact]
        public void TypedIlIsUndoableAndComparisonsJumpsAndDrawnWiresConvert()
        {
            // Three cells are placed: a comparison, an unnamed contact and a conditional jump to
            // %L1. Converted to IL, only two lines are expected, LD with the bracketed comparison
            // and JMPC %L1.
            var rung = FirstRung();
            Place(rung, ProgramElementTypes.Comparator, 0, "[%MW0 > 10]");
            Place(rung, ProgramElementTypes.Contact, 2, null);
            Place(rung, ProgramElementTypes.LadderProgramJumpCondition, 3, "%L1");

            rung.SelectedLanguage = RungController.Languages[1];
            Assert.Equal(new[] { "LD [%MW0 > 10]", "JMPC %L1" }, rung.InstructionLines.Select(l => l.InstText));

            // The instruction text and its comment are separate undo steps, so two Undo calls
            // restore both.
            rung.InstructionLines[1].InstText = "JMPC %L2";
            rung.InstructionLines[1].Comment = "on overflow";
            _transactions.Undo();
            _transactions.Undo();
            Assert.Equal("JMPC %L1", rung.InstructionLines[1].InstText);
            Assert.Null(rung.InstructionLines[1].Comment);

            // An operand typed in IL that names no object gets the ladder's message; the rung and its unit show the error.
            var messages = ServiceLocator.Current.GetInstance<IDebugMessageService>().Messages;
            // An operand that names no project object produces one message with this exact text,
            // an ERRORS status on the rung and an Error status on its POU.
            rung.InstructionLines[1].InstText = "ST %Q0.99";
            Assert.Equal("'%Q0.99' is not an object of the project.", Assert.Single(messages).Text);
            Assert.Equal(MessageLevel.ERRORS, rung.RungStatus);
            Assert.Equal(MessageLevel.Error, rung.PouController.PouStatus);
            // Undoing the bad line removes the message and returns the rung status to NoMessage.
            _transactions.Undo();
            Assert.Empty(messages);
            Assert.Equal(MessageLevel.NoMessage, rung.RungStatus);

            // An assignment typed in brackets converts back to an operation block whose descriptor
            // drops the brackets, while the comparison keeps its own descriptor.
            rung.InstructionLines[1].InstText = "[%MW2 := %MW0 + 1]";
            rung.SelectedLanguage = RungController.Languages[0];
            Assert.Equal("%MW0 > 10", rung.LadderElements.Single(e => e.ElementType == ProgramElementTypes.Comparator).Descriptor);
            Assert.Equal("%MW2 := %MW0 + 1", rung.LadderElements.Single(e => e.ElementType == ProgramElementTypes.LadderProgramOperationBlock).Descriptor);
        }

        /// <summary>
        /// For a timer or counter between a contact and a coil, IL conversion is expected to wrap
        /// the contact and the block's input in BLK ... END_BLK, with the coil stored from the
        /// block's output after OUT_BLK. Converting back returns the block to column 1 and the coil
        /// its operand.
        /// </summary>
        [Theory]
        [InlineData(ProgramElementTypes.TimerFunctionBlock, "%TM0", "IN", "Q")]
        [InlineData(ProgramElementTypes.CounterFunctionBlock, "%C0", "CU", "D")]
        public void TimerAndCounterRungsConvertToTheirIlBlockAndBack(ProgramElementTypes type, string block, string input, string output)
        {
            var rung = FirstRung();
            Place(rung, ProgramElementTypes.ContactNo, 0, "%I0.0");
            Place(rung, type, 1, block);
            Place(rung, ProgramElementTypes.Coil, 3, "%Q0.0");

            rung.SelectedLanguage = RungController.Languages[1];
            Assert.Equal(new[] { "BLK " + block, "LD %I0.0", input, "OUT_BLK", "LD " + output, "ST %Q0.0", "END_BLK" }, rung.InstructionLines.Select(l => l.InstText));

            rung.SelectedLanguage = RungController.Languages[0];
            Assert.Equal(1, rung.LadderElements.Single(e => e.ElementType == type).Column);
            Assert.Equal("%Q0.0", rung.LadderElements.Single(e => e.ElementType == ProgramElementTypes.Coil).Descriptor);
        }

        [Fact]
        public void ARungWhoseContactFeedsABlocksOtherInputStaysLadder()
        {
            var rung = FirstRung();
            Place(rung, ProgramElementTypes.ContactNo, 0, "%I0.0");
            Place(rung, ProgramElementTypes.CounterFunctionBlock, 1, "%C0");
            Place(rung, ProgramElementTypes.Coil, 3, "%Q0.0");
            // A second contact on row 1, column 0 feeds another input of the counter. Such a rung
            // is expected to refuse conversion, remain ladder and keep that contact.
            rung.AddNewElement(new LadderCell { Row = 1, Column = 0, LadderProgramElement = new LadderProgramElement(ProgramElementTypes.ContactNo), Connection = Connections.LeftRight }, false).Descriptor = "%I0.1";

            rung.SelectedLanguage = RungController.Languages[1];

            Assert.True(rung.IsLadderSelected);
            Assert.Contains(rung.LadderElements, e => e.Descriptor == "%I0.1");
        }

        [Fact]
        public void TheTreesChartGainsATransitionWhoseRungNodeOpensItsRungWhenTwoStepsAreLinked()
        {
            // A chart added through the tree is the only Grafcet POU, and linking two of its steps
            // gives it exactly one transition.
            Assert.True(_tree.AddNewGrafcetPouCommandCanExecute());
            _tree.AddNewGrafcetPouCommandExecute();
            var chart = _workspace.GetPouController(Software.MastPous.OfType<GrafcetPou>().Single());
            chart.AddLinkStep(chart.AddStep(0, 0), chart.AddStep(2, 0));

            Assert.Single(chart.Pou.Elements.OfType<GrafcetTransition>());

            // The transition's rung node (TransitionRungTreeItemViewModel, which needs WPF) opens its
            // rung: what the tree presenter does on selecting it, then the workspace presenter with
            // the selection the tree publishes.
            var transition = chart.GrafcetElementControllers.OfType<TransitionPouController>().Single();
            // The transition's rung lives in its own IL/ladder unit, which is selected in the
            // workspace with that rung as its selected rung before the tree item is published.
            var rung = transition.Rungs[0];
            var unit = (IlLadderController)_workspace.GetPouController(transition.Pou.Id);
            _workspace.SelectedPouController = unit;
            unit.SelectedRung = unit.GetRungController(rung.Entity.Id);
            _workspace.SelectedProgramTreeItemType = ProgramTreeItemType.GrafcetTransitionRung;
            _workspace.SelectedProgramTreeItemName = rung.Entity.Name;
            // After the update, the workspace is expected to show the transition controller itself
            // in the program editor, with the same rung selected.
            _workspace.UpdateDisplayedView(null);
            Assert.Same(transition, _workspace.SelectedPouController);
            Assert.Same(rung, transition.SelectedRung);
            Assert.Equal(WorkspaceViewType.ProgramEditor, _workspace.CurrentView);
        }

        [Fact]
        public void TheTreeAddsAUserFunctionWhosePropertiesThePresenterAppliesAsOneUndoStep()
        {
            Assert.True(_tree.AddNewUserFunctionBlockCommandCanExecute());
            Assert.True(_tree.AddNewUserFunctionCommandCanExecute());
            // A new user function starts with an empty name, which is what the tree item name is
            // set to and what Undo later restores.
            _tree.AddNewUserFunctionCommandExecute();
            var pou = Software.UserFunctionPous.Single();
            _workspace.SelectedProgramTreeItemType = ProgramTreeItemType.UserFunctionPouItem;
            _workspace.SelectedProgramTreeItemName = pou.Name;
            _workspace.UpdateDisplayedView(null);
            Assert.Contains(_workspace.DisplayedViews, v => v.Item1 == WorkspaceViewType.UserFunction);

            // The presenter is created after the function is displayed and works on the controller
            // the workspace selected. errorShown counts ValidationError notifications so the test
            // can confirm the error was announced.
            var presenter = new UserFunctionPresenter();
            var errorShown = 0;
            presenter.UserFunctionController.PropertyChanged += (s, e) => errorShown += e.PropertyName == "ValidationError" ? 1 : 0;
            try
            {
                presenter.UserFunctionController.Name = "9Scale";
                Assert.NotEqual(0, errorShown);
                Assert.NotNull(presenter.UserFunctionController.ValidationError);
                Assert.False(presenter.ApplyUserFunctionPropertiesCommand.CanExecute(null));

                presenter.UserFunctionController.Name = "Scale";
                // Only one return value is allowed, so the add command is refused after the first.
                presenter.AddNewReturnValue.Execute(null);
                Assert.False(presenter.AddNewReturnValue.CanExecute(null));
                presenter.ApplyUserFunctionPropertiesCommand.Execute(null);
                Assert.Equal("Scale", pou.Name);

                // A single Undo reverts the whole apply, setting the name back to empty.
                _transactions.Undo();
                Assert.Equal(string.Empty, pou.Name);
            }
            finally
            {
                // Unsubscribing in finally detaches the presenter's handlers even when an
                // assertion fails.
                presenter.UnsubscribeEvent();
            }
        }

        [Fact]
        public void MastNodeOpensItsEditorAndThePeriodKeepsTheControllerLimits()
        {
            var hardware = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration;
            _workspace.SelectedProgramTreeItemType = ProgramTreeItemType.MasterTask;
            _workspace.UpdateDisplayedView(null);
            Assert.Equal(WorkspaceViewType.TaskMast, _workspace.CurrentView);

            var edited = _workspace.TasksView.TaskEditorManager.Task;
            edited.ScanMode = TaskScanMode.Periodic;
            // A period one below the controller's minimum cannot be saved. Cancel resets the
            // edited task to the project's period.
            edited.Period = hardware.MinimumMastTaskPeriod - 1;
            Assert.False(_workspace.SaveMastTaskCommandCanExecute());
            _workspace.CancelMastTaskCommandExecute();
            Assert.Equal(Software.MastTask.Period, _workspace.TasksView.TaskEditorManager.Task.Period);
            // The edited task is read again because the object under edit is a new one after
            // Cancel.
            edited = _workspace.TasksView.TaskEditorManager.Task;
            edited.ScanMode = TaskScanMode.Periodic;
            // The controller's maximum period is accepted and saved. One Undo then restores the
            // cyclic scan mode, so the whole save is a single step.
            edited.Period = hardware.MaximumTaskPeriod;
            _workspace.SaveMastTaskCommandExecute();
            Assert.Equal(hardware.MaximumTaskPeriod, Software.MastTask.Period);

            _transactions.Undo();
            Assert.Equal(TaskScanMode.Cyclic, Software.MastTask.ScanMode);
        }

        [Fact]
        public void Undo_OnlineChangesUndoneAreTheOnesMadeSinceTheControllerGotTheLadderAndALoadedProjectHasNoHistory()
        {
            var rung = FirstRung();
            // A private polling service is used here, unlike the shared instance elsewhere, and
            // the workspace watches it for ladder changes.
            var link = new ConnectionPollingService();
            link.SimulateController(new SimulatedController("PLC1", StartProject.DefaultReference));
            _workspace.Connection = link;
            // This rename happens before the connection, so it is not counted as an online change
            // and survives UndoLadderChanges.
            rung.Name = "Before";
            Assert.False(_workspace.SendLadderChangesCanExecute());
            link.Connect(link.ScanDevices().Single());
            Assert.False(_workspace.HasLadderChanges);

            // The comment and the contact are edited after connecting, and UndoLadderChanges is
            // expected to revert exactly those two while keeping the earlier name.
            rung.Comment = "After";
            var contact = Place(rung, ProgramElementTypes.ContactNo, 0, "%M1");
            Assert.True(_workspace.UndoLadderChangesCanExecute());
            _workspace.UndoLadderChangesExecute();

            Assert.DoesNotContain(contact, rung.LadderElements);
            Assert.Null(rung.Comment);
            Assert.Equal("Before", rung.Name);
            Assert.False(_workspace.UndoLadderChangesCanExecute());
            Place(rung, ProgramElementTypes.ContactNo, 0, "%M2");
            // Writing the application resets the baseline, so the contact placed just before is no
            // longer counted as a ladder change.
            link.WriteApplication(SoMachineBasicContext.Instance.CurrentProject);
            Assert.False(_workspace.HasLadderChanges);

            // Loading a project is expected to leave nothing to undo.
            SoMachineBasicContext.Instance.CurrentProject.Load(new ProjectDescriptor(), string.Empty);
            Assert.False(_transactions.CanUndo);
        }

        /// <summary>The tree's view as the user answers its free POU choice.</summary>
        private sealed class TreeView : IProgramTreeView
        {
            public Subroutine Answer { get; set; }

            /// <summary>
            /// Returns the preset answer only when it is among the offered subroutines, and null
            /// otherwise.
            /// </summary>
            public Subroutine AskFreePouSelection(IEnumerable<Subroutine> subroutines, Subroutine defaultItem)
            {
                return subroutines.Contains(Answer) ? Answer : null;
            }

            /// <summary>
            /// The remaining view members do nothing or report no focus, since these tests call
            /// none of them.
            /// </summary>
            public void BringTreeItemIntoView(object selectedTreeNodeViewModel) { }
            public void SetFocusInApplicationTreeView() { }
            public void SetFocusInToolTreeView() { }
            public bool HasFocus(CopyType copyType) { return false; }
            public void ExtractWatchListView(Guid watchListEntityId) { }
            public void CloseAllWatchListViews() { }
            public bool CanCloseAllWatchListViews() { return false; }
            public void OpenTraceView() { }
            public void ShowSubroutineDeletionError(string linkedElement) { }
        }
    }
}
