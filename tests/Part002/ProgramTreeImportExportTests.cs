/*
 * Exports every MAST program unit to a file and imports that file back as free units, through
 * ProgramWorkspaceController and a stub view that returns the folder and file paths a dialog would
 * supply. Each test registers the start services, creates a fresh default project and writes into
 * its own random temp folder. Dispose resets the project and deletes that folder. The controller
 * takes its export folder and import file from the attached view, so the view is attached before
 * any call and its fields are set before each export or import.
 */
using System;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, program tree import/export: through the workspace controller that the tree
    /// presenter's commands call, on the services and the new project of the start.
    /// </summary>
    public class ProgramTreeImportExportTests : IDisposable
    {
        private readonly ProgramWorkspaceController _workspace;
        private readonly View _view = new View();
        /// <summary>
        /// A random file name under the temp path gives each test instance its own folder. The
        /// constructor creates it, and Dispose removes it recursively.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ProgramTreeImportExportTests()
        {
            Directory.CreateDirectory(_dir);
            // The cast below needs this factory: after registration the locator resolves
            // IProgramWorkspaceController to this concrete type, and any other type would make the
            // cast throw.
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            _workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            _workspace.AttachedView = _view;
        }

        public void Dispose()
        {
            _workspace.AttachedView = null;
            // The project lives in a shared context, so recreating the default project leaves the
            // start state for the next test.
            StartProject.CreateNew(StartProject.DefaultReference);
            Directory.Delete(_dir, true);
        }

        private SoftwareConfiguration Software
        {
            // The current project is read on every access rather than cached, so it follows any
            // project that CreateNew puts in place.
            get { return SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration; }
        }

        [Fact]
        public void MastUnitsExportedAndImportedAsFreeUnits()
        {
            // Single throws unless the new project holds exactly one MAST unit, and the cast
            // assumes that unit has an IL/ladder editor.
            var ladder = (IlLadderController)_workspace.GetPouController(Software.MastPous.Single());
            ladder.PouViewModel.Name = "Conveyor";
            var rung = ladder.SelectedRung;
            // Languages[1] puts the rung in its IL text form, whose instruction lines are edited
            // below. The other tests show such rungs holding lines such as LD and ST.
            rung.SelectedLanguage = RungController.Languages[1];
            // The tuple pairs the rung's last line, or null if it has none, with -1. Afterwards
            // the rung's last line is the new one, which the next two lines fill in.
            ladder.InsertNewLine(Tuple.Create(rung.InstructionLines.LastOrDefault(), -1));
            rung.InstructionLines.Last().InstText = "LD %I0.0";
            rung.InstructionLines.Last().Comment = "start";
            _view.Directory = _dir;
            _workspace.ExportAllMastPous();

            _view.File = Path.Combine(_dir, "MastPous.xml");
            _workspace.ImportAllFreePous();

            var imported = (IlLadderPou)Software.FreePous.Single();
            Assert.Equal("Conveyor", imported.Name);
            // Only non-null instruction texts are compared, so the expected sequence is exactly
            // the one LD line and the "start" comment is not checked.
            Assert.Equal(new[] { "LD %I0.0" }, imported.RungEntities.SelectMany(r => r.InstructionLines).Select(l => l.InstructionLine).Where(l => l != null));
        }

        [Fact]
        public void NoFolderPickedWritesNothing()
        {
            // The view's Directory is still null, so the export has no folder and the test expects
            // the temp folder to stay empty.
            _workspace.ExportAllMastPous();
            Assert.Empty(Directory.GetFiles(_dir));
        }

        /// <summary>
        /// Paths come straight from the public fields. Ask always answers No, so any question the
        /// controller raises during import or export is declined.
        /// </summary>
        private sealed class View : IProgramWorkspaceView
        {
            public string Directory;
            public string File;

            public void ExpandConfiguration() { }
            public void AskApplyMappingChanges() { }
            public void ShowExportConstantsPopup() { }
            public void ShowImportConstantsPopup() { }
            public void ShowExportWatchlistsPopup() { }
            public void ShowImportWatchlistsPopup() { }
            public string GetDirectoryPath() { return Directory; }
            public string GetFilePath(bool multiple = false) { return File; }
            public void CloseCsvView() { }
            public void SetFocusToPouView() { }
            public JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.QuestionResponses Ask(string message, string title, JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.InformationLevel level, JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.QuestionResponses possibleResponses) { return JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.QuestionResponses.No; }
        }
    }
}
