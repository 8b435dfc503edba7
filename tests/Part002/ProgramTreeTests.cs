/*
 * Drives the program tree commands through ProgramTreeController, which is created directly,
 * against the workspace controller, context and transaction manager taken from the service
 * locator. The tests cover adding, renaming, moving and deleting MAST units, copying and pasting
 * rungs and units, commands disabled by a project lock, watch-list add, delete, cut and paste, and
 * how an event subroutine is found by number or name. Tree commands act on whatever the workspace
 * has selected, so the order of calls inside each test matters. Undo steps go to the shared
 * transaction manager, and each Undo reverses the most recent recorded command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, the program tree: through ProgramTreeController, the base of
    /// ProgramTreePresenter whose tree commands call these methods, since WPF does not run here,
    /// on the services and the new project of the start.
    /// </summary>
    public class ProgramTreeTests : IDisposable
    {
        private readonly ISoMachineBasicContext _context;
        private readonly ITransactionManager _transactions;
        private readonly ProgramWorkspaceController _workspace;
        private readonly ProgramTreeController _tree;

        public ProgramTreeTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            _transactions = ServiceLocator.Current.GetInstance<ITransactionManager>();
            _workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            // The tree controller is not fetched from the locator, yet the assertions on
            // _workspace after tree commands show that it acts on the same workspace and project.
            _tree = new ProgramTreeController();
        }

        public void Dispose()
        {
            // A test may leave the application locked, so the lock is cleared before the project
            // is recreated for the next test.
            _context.ApplicationContext.IsLocked = false;
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        private System.Collections.ObjectModel.ObservableCollection<PouBase> Mast
        {
            get { return _context.CurrentProject.SoftwareConfiguration.MastPous; }
        }

        [Fact]
        public void AddRenameMoveDeleteUnitsOfMastAndUndo()
        {
            // The default project already has one MAST unit. Adding one gives PouIndex values 1
            // and 2 (one-based), makes the new unit the workspace's selected unit and lists it in
            // Pous.
            _tree.AddNewPouCommandExecute();
            var first = (IlLadderPou)Mast[0];
            var second = (IlLadderPou)Mast[1];
            Assert.Equal(new[] { 1, 2 }, Mast.Select(p => p.PouIndex));
            Assert.Single(first.RungEntities);
            Assert.Same(second, _workspace.SelectedPouController.Pou);
            Assert.Contains(second, _context.CurrentProject.SoftwareConfiguration.Pous);

            var controller = _workspace.GetPouController(second);
            // The name is trimmed, so "  Conveyor " is stored as "Conveyor".
            controller.PouViewModel.Name = "  Conveyor ";
            Assert.Equal("Conveyor", second.Name);
            // "conveyor" differs from the other unit's name only in case. The test expects it to
            // be rejected and the first unit's name to stay empty.
            _workspace.GetPouController(first).PouViewModel.Name = "conveyor";
            Assert.Equal(string.Empty, first.Name);

            // The move commands act on the selected unit, the second one. It is last, so +1 is
            // refused and -1 is allowed. Afterwards PouIndex is renumbered, giving the moved unit
            // 1.
            Assert.False(_tree.MoveSelectedPousCommandCanExecute(1));
            Assert.True(_tree.MoveSelectedPousCommandCanExecute(-1));
            _tree.MoveSelectedPousCommandExecute(-1);
            Assert.Equal(new PouBase[] { second, first }, Mast);
            Assert.Equal(1, second.PouIndex);

            _tree.DeleteSelectedPousCommandExecute();
            Assert.Equal(new PouBase[] { first }, Mast);
            Assert.DoesNotContain(second, _context.CurrentProject.SoftwareConfiguration.Pous);

            // Three undos reverse the delete, the move and the "Conveyor" rename. The rejected
            // case-only rename must have recorded nothing, or the third undo would reverse it and
            // leave "Conveyor" in place.
            _transactions.Undo();
            _transactions.Undo();
            _transactions.Undo();
            Assert.Equal(new PouBase[] { first, second }, Mast);
            Assert.Equal(string.Empty, second.Name);
        }

        [Fact]
        public void CopyAndPasteRungsAboveTheSelectedRungThenUndo()
        {
            _tree.AddNewPouCommandExecute();
            // Mast[1] is the unit just added, and the workspace has selected it, so its editor is
            // the selected controller.
            var pou = (IlLadderPou)Mast[1];
            var unit = (IlLadderController)_workspace.SelectedPouController;
            pou.RungEntities[0].Comment = "start";
            // The new rung lands at index 1 and becomes the selected rung, as the asserts check.
            _tree.AddNewRungCommandExecute();
            Assert.Equal(2, unit.Rungs.Count);
            Assert.Same(pou.RungEntities[1], unit.SelectedRung.Entity);

            unit.SelectedRung = unit.Rungs[0];
            _tree.CopySelectedRungsCommandExecute();
            // The comment is changed after the copy, yet the paste below still shows "start", so
            // the clipboard holds a snapshot rather than a live reference.
            pou.RungEntities[0].Comment = "changed after copy";
            unit.SelectedRung = unit.Rungs[1];
            Assert.True(_tree.PasteRungsAboveSelectedRungCommandCanExecute());
            // Pasting above rung 1 inserts the copy at index 1 and pushes the old second rung to
            // index 2. RungIndex is renumbered zero-based to 0, 1, 2, the copy gets a new Id and
            // becomes selected.
            _tree.PasteRungsAboveSelectedRungCommandExecute();

            Assert.Equal(3, pou.RungEntities.Count);
            var pasted = pou.RungEntities[1];
            Assert.Equal("start", pasted.Comment);
            Assert.NotEqual(pou.RungEntities[0].Id, pasted.Id);
            Assert.Equal(new[] { 0, 1, 2 }, pou.RungEntities.Select(r => r.RungIndex));
            Assert.Same(pasted, unit.SelectedRung.Entity);

            // One undo removes the pasted rung from both the entity list and the editor's Rungs.
            _transactions.Undo();
            Assert.Equal(2, pou.RungEntities.Count);
            Assert.Equal(2, unit.Rungs.Count);
        }

        [Fact]
        public void PastedFreeUnitsIntoMastAndFreeTaskAreCopiesWithFreeNamesAndNumbers()
        {
            // The new free unit is FreePous[0], and the copy below takes it as the selected unit.
            _workspace.AddNewFreePou(LanguageType.IlLadder, -1);
            var free = _context.CurrentProject.SoftwareConfiguration.FreePous[0];
            free.Name = "Alarm";
            _tree.CopySelectedPousCommandExecute();
            // The copied unit is IL/ladder, so no grafcet content is reported on the clipboard.
            Assert.False(_tree.GrafcetInClipboard());

            // Each paste picks a free name by suffix: the free-task copy becomes "Alarm_1" with
            // number 1, and the MAST copy "Alarm_2". The MAST copy is still an IlLadderPou but has
            // its own rung objects.
            _tree.PastePousCommandToTaskFreeExecute();
            _tree.PastePousCommandToMastExecute();

            var freePous = _context.CurrentProject.SoftwareConfiguration.FreePous;
            Assert.Equal(new[] { 0, 1 }, freePous.Select(p => p.Number));
            Assert.Equal("Alarm_1", freePous[1].Name);
            Assert.IsType<IlLadderPou>(Mast[1]);
            Assert.Equal("Alarm_2", Mast[1].Name);
            Assert.NotSame(free.RungEntities[0], ((IlLadderPou)Mast[1]).RungEntities[0]);
        }

        [Fact]
        public void NothingChangesWhileTheProjectIsLockedOrTheUnitIsBusy()
        {
            _tree.AddNewPouCommandExecute();
            Assert.True(_tree.AddNewRungCommandCanExecute());

            // With the clipboard cleared there is nothing to paste, so pasting rungs is refused.
            ClipboardHelper.SetData(null);
            Assert.False(_tree.PasteRungsCommandCanExecute());
            // A lock blocks adding and deleting units, but copying is still allowed because it
            // does not change the project.
            _context.ApplicationContext.IsLocked = true;
            Assert.False(_tree.AddNewPouCommandCanExecute());
            Assert.False(_tree.DeleteSelectedPousCommandCanExecute());
            Assert.True(_tree.CopySelectedPousCommandCanExecute());
        }

        [Fact]
        public void AddAndDeleteWatchListsThenUndo()
        {
            var watchLists = _context.CurrentProject.SoftwareConfiguration.WatchLists;
            // There is no watch list yet, so deletion is refused.
            Assert.False(_tree.DeleteSelectedWatchListCommandCanExecute());
            _tree.AddNewWatchListCommandExecute();
            _tree.AddNewWatchListCommandExecute();
            // Names are numbered from 0, and the last added list becomes the selected one.
            Assert.Equal(new[] { "WatchList0", "WatchList1" }, watchLists.Select(w => w.Name));
            Assert.Same(watchLists[1], _workspace.WatchListController.SelectedWatchList.Entity);

            _tree.DeleteSelectedWatchListCommandExecute();
            Assert.Equal(new[] { "WatchList0" }, watchLists.Select(w => w.Name));
            // The deleted name "WatchList1" is free again, so the re-added list takes it.
            _tree.AddNewWatchListCommandExecute();
            Assert.Equal("WatchList1", watchLists[1].Name);

            // Two undos reverse the re-add and then the delete, which brings back the original two
            // lists.
            _transactions.Undo();
            _transactions.Undo();
            Assert.Equal(new[] { "WatchList0", "WatchList1" }, watchLists.Select(w => w.Name));

            _workspace.WatchListController.SelectWatchList(_workspace.WatchListController.GetWatchListViewModel(watchLists[1].Id), false);
            _workspace.WatchListController.AddNewObjectToWatchListCommandExecute("%M0", null);
            // The cut takes the selected list, with its %M0 item, out of the project. The first
            // paste therefore gets "WatchList1" back and the second gets "WatchList1_1". Both hold
            // their own copies of the items.
            _tree.CutSelectedWatchListsCommandExecute();
            Assert.True(_tree.PasteWatchListCanExecute());
            _tree.PasteWatchListExecute();
            _tree.PasteWatchListExecute();
            Assert.Equal(new[] { "WatchList0", "WatchList1", "WatchList1_1" }, watchLists.Select(w => w.Name));
            Assert.Equal("%M0", watchLists[2].Items.Single().Address);
            Assert.NotSame(watchLists[1].Items[0], watchLists[2].Items[0]);
            _context.ApplicationContext.IsLocked = true;
            Assert.False(_tree.PasteWatchListCanExecute());
            Assert.False(_tree.AddNewWatchListCommandCanExecute());
        }

        [Fact]
        public void EventSubroutineIsFoundByNumberOrNameAndItsInputKeepsTheLink()
        {
            var input = _context.CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs.First();
            // False is passed as given. The returned event unit's number is written, as
            // invariant-culture text, into the input's SubroutineNumber.
            var eventPou = (EventPou)_workspace.AddNewPouToEventOrFast(input.Address, false);
            var number = eventPou.Number.ToString(System.Globalization.CultureInfo.InvariantCulture);
            Assert.Equal(number, input.SubroutineNumber);
            _workspace.GetPouController(eventPou).PouViewModel.Name = "Alarm";

            // The number text is found with a null configuration, the name only when a
            // configuration is passed, and an unknown number (the number with "9" appended) gives
            // null.
            Assert.Same(eventPou, SubroutineHelper.FindSubroutineByName(number, null));
            Assert.Same(eventPou, SubroutineHelper.FindSubroutineByName("Alarm", _context.CurrentProject.SoftwareConfiguration));
            Assert.Null(SubroutineHelper.FindSubroutineByName(number + "9", null));

            // The input names its subroutine; after a rename, the tree's item links it by number again.
            input.SubroutineNumber = "Alarm";
            _workspace.GetPouController(eventPou).PouViewModel.Name = "Fault";
            SubroutineHelper.UpdateSubroutineNameInLinkedObject(eventPou);
            Assert.Equal(number, input.SubroutineNumber);
            Assert.Same(eventPou, SubroutineHelper.FindSubroutineByName(input.SubroutineNumber, null));
        }
    }
}
