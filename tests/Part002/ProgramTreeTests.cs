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
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, job 9 (program tree): through ProgramTreeController, the base of
    /// ProgramTreePresenter whose tree commands call these methods, since WPF does not run here.
    /// </summary>
    public class ProgramTreeTests
    {
        private readonly Context _context = new Context();
        private readonly TransactionManager _transactions = new TransactionManager();
        private readonly ProgramWorkspaceController _workspace;
        private readonly ProgramTreeController _tree;

        public ProgramTreeTests()
        {
            _workspace = new ProgramWorkspaceController(_context, _transactions);
            _tree = new ProgramTreeController(_context, _transactions, _workspace);
        }

        private System.Collections.ObjectModel.ObservableCollection<PouBase> Mast
        {
            get { return _context.CurrentProject.SoftwareConfiguration.MastPous; }
        }

        [Fact]
        public void AddRenameMoveDeleteUnitsOfMastAndUndo()
        {
            _tree.AddNewPouCommandExecute();
            _tree.AddNewPouCommandExecute();
            var first = (IlLadderPou)Mast[0];
            var second = (IlLadderPou)Mast[1];
            Assert.Equal(new[] { 1, 2 }, Mast.Select(p => p.PouIndex));
            Assert.Single(first.RungEntities);
            Assert.Same(second, _workspace.SelectedPouController.Pou);
            Assert.Contains(second, _context.CurrentProject.SoftwareConfiguration.Pous);

            var controller = _workspace.GetPouController(second);
            controller.PouViewModel.Name = "  Conveyor ";
            Assert.Equal("Conveyor", second.Name);
            _workspace.GetPouController(first).PouViewModel.Name = "conveyor";
            Assert.Equal(string.Empty, first.Name);

            Assert.False(_tree.MoveSelectedPousCommandCanExecute(1));
            Assert.True(_tree.MoveSelectedPousCommandCanExecute(-1));
            _tree.MoveSelectedPousCommandExecute(-1);
            Assert.Equal(new PouBase[] { second, first }, Mast);
            Assert.Equal(1, second.PouIndex);

            _tree.DeleteSelectedPousCommandExecute();
            Assert.Equal(new PouBase[] { first }, Mast);
            Assert.DoesNotContain(second, _context.CurrentProject.SoftwareConfiguration.Pous);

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
            var pou = (IlLadderPou)Mast[0];
            var unit = (IlLadderController)_workspace.SelectedPouController;
            pou.RungEntities[0].Comment = "start";
            _tree.AddNewRungCommandExecute();
            Assert.Equal(2, unit.Rungs.Count);
            Assert.Same(pou.RungEntities[1], unit.SelectedRung.Entity);

            unit.SelectedRung = unit.Rungs[0];
            _tree.CopySelectedRungsCommandExecute();
            pou.RungEntities[0].Comment = "changed after copy";
            unit.SelectedRung = unit.Rungs[1];
            Assert.True(_tree.PasteRungsAboveSelectedRungCommandCanExecute());
            _tree.PasteRungsAboveSelectedRungCommandExecute();

            Assert.Equal(3, pou.RungEntities.Count);
            var pasted = pou.RungEntities[1];
            Assert.Equal("start", pasted.Comment);
            Assert.NotEqual(pou.RungEntities[0].Id, pasted.Id);
            Assert.Equal(new[] { 0, 1, 2 }, pou.RungEntities.Select(r => r.RungIndex));
            Assert.Same(pasted, unit.SelectedRung.Entity);

            _transactions.Undo();
            Assert.Equal(2, pou.RungEntities.Count);
            Assert.Equal(2, unit.Rungs.Count);
        }

        [Fact]
        public void PastedFreeUnitsIntoMastAndFreeTaskAreCopiesWithFreeNamesAndNumbers()
        {
            _workspace.AddNewFreePou(LanguageType.IlLadder, -1);
            var free = _context.CurrentProject.SoftwareConfiguration.FreePous[0];
            free.Name = "Alarm";
            _tree.CopySelectedPousCommandExecute();
            Assert.False(_tree.GrafcetInClipboard());

            _tree.PastePousCommandToTaskFreeExecute();
            _tree.PastePousCommandToMastExecute();

            var freePous = _context.CurrentProject.SoftwareConfiguration.FreePous;
            Assert.Equal(new[] { 0, 1 }, freePous.Select(p => p.Number));
            Assert.Equal("Alarm_1", freePous[1].Name);
            Assert.IsType<IlLadderPou>(Mast[0]);
            Assert.Equal("Alarm_2", Mast[0].Name);
            Assert.NotSame(free.RungEntities[0], ((IlLadderPou)Mast[0]).RungEntities[0]);
        }

        [Fact]
        public void NothingChangesWhileTheProjectIsLockedOrTheUnitIsBusy()
        {
            _tree.AddNewPouCommandExecute();
            Assert.True(_tree.AddNewRungCommandCanExecute());

            ClipboardHelper.SetData(null);
            Assert.False(_tree.PasteRungsCommandCanExecute());
            _context.ApplicationContext.IsLocked = true;
            Assert.False(_tree.AddNewPouCommandCanExecute());
            Assert.False(_tree.DeleteSelectedPousCommandCanExecute());
            Assert.True(_tree.CopySelectedPousCommandCanExecute());
        }

        [Fact]
        public void AddAndDeleteWatchListsThenUndo()
        {
            var watchLists = _context.CurrentProject.SoftwareConfiguration.WatchLists;
            Assert.False(_tree.DeleteSelectedWatchListCommandCanExecute());
            _tree.AddNewWatchListCommandExecute();
            _tree.AddNewWatchListCommandExecute();
            Assert.Equal(new[] { "WatchList0", "WatchList1" }, watchLists.Select(w => w.Name));
            Assert.Same(watchLists[1], _workspace.WatchListController.SelectedWatchList.Entity);

            _tree.DeleteSelectedWatchListCommandExecute();
            Assert.Equal(new[] { "WatchList0" }, watchLists.Select(w => w.Name));
            _tree.AddNewWatchListCommandExecute();
            Assert.Equal("WatchList1", watchLists[1].Name);

            _transactions.Undo();
            _transactions.Undo();
            Assert.Equal(new[] { "WatchList0", "WatchList1" }, watchLists.Select(w => w.Name));

            watchLists[1].Items.Add(new JaldeMex.Automation.SoMachineBasic.Entities.Program.WatchListItemEntity { Address = "%M0" });
            _workspace.WatchListController.SelectWatchList(_workspace.WatchListController.GetWatchListViewModel(watchLists[1].Id), false);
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
            var project = SoMachineBasicContext.Instance.CurrentProject;
            var plc = project.HardwareConfiguration.Plc;
            var oldCpu = plc.Cpu;
            var eventPou = new EventPou { Name = "Alarm", Number = 4, EventAddress = "%I0.2" };
            var input = new DigitalInput { Address = "%I0.2", SubroutineNumber = "Alarm" };
            plc.Cpu = new CpuDeviceObject();
            plc.Cpu.DigitalInputs.Add(input);
            project.SoftwareConfiguration.EventPous.Add(eventPou);
            try
            {
                Assert.Same(eventPou, SubroutineHelper.FindSubroutineByName("4", null));
                Assert.Same(eventPou, SubroutineHelper.FindSubroutineByName("Alarm", project.SoftwareConfiguration));
                Assert.Null(SubroutineHelper.FindSubroutineByName("5", null));

                eventPou.Name = "Fault";
                SubroutineHelper.UpdateSubroutineNameInLinkedObject(eventPou);
                Assert.Equal("4", input.SubroutineNumber);
                Assert.Same(eventPou, SubroutineHelper.FindSubroutineByName(input.SubroutineNumber, null));
            }
            finally
            {
                project.SoftwareConfiguration.EventPous.Remove(eventPou);
                plc.Cpu = oldCpu;
            }
        }

        private sealed class Context : ISoMachineBasicContext
        {
            public IApplicationContext ApplicationContext { get; } = new ApplicationContext();

            public ProjectDescriptor CurrentProject { get; } = new ProjectDescriptor();

            public PlcObjects PlcObjects { get { return new PlcObjects(this); } }
        }
    }
}
