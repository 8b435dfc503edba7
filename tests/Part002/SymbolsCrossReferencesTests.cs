/*
 * Exercises the symbol list, with its CSV export and import, and the cross references search and
 * replace, through the controllers the presenters build on. The constructor gives every test the
 * same setup: a JM-C16R project, the symbol Start on %I0.0, and a MAST unit named Main holding LD
 * %I0.0 (commented "motor start") and ST %Q0.0. Edits go through the shared transaction manager,
 * so tests can undo them. Dispose closes the views the tests opened, restores a default project
 * and deletes the temporary export folder.
 */
using System;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, cross references, and the symbol list with
    /// its CSV import/export, through the controllers the presenters derive from.
    /// </summary>
    public class SymbolsCrossReferencesTests : IDisposable
    {
        private readonly ISoMachineBasicContext _context;
        private readonly ITransactionManager _transactions;
        private readonly ProgramWorkspaceController _workspace;
        private readonly SymbolListController _symbols;
        private readonly RungEntity _rung;
        /// <summary>
        /// The folder has a unique name per test instance, built from a GUID without dashes, so
        /// parallel or repeated runs never share export or import files.
        /// </summary>
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "symbols" + Guid.NewGuid().ToString("N"));

        public SymbolsCrossReferencesTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew("JM-C16R");
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            _transactions = ServiceLocator.Current.GetInstance<ITransactionManager>();
            _context.CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs[0].Symbol = "Start";
            _workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            // AddNewMastPou returns the new unit with one rung, which _rung keeps. The two
            // instruction lines are then added straight to that rung's entity.
            var pou = (IlLadderPou)_workspace.AddNewMastPou(LanguageType.IlLadder, -1);
            pou.Name = "Main";
            _rung = pou.RungEntities[0];
            _rung.InstructionLines.Add(new InstructionLineEntity { InstructionLine = "LD %I0.0", Comment = "motor start" });
            _rung.InstructionLines.Add(new InstructionLineEntity { InstructionLine = "ST %Q0.0" });
            // The symbol list controller is built around a fresh ConnectionController.
            _symbols = new SymbolListController(new ConnectionController());
            Directory.CreateDirectory(_folder);
        }

        public void Dispose()
        {
            // CloseViewCommandExecute("0") always closes the first displayed view. Looping until
            // the count is zero closes every view whatever order they were opened in.
            while (_workspace.DisplayedViewCount > 0)
            {
                _workspace.CloseViewCommandExecute("0");
            }
            StartProject.CreateNew(StartProject.DefaultReference);
            Directory.Delete(_folder, true);
        }

        private BasePlcObject Io(string address)
        {
            // First throws when no object has that address, so a misspelt address fails the test
            // at once.
            return _context.PlcObjects.First(o => o.Address == address);
        }

        [Fact]
        public void SymbolsAreExportedAndImportedAsCsvWithRefusedLinesReported()
        {
            _symbols.UpdateSymbolsList();
            // Only objects that carry a symbol are listed. That is %I0.0 alone at this point.
            Assert.Equal(new[] { "%I0.0" }, _symbols.SymbolListItemViewModels.Select(r => r.Address));

            _symbols.ExportDirectory = _folder;
            _symbols.ExportCommandExecute();
            // The export is semicolon separated with a header row. An empty comment still leaves a
            // trailing separator.
            Assert.Equal(new[] { "Address;Symbol;Comment", "%I0.0;Start;" }, File.ReadAllLines(_symbols.ExportFilePath));

            var file = Path.Combine(_folder, "in.csv");
            // One valid line carries a quoted comment that contains the separator. The other lines
            // use an unknown address, a name that differs from Start only in case, and a name
            // starting with a digit.
            File.WriteAllLines(file, new[] { "Address;Symbol;Comment", "%I0.1;Stop;\"halt; now\"", "%I9.9;Ghost;", "%Q0.0;start;", "%Q0.0;1Bad;" });
            _symbols.ImportFilePath = file;
            Assert.True(_symbols.ImportCommandCanExecute());
            _symbols.ImportCommandExecute();

            Assert.Equal("Stop", Io("%I0.1").Symbol);
            // The quotes are removed and the semicolon inside them is kept as part of the comment.
            Assert.Equal("halt; now", Io("%I0.1").Comment);
            Assert.Null(Io("%Q0.0").Symbol);
            // Each refused line adds one error report, and refused lines change nothing: %Q0.0
            // stays without a symbol.
            Assert.Equal(3, _symbols.ReportMessages.Count(m => m.Level == DeviceMessageLevel.Error));
            Assert.Equal(new[] { "%I0.0", "%I0.1" }, _symbols.SymbolListItemViewModels.Select(r => r.Address));

            // The whole import is one transaction, so a single Undo removes the imported symbol.
            _transactions.Undo();
            Assert.Null(Io("%I0.1").Symbol);
        }

        [Fact]
        public void EditedSymbolsApplyTogetherAndADissociatedCustomSymbolIsRemoved()
        {
            _symbols.CustomSymbolExpression = "%MW3:X2";
            _symbols.CustomSymbolName = "start";
            // Start already exists, so the lower-case start is refused. Symbol names therefore
            // clash regardless of case.
            Assert.False(_symbols.AddCustomSymbolCommandCanExecute());
            _symbols.CustomSymbolName = "Ready";
            _symbols.AddCustomSymbolCommandExecute();
            Assert.True(_context.PlcObjects.ContainsSymbol("Ready"));
            // The added custom symbol becomes the selected row.
            Assert.Equal("Ready", _symbols.SelectedSymbolItemViewModel.Symbol);

            _symbols.SelectedSymbolItemsViewModels.Add(_symbols.SelectedSymbolItemViewModel);
            // Dissociating only marks the change; the symbol is still present until ApplyAll
            // commits every pending edit together.
            _symbols.DissociateSymbolCommandExecute();
            Assert.True(_symbols.ApplyAllCommandCanExecute());
            _symbols.ApplyAllCommandExecute();
            Assert.False(_context.PlcObjects.ContainsSymbol("Ready"));
            // A dissociated custom symbol is removed outright rather than kept without a name.
            // Only %I0.0 stays listed.
            Assert.Equal(new[] { "%I0.0" }, _symbols.SymbolListItemViewModels.Select(r => r.Address));
        }

        [Fact]
        public void DefaultSymbolsAreAssignedAndOnlyUnusedOnesDeleted()
        {
            Io("%I0.0").Symbol = null;
            _symbols.AssignDefaultSymbolsCommandExecute();
            // Default names come from the address without the percent sign and with the dot as an
            // underscore: %I0.0 becomes I0_0.
            Assert.Equal(new[] { "I0_0", "I0_1", "Q0_0" }, new[] { "%I0.0", "%I0.1", "%Q0.0" }.Select(a => Io(a).Symbol));

            _symbols.DeleteDefaultSymbolsCommandExecute();
            // Deleting default symbols removes them only from objects the program does not use.
            // %I0.0 and %Q0.0 appear in the rung, so they keep theirs.
            Assert.Equal(new[] { "I0_0", null, "Q0_0" }, new[] { "%I0.0", "%I0.1", "%Q0.0" }.Select(a => Io(a).Symbol));
        }

        [Fact]
        public void ReferencesOfASymbolAreFoundAndReplacedInEachUnitWithUndo()
        {
            // A second unit without a name, as the editor adds it (the start's unit has none either).
            var second = (IlLadderPou)_workspace.AddNewMastPou(LanguageType.IlLadder, -1);
            var secondLine = new InstructionLineEntity { InstructionLine = "LDN %I0.0" };
            second.RungEntities[0].InstructionLines.Add(secondLine);
            var crossReferences = new CrossReferencesController(_workspace);
            // The search text matches the symbol Start of %I0.0, so the lines using %I0.0 in both
            // units are found. Results list Main's line first.
            crossReferences.SearchReferences("start");
            Assert.Equal(2, crossReferences.SearchResults.Count);
            var found = crossReferences.SearchResults[0];
            Assert.Equal("Main", found.PouName);
            Assert.Equal("%I0.0", found.BaseObjectAddress);
            Assert.Equal(ProgramTreeItemType.DigitalInput, found.TreeItemType);

            crossReferences.SearchInComments = true;
            crossReferences.SearchReferences("motor");
            // With comments included, motor matches only the comment of the LD line.
            Assert.Single(crossReferences.SearchResults);

            crossReferences.SearchInComments = false;
            crossReferences.SearchReferences("%I0.0");
            crossReferences.ReplaceText = "%I0.1";
            // Replacing works on the current results, here every %I0.0 operand in both units. The
            // results are refreshed to show the new expression.
            crossReferences.ReplaceCommandExecute();
            Assert.Equal("LD %I0.1", _rung.InstructionLines[0].InstructionLine);
            Assert.Equal("LDN %I0.1", secondLine.InstructionLine);
            Assert.All(crossReferences.SearchResults, r => Assert.Equal("%I0.1", r.Expression));
            // The replacement in both units is one transaction, so one Undo restores both lines.
            _transactions.Undo();
            Assert.Equal("LD %I0.0", _rung.InstructionLines[0].InstructionLine);
            Assert.Equal("LDN %I0.0", secondLine.InstructionLine);

            // A search from a mapping grid opens the cross references pane and shows there too.
            _workspace.ShowCrossRefFromGridsCommandExecute("%Q0.0");
            Assert.Contains(_workspace.DisplayedViews, v => v.Item1 == WorkspaceViewType.CrossReferenceView);
            Assert.Equal("%Q0.0", Assert.Single(crossReferences.SearchResults).BaseObjectAddress);
        }
    }
}
