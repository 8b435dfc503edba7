/*
 * Drives ProgramWorkspaceController's entry points, which its presenter's commands call, on a
 * fresh default project: constant CSV import and export, watch-list import, adding a rung's
 * objects to a watch list, converting every ladder rung to IL, ladder column and line editing,
 * rung and element copy and paste, adding units, and the transaction manager with the project
 * lock. FakeView stands in for the UI: it returns the folder and file paths a dialog would, and
 * records the name of the last UI call so the tests can check which popup was opened or closed.
 * Every change goes through the shared transaction manager, so each undo assertion checks how much
 * one UndoCommandExecute reverses. Dispose restores the constant export type, clears the lock,
 * recreates the project and deletes the temp folder.
 */
using System;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, the program workspace's entry points: through ProgramWorkspaceController (the base of
    /// ProgramWorkspacePresenter, whose commands call these methods), since WPF does not run here,
    /// on the services and the new project of the start.
    /// </summary>
    public class ProgramWorkspaceTests : IDisposable
    {
        /// <summary>
        /// A GUID makes the temp folder unique per test instance. The constructor creates it, and
        /// Dispose deletes it recursively.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "pw" + Guid.NewGuid().ToString("N"));
        private readonly ISoMachineBasicContext _context;
        private readonly FakeView _view = new FakeView();
        private readonly ProgramWorkspaceController _controller;

        public ProgramWorkspaceTests()
        {
            Directory.CreateDirectory(_dir);
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            _controller = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            _controller.AttachedView = _view;
        }

        public void Dispose()
        {
            _controller.AttachedView = null;
            // One test switches the export type to AsciiWord on the controller, so it is put back
            // to DecWord here.
            _controller.ConstantImportExportController.ExportType = ConstantExportType.DecWord;
            _context.ApplicationContext.IsLocked = false;
            StartProject.CreateNew(StartProject.DefaultReference);
            Directory.Delete(_dir, true);
        }

        private SoftwareConfiguration Software
        {
            get { return _context.CurrentProject.SoftwareConfiguration; }
        }

        /// <summary>The editor of the MAST POU that the start's project has, shown in the workspace.</summary>
        private IlLadderController OpenMain()
        {
            // Opening the unit makes its editor the selected controller, which the cast expects to
            // be IL/ladder.
            _controller.OpenPou(Software.MastPous[0]);
            return (IlLadderController)_controller.SelectedPouController;
        }

        [Fact]
        public void ConstantsAreExportedAndImportedAsCsvAndTheImportIsUndoable()
        {
            var constants = _controller.ConstantImportExportController;
            var file = Path.Combine(_dir, "in.csv");
            // The file has no header line, and rows are given as address, value and optional
            // symbol, with %KW1 before %KW0.
            File.WriteAllLines(file, new[] { "%KW1;16706;AB", "%KW0;7" });
            constants.ImportFilePath = file;
            constants.ImportConstantCommandExecute();

            // Opening the export popup goes through the view, which records
            // ShowExportConstantsPopup.
            _controller.ConstantImportExportController.ExportConstantPopupCommandExecute();
            Assert.Equal("ShowExportConstantsPopup", _view.LastCall);
            _view.Directory = _dir;
            // The export folder comes from the view's Directory, and only then does the export
            // command become available.
            constants.ChooseExportDirectoryCommandExecute();
            Assert.True(constants.ExportConstantCommandCanExecute());
            constants.ExportConstantCommandExecute();
            // The export writes a header and then rows in address order, %KW0 before %KW1, even
            // though they were imported the other way round. An empty symbol leaves a trailing
            // semicolon, and the CSV view is closed afterwards.
            Assert.Equal(new[] { "Address;Value;Symbol", "%KW0;7;", "%KW1;16706;AB" }, File.ReadAllLines(constants.ExportFilePath));
            Assert.Equal("CloseCsvView", _view.LastCall);

            // With AsciiWord the value column of %KW1 becomes "AB" while its symbol stays "AB".
            constants.ExportType = ConstantExportType.AsciiWord;
            constants.ExportConstantCommandExecute();
            Assert.Equal("%KW1;AB;AB", File.ReadAllLines(constants.ExportFilePath)[2]);

            // This time there is a header line, which is skipped. %KW0 is updated to 42 and %KW5
            // is created with the symbol "Five".
            File.WriteAllLines(file, new[] { "Address;Value", "%KW0;42", "%KW5;3;Five" });
            _view.File = file;
            constants.ChooseImportFilePathCommandExecute();
            constants.ImportConstantCommandExecute();
            Assert.Equal("42", ((ConstantWord)_context.PlcObjects.GetPlcObject("%KW0", false, false)).Value);
            Assert.Equal("Five", ((ConstantWord)_context.PlcObjects.GetPlcObject("%KW5", false, false)).Symbol);

            // One undo reverts the whole second import: %KW0 goes back to 7 and %KW5 is removed.
            _controller.UndoCommandExecute();
            Assert.Equal("7", ((ConstantWord)_context.PlcObjects.GetPlcObject("%KW0", false, false)).Value);
            Assert.Null(_context.PlcObjects.GetPlcObject("%KW5", false, false));
        }

        [Fact]
        public void AWatchListIsImportedUnderAFreeNameAndTheImportIsUndoable()
        {
            var watchLists = Software.WatchLists;
            var source = Path.Combine(_dir, "Table.csv");
            File.WriteAllLines(source, new[] { "Address;Symbol", "%MW3;Speed" });
            _controller.WatchlistImportFilePath = source;
            // The first import adds a list named after the file, "Table". The second import below
            // finds that name taken and uses "Table_1", with its one %MW3 item.
            _controller.ImportWatchlistCommandExecute();

            Assert.True(_controller.ImportWatchlistCommandCanExecute());
            _controller.ImportWatchlistCommandExecute();
            Assert.Equal(2, watchLists.Count);
            Assert.Equal("Table_1", watchLists[1].Name);
            Assert.Equal("%MW3", watchLists[1].Items.Single().Address);

            // Undo removes only the second imported list, and redo brings it back.
            _controller.UndoCommandExecute();
            Assert.Single(watchLists);
            _controller.RedoCommandExecute();
            Assert.Equal(2, watchLists.Count);
        }

        [Fact]
        public void ObjectsOfTheSelectedRungAreAddedToTheWatchListOnce()
        {
            // A new watch list is added through the tree, and it already holds %I0.0.
            new ProgramTreeController().AddNewWatchListCommandExecute();
            _controller.WatchListController.AddNewObjectToWatchListCommandExecute("%I0.0", null);
            var list = Software.WatchLists.Single();
            var ladder = OpenMain();
            // The rung is still empty, so there is nothing to add.
            Assert.False(_controller.AddRungObjectsToWatchListCanExecute());

            // The contact is written "%i0.0" in lower case. The expected list holds %I0.0 once, so
            // an address that is already present, in any case, is not added again. %M4 and %Q0.1
            // are appended after it.
            foreach (var element in new[] { Tuple.Create(ProgramElementTypes.LadderProgramInput, 0, "%i0.0"), Tuple.Create(ProgramElementTypes.LadderProgramInputClosed, 1, "%M4"), Tuple.Create(ProgramElementTypes.LadderProgramOutputCoil, 10, "%Q0.1") })
            {
                ladder.SelectedTool = new LadderProgramElement(element.Item1);
                ladder.SelectedRung.AddNewElement(new LadderCell { Row = 0, Column = element.Item2, LadderProgramElement = ladder.SelectedTool, Connection = Connections.LeftConnected }, false).Descriptor = element.Item3;
            }
            Assert.True(_controller.AddRungObjectsToWatchListCanExecute());
            _controller.AddRungObjectsToWatchListExecute();

            Assert.Equal(new[] { "%I0.0", "%M4", "%Q0.1" }, list.Items.Select(i => i.Address));
            // Every object of the rung is now in the list, so the command is refused.
            Assert.False(_controller.AddRungObjectsToWatchListCanExecute());
        }

        [Fact]
        public void ConvertAllTurnsEveryLadderRungOfTheProjectToIlAsOneUndoStep()
        {
            // A second MAST unit is added so that the conversion has to cover more than one unit.
            _controller.AddNewMastPou(LanguageType.IlLadder, -1);
            foreach (var pou in Software.MastPous)
            {
                var ladder = (IlLadderController)_controller.GetPouController(pou);
                ladder.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramInput);
                ladder.SelectedRung.AddNewElement(new LadderCell { Row = 0, Column = 0, LadderProgramElement = ladder.SelectedTool, Connection = Connections.LeftConnected }, false).Descriptor = "%I0.0";
                ladder.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOutputCoil);
                ladder.SelectedRung.AddNewElement(new LadderCell { Row = 0, Column = 10, LadderProgramElement = ladder.SelectedTool, Connection = Connections.LeftConnected }, false).Descriptor = "%Q0.0";
                ladder.SelectedTool = new LadderProgramElement(ProgramElementTypes.HorizontalConnector);
                // Horizontal connectors fill columns 1 to 9, linking the contact at column 0 to
                // the coil at column 10 so the row is complete.
                for (int c = 1; c < 10; c++) ladder.SelectedRung.AddNewElement(new LadderCell { Row = 0, Column = c, LadderProgramElement = ladder.SelectedTool, Connection = Connections.LeftConnected }, false);
            }
            // The rung controllers are captured before the conversion, so the assertions after
            // both conversion and undo read the same objects.
            var rungs = _controller.PouControllers.OfType<IlLadderController>().SelectMany(c => c.Rungs).ToList();

            _controller.ConvertAll(RungController.Languages[1]);
            // Both rungs must leave ladder and hold exactly LD %I0.0 and ST %Q0.0.
            Assert.Equal(2, rungs.Count(r => !r.IsLadderSelected && r.InstructionLines.Select(l => l.InstText).SequenceEqual(new[] { "LD %I0.0", "ST %Q0.0" })));

            // A single undo brings every rung back to ladder, so ConvertAll records one step.
            _controller.UndoCommandExecute();
            Assert.All(rungs, r => Assert.True(r.IsLadderSelected));
        }

        [Fact]
        public void LadderColumnsAndLinesAreInsertedAndDeletedAtTheSelectedCellButTheOutputsStay()
        {
            var ladder = OpenMain();
            Func<ProgramElementTypes, int, int, LadderElementViewModel> place = (type, row, column) =>
            {
                ladder.SelectedTool = new LadderProgramElement(type);
                return ladder.SelectedRung.AddNewElement(new LadderCell { Row = row, Column = column, LadderProgramElement = ladder.SelectedTool, Connection = Connections.LeftConnected }, false);
            };
            var contact = place(ProgramElementTypes.LadderProgramInput, 0, 1);
            var coil = place(ProgramElementTypes.LadderProgramOutputCoil, 0, 10);
            var lower = place(ProgramElementTypes.LadderProgramInput, 1, 0);
            // No cell is selected, so inserting a column is refused.
            Assert.False(ladder.InsertLadderColumnCommandCanExecute());

            ladder.UpdateLadderSelection(contact, true);
            // The insertion happens at the selected contact: it moves from column 1 to 2, the coil
            // stays at column 10 and the lower contact at column 0 does not move.
            ladder.InsertLadderColumnCommandExecute();
            Assert.Equal(2, contact.Column);
            Assert.Equal(10, coil.Column);
            Assert.Equal(0, lower.Column);

            // Deleting the selected line removes row 0, contact and coil alike, and moves the
            // lower contact up to row 0. One undo restores all three elements and row 1.
            ladder.DeleteLadderLineCommandExecute();
            Assert.Equal(new[] { lower }, ladder.SelectedRung.LadderElements);
            Assert.Equal(0, lower.Row);
            _controller.UndoCommandExecute();
            Assert.Equal(3, ladder.SelectedRung.LadderElements.Count);
            Assert.Equal(1, lower.Row);

            ladder.UpdateLadderSelection(coil, true);
            // With the output coil selected, deleting its column is refused.
            Assert.False(ladder.DeleteLadderColumnCommandCanExecute());
        }

        [Fact]
        public void CopiedRungsArePastedAboveTheSelectedRungAsOneUndoStep()
        {
            var ladder = OpenMain();
            ladder.SelectedRung.Name = "First";
            ladder.AddNewRungCommandExecute();

            // SelectPreviousRung moves the selection from the new second rung to the first, named
            // "First".
            ladder.SelectPreviousRung(1);
            Assert.Same(ladder.Rungs[0], ladder.SelectedRung);
            ladder.Copy();
            ladder.SelectNextRung(0);
            Assert.True(ladder.PasteRungsCommandCanExecute());
            // The copy is pasted at the selected rung's index 1, giving First, its copy and the
            // unnamed rung. The copy is a separate entity, and one undo removes it.
            ladder.PasteRungsCommandExecute(_controller.GetSelectedRungController().Entity.RungIndex);
            Assert.Equal(new[] { "First", "First", null }, ladder.Rungs.Select(r => r.Entity.Name));
            Assert.NotSame(ladder.Rungs[0].Entity, ladder.Rungs[1].Entity);
            _controller.UndoCommandExecute();
            Assert.Equal(2, ladder.Rungs.Count);
        }

        [Fact]
        public void CutLadderElementsArePastedFloatingFromTheTopLeftCell()
        {
            var ladder = OpenMain();
            ladder.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramInput);
            var a = ladder.SelectedRung.AddNewElement(new LadderCell { Row = 1, Column = 2, LadderProgramElement = ladder.SelectedTool }, false);
            var b = ladder.SelectedRung.AddNewElement(new LadderCell { Row = 2, Column = 3, LadderProgramElement = ladder.SelectedTool }, false);
            a.Descriptor = "%M1";
            ladder.SelectAllSelectedRungItems();
            // Nothing has been cut or copied yet, so there is nothing to paste.
            Assert.False(ladder.CanPasteLadderItems());

            ladder.CutSelectedLadderItems();
            Assert.Empty(ladder.SelectedRung.LadderElements);
            ladder.PasteLadderItems();

            var pasted = ladder.SelectedRung.LadderElements.OrderBy(e => e.Row).ToList();
            // The paste keeps the elements' offsets but moves the top-left cell (1,2) to (0,0), so
            // (2,3) becomes (1,1). The descriptor "%M1" stays with its element.
            Assert.Equal(new[] { Tuple.Create(0, 0, "%M1"), Tuple.Create(1, 1, (string)null) }, pasted.Select(e => Tuple.Create(e.Row, e.Column, e.Descriptor)));
            Assert.All(pasted, e => Assert.True(e.IsFloating && e.IsSelected));
            // The pasted elements are floating and selected, and the test expects copy and cut to
            // be unavailable in that state.
            Assert.False(ladder.CanCopyCutSelectedLadderItems());
        }

        [Fact]
        public void UnitsAddedFromTheEditorAreOpenedAndTheAdditionIsUndoable()
        {
            var software = Software;
            _controller.AddNewMastPouCommandExecute();
            var ladder = Assert.IsType<IlLadderController>(_controller.SelectedPouController);
            Assert.Single(ladder.Rungs);
            Assert.Contains(ladder.Pou, software.MastPous);
            // Adding a unit opens it in the program editor with one rung.
            Assert.Equal(WorkspaceViewType.ProgramEditor, _controller.CurrentView);

            _controller.AddNewFreePouCommandExecute();
            _controller.AddNewFreePouCommandExecute();
            // Free units are numbered from 0, and one undo removes only the last one added.
            Assert.Equal(new[] { 0, 1 }, software.FreePous.Select(p => p.Number));
            _controller.UndoCommandExecute();
            Assert.Single(software.FreePous);
        }

        [Fact]
        public void TheEditorCopyServiceCopiesTheSelectedRungAndPastesItAfterIt()
        {
            _controller.AddNewMastPouCommandExecute();
            var unit = _controller.SelectedPouController;
            var ladder = (IlLadderController)unit;
            ladder.SelectedRung.Entity.Comment = "start";
            // With one rung selected the highest copy type is Rung. After the copy the clipboard
            // offers Rungs, and the paste puts the copy after the selected rung.
            Assert.Equal(CopyType.Rung, unit.GetHighestCopyType);
            unit.Copy();
            Assert.Equal(CopyType.Rungs, unit.GetHighestPasteType);
            unit.Paste();
            Assert.Equal(new[] { "start", "start" }, ladder.Rungs.Select(r => r.Entity.Comment));

            // A lock blocks paste and cut but still allows copy, which does not change the
            // project.
            _context.ApplicationContext.IsLocked = true;
            Assert.False(unit.CanPaste());
            Assert.False(unit.CanCut());
            Assert.True(unit.CanCopy());
        }

        [Fact]
        public void ANewChangeEmptiesTheRedoStackAndALockedProjectCannotBeChanged()
        {
            var manager = ServiceLocator.Current.GetInstance<ITransactionManager>();
            int value = 0;
            manager.Record(new JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands.UndoRedoCommand("a", () => value = 0, () => value = 1));
            manager.Undo();
            Assert.True(manager.CanRedo);
            // Recording a new command after an undo empties the redo stack.
            manager.Record(new JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands.UndoRedoCommand("b", () => { }, () => { }));
            Assert.False(manager.CanRedo);

            _context.ApplicationContext.IsLocked = true;
            _controller.SelectedProgramTreeItemType = ProgramTreeItemType.MasterTask;
            // The master task editor is shown and its period and scan mode are edited, yet with
            // the project locked the test expects saving and opening the constant import popup to
            // be refused.
            _controller.UpdateDisplayedView(null);
            _controller.TasksView.TaskEditorManager.Task.Period = 50;
            _controller.TasksView.TaskEditorManager.Task.ScanMode = TaskScanMode.Periodic;
            Assert.False(_controller.SaveMastTaskCommandCanExecute());
            Assert.False(_controller.ConstantImportExportController.ImportConstantPopupCommandCanExecute());
        }

        /// <summary>
        /// LastCall keeps the name of the latest parameterless UI method called. The path methods
        /// return the public fields, and Ask always answers No.
        /// </summary>
        private sealed class FakeView : IProgramWorkspaceView
        {
            public string LastCall;
            public string Directory;
            public string File;

            public void ExpandConfiguration() { LastCall = "ExpandConfiguration"; }
            public void AskApplyMappingChanges() { LastCall = "AskApplyMappingChanges"; }
            public void ShowExportConstantsPopup() { LastCall = "ShowExportConstantsPopup"; }
            public void ShowImportConstantsPopup() { LastCall = "ShowImportConstantsPopup"; }
            public void ShowExportWatchlistsPopup() { LastCall = "ShowExportWatchlistsPopup"; }
            public void ShowImportWatchlistsPopup() { LastCall = "ShowImportWatchlistsPopup"; }
            public string GetDirectoryPath() { return Directory; }
            public string GetFilePath(bool multiple = false) { return File; }
            public void CloseCsvView() { LastCall = "CloseCsvView"; }
            public void SetFocusToPouView() { LastCall = "SetFocusToPouView"; }
            public JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.QuestionResponses Ask(string message, string title, JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.InformationLevel level, JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.QuestionResponses possibleResponses) { return JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.QuestionResponses.No; }
        }
    }
}
