/*
 * Exercises program messages, watch lists and the constant string assistant through the Business
 * controllers, on the shared context and the locator's workspace controller. The Use helper places
 * operands as ladder contacts so the program check reserves their objects, which watch list
 * suggestions depend on. Each test starts and ends with a fresh default project, because both the
 * context and the locator are process-wide.
 */
using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.MemoryObjects;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, mapping, symbols, watch lists, trace, monitoring and program messages:
    /// through the Business controllers that the presenters derive from or call.
    /// </summary>
    public class WorkspaceObjectsTests : IDisposable
    {
        public WorkspaceObjectsTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        private static ISoMachineBasicContext Context
        {
            get { return SoMachineBasicContext.Instance; }
        }

        private static ProgramWorkspaceController Workspace
        {
            // Resolved on every read, so it always returns the workspace controller of the latest
            // registration.
            get { return (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>(); }
        }

        public void Dispose()
        {
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        [Fact]
        public void ProgramMessagesFollowTheServiceWithTheirPouAndRungAndGoWhenAProjectLoads()
        {
            var project = Context.CurrentProject;
            var workspace = Workspace;
            var service = ServiceLocator.Current.GetInstance<IDebugMessageService>();
            // The message service is shared, so it is emptied first to drop messages left by
            // earlier tests.
            service.Messages.Clear();
            var pou = workspace.AddNewMastPou(LanguageType.IlLadder, -1);
            pou.Name = "Main";
            var rung = ((IlLadderController)workspace.GetPouController(pou)).SelectedRung;
            var contact = rung.AddNewElement(new LadderCell { Row = 0, Column = 0, LadderProgramElement = new LadderProgramElement(ProgramElementTypes.LadderProgramInput), Connection = Connections.LeftConnected }, false);
            var controller = new ProgramDebugController();
            // All serves as a sentinel. Seeing Error later shows that the activation event really
            // fired.
            DebugMessageType shown = DebugMessageType.All;
            EventHandler<DebugMessageActivationEventArgs> onShown = (s, e) => shown = e.DebugMessageType;
            service.OnDebugMessageActivated += onShown;
            try
            {
                // What the function block form does after an edit, then the Grafcet check's messages.
                service.UpdateLadderMessage(rung, contact);
                var chart = workspace.AddNewMastPou(LanguageType.Grafcet, -1);
                service.UpdateGrafcetMessages(chart, new[] { new DebugMessageViewModelBase("no transition", chart, MessageLevel.Warning, MessageSource.Grafcet) });

                Assert.Equal(2, controller.Messages.Count);
                var error = controller.Messages[0];
                Assert.Equal("Main", error.FirstGroupName);
                // Ladder messages are grouped by unit name and then by rung, counted from 0.
                Assert.Equal("Rung 0", error.SecondGroupName);
                // A unit without a name is grouped as the program tree names it.
                Assert.Equal("POU " + chart.PouIndex, controller.Messages[1].FirstGroupName);
                // The error is ranked after the warning even though it comes first in the list.
                Assert.True(error.SectionRank > controller.Messages[1].SectionRank);
                Assert.False(service.IsValidForCompilation);

                contact.Descriptor = "%I0.99";
                service.UpdateLadderMessage(rung, contact);
                // Passing an empty list replaces the chart's messages with none. Only the ladder
                // error for the new operand is left, and its text names the operand.
                service.UpdateGrafcetMessages(chart, new DebugMessageViewModelBase[0]);
                Assert.Contains("%I0.99", Assert.Single(controller.Messages).Text);

                // A newly loaded project takes the old project's messages away.
                project.Load(new ProjectDescriptor(), string.Empty);
                Assert.Empty(controller.Messages);

                // Activating the error messages raises OnDebugMessageActivated with the Error
                // type.
                service.ActivateErrorMessage();
                Assert.Equal(DebugMessageType.Error, shown);
            }
            finally
            {
                // The handler is removed and the messages cleared, so the shared service keeps
                // nothing from this test.
                service.OnDebugMessageActivated -= onShown;
                service.Messages.Clear();
            }
        }

        /// <summary>
        /// Places the operands as contacts of a new MAST unit, as the editor does; the program
        /// check that change runs reserves their objects.
        /// </summary>
        private void Use(params string[] operands)
        {
            var ladder = (IlLadderController)Workspace.GetPouController(Workspace.AddNewMastPou(LanguageType.IlLadder, -1));
            // A new rung is added and becomes SelectedRung. Each operand then gets its own column
            // of row 0, from column 0 upward.
            ladder.AddNewRungCommandExecute();
            for (int i = 0; i < operands.Length; i++)
            {
                ladder.SelectedRung.AddNewElement(new LadderCell { Row = 0, Column = i, LadderProgramElement = new LadderProgramElement(ProgramElementTypes.LadderProgramInput), Connection = Connections.LeftConnected }, false).Descriptor = operands[i];
            }
        }

        [Fact]
        public void WatchListAddsInsertsAndRemovesLinesThatReadTheirPlcObjects()
        {
            var workspace = Workspace;
            new ProgramTreeController().AddNewWatchListCommandExecute();
            // Both constant words are used by the program, so both can be offered as suggestions.
            Use("%KW3", "%KW30");
            var word = Context.CurrentProject.SoftwareConfiguration.ConstantWords[3];
            var list = Context.CurrentProject.SoftwareConfiguration.WatchLists.Single();
            var controller = workspace.WatchListController;

            controller.NewWatchedAddress = "%kw3";
            // Lower-case input still matches. The exact match %KW3 is not suggested; only the
            // longer %KW30 is.
            Assert.Equal(new[] { "%KW30" }, controller.Suggestions);
            controller.AddNewObjectToWatchListCommandExecute(controller.NewWatchedAddress, null);
            // A null position appends the address; passing an existing item inserts before it.
            // That gives the order %M7, %KW3.
            controller.AddNewObjectToWatchListCommandExecute("%M7", list.Items[0]);

            Assert.Equal(new[] { "%M7", "%KW3" }, list.Items.Select(i => i.Address));
            var line = controller.SelectedWatchList.WatchListItemsViewModel[1];
            Assert.Same(word, line.BaseObject);
            Assert.Equal("BaseObject.Value", line.ValueBindingName);
            // %M7 is listed but marked invalid. %KW3 cannot be added twice, and pump is refused as
            // an operand.
            Assert.False(controller.SelectedWatchList.WatchListItemsViewModel[0].IsValid);
            Assert.False(controller.AddNewObjectToWatchListCommandCanExecute("%KW3"));
            Assert.False(controller.AddNewObjectToWatchListCommandCanExecute("pump"));

            var changes = 0;
            line.PropertyChanged += (s, e) => changes += e.PropertyName == "Value" ? 1 : 0;
            // The line reads through its BaseObject, so setting the word's value raises one Value
            // change on the line.
            word.Value = "13";
            Assert.Equal("13", line.Value);
            controller.RemoveObjectsFromWatchList(list.Items.ToList());
            // After removal the line no longer follows the word, so this second change leaves the
            // count at 1.
            word.Value = "14";
            Assert.Equal(1, changes);
            Assert.Empty(controller.SelectedWatchList.WatchListItemsViewModel);
        }

        [Fact]
        public void AWatchListWindowClosesWhenItsListIsDeleted()
        {
            new ProgramTreeController().AddNewWatchListCommandExecute();
            var list = Context.CurrentProject.SoftwareConfiguration.WatchLists.Single();
            // A separate controller, not the workspace's own, with a view attached to record
            // closing.
            var controller = new WatchListController(Context, true);
            var view = new View();
            controller.AttachedView = view;
            controller.SelectedWatchList = controller.GetWatchListViewModel(list.Id);

            // Removing the list from the project, with no call on the controller, is enough to
            // close its window and clear its state.
            Context.CurrentProject.SoftwareConfiguration.WatchLists.Remove(list);

            Assert.True(view.Closed);
            Assert.Null(controller.SelectedWatchList);
            Assert.Empty(controller.WatchLists);
        }

        [Fact]
        public void ConstantStringAssistantWritesTwoCharactersAWordFromTheStartIndex()
        {
            var assistant = Workspace.ConstantStringAssistantViewModel;
            // Setting the start index on its own leaves the text empty.
            assistant.SetStartIndex(4);
            Assert.Equal(string.Empty, assistant.Text);

            assistant.Text = "ABC";
            assistant.ApplyConstantStringCommand.Execute(null);

            // Two characters per word, the first in the low byte: A is 65 and B is 66, so 65 + 66
            // × 256 = 16961. The odd length leaves C, 67, alone in %KW5.
            Assert.Equal("16961", ((ConstantWord)Context.PlcObjects.GetPlcObject("%KW4", false, false)).Value);
            Assert.Equal("67", ((ConstantWord)Context.PlcObjects.GetPlcObject("%KW5", false, false)).Value);
            assistant.Text = "changed";
            // Cancel goes back to the text last applied, not to empty.
            assistant.CancelConstantStringCommand.Execute(null);
            Assert.Equal("ABC", assistant.Text);
        }

        /// <summary>
        /// A minimal view that only records whether Close was called.
        /// </summary>
        private sealed class View : IWatchListView
        {
            public bool Closed;

            public void Close() { Closed = true; }

            public void OpenTraceView() { }
        }
    }
}
