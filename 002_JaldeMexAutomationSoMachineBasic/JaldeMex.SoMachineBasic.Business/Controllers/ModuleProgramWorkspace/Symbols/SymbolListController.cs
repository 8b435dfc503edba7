/*
 * Edits the symbols of the project's objects. UpdateSymbolsList rebuilds the rows from every
 * object that has a symbol. Rows hold their edits until ApplyAll or CancelAll. Custom symbols,
 * default I/O symbols and CSV import go through Record, so each change is applied at once and
 * undone as one step in the workspace's undo history. Import and export use a configurable
 * separator, with quoting where it is needed. Most commands need an editable, unlocked
 * configuration, and every call to the view is skipped when none is attached.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// The symbol list: every object of the project that holds a symbol, its edits (applied or
    /// cancelled together), custom symbols, default symbols of the I/O, and CSV import/export
    /// ("address;symbol;comment").
    /// </summary>
    public class SymbolListController : BaseController<ISymbolListView>
    {
        /// <summary>
        /// Used as the title of the error popup and of the import report.
        /// </summary>
        public const string ReportName = "Symbols";

        /// <summary>
        /// A letter or an underscore, then letters, digits and underscores: "Motor_1" matches,
        /// "1Motor" and "Motor-1" do not.
        /// </summary>
        private static readonly Regex SymbolPattern = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");
        /// <summary>
        /// Matches I/O addresses such as "%I0.1" or "%qw2.3", in either case; a memory address like
        /// "%MW0" does not match.
        /// </summary>
        private static readonly Regex IoAddress = new Regex(@"^%(I|Q|IW|QW)(\d+)\.(\d+)$", RegexOptions.IgnoreCase);

        private ProgramWorkspaceController _programWorkspaceController;
        private ObservableCollection<SymbolListItemViewModel> _symbolListItemViewModels = new ObservableCollection<SymbolListItemViewModel>();
        private SymbolListItemViewModel _selectedSymbolItemViewModel;
        private string _searchText;
        private string _symbolText;
        private string _customSymbolExpression;
        private string _customSymbolName;
        private string _importFilePath;
        private string _exportDirectory;

        public SymbolListController(ConnectionController connection)
            : base(connection.Context)
        {
            Connection = connection;
            SelectedSymbolItemsViewModels = new ObservableCollection<SymbolListItemViewModel>();
            ReportMessages = new List<ReportMessage>();
            ExportFileName = "Symbols";
            IncludeHeaders = true;
            Separator = ";";
            // Starts dirty, so the rows are read from the project the first time they are needed.
            IsSymbolListVmDirty = true;
        }

        public ConnectionController Connection { get; private set; }

        /// <summary>
        /// The program workspace whose objects, cross references and undo history the list uses.
        /// </summary>
        public ProgramWorkspaceController ProgramWorkspaceController
        {
            // Resolved once through the service locator and then cached; it stays null when the
            // registered instance is not a ProgramWorkspaceController.
            get { return _programWorkspaceController ?? (_programWorkspaceController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>() as ProgramWorkspaceController); }
        }

        public ObservableCollection<SymbolListItemViewModel> SymbolListItemViewModels
        {
            get { return _symbolListItemViewModels; }
            private set
            {
                // The whole collection is replaced, and the notification makes the grid bind to
                // the new one.
                _symbolListItemViewModels = value;
                RaisePropertyChanged("SymbolListItemViewModels");
            }
        }

        public SymbolListItemViewModel SelectedSymbolItemViewModel
        {
            get { return _selectedSymbolItemViewModel; }
            set
            {
                _selectedSymbolItemViewModel = value;
                RaisePropertyChanged("SelectedSymbolItemViewModel");
            }
        }

        /// <summary>
        /// The rows selected in the grid.
        /// </summary>
        public ObservableCollection<SymbolListItemViewModel> SelectedSymbolItemsViewModels { get; private set; }

        /// <summary>
        /// True when the rows must be read again from the project before being shown.
        /// </summary>
        public bool IsSymbolListVmDirty { get; set; }

        /// <summary>
        /// The address (or symbol) of the right-clicked cell.
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set { _searchText = value; RaisePropertyChanged("SearchText"); }
        }

        /// <summary>
        /// The symbol of the right-clicked cell, or empty.
        /// </summary>
        public string SymbolText
        {
            get { return _symbolText; }
            set { _symbolText = value; RaisePropertyChanged("SymbolText"); }
        }

        public string CustomSymbolExpression
        {
            get { return _customSymbolExpression; }
            set { _customSymbolExpression = value; RaisePropertyChanged("CustomSymbolExpression"); }
        }

        public string CustomSymbolName
        {
            get { return _customSymbolName; }
            set { _customSymbolName = value; RaisePropertyChanged("CustomSymbolName"); }
        }

        public string ImportFilePath
        {
            get { return _importFilePath; }
            set { _importFilePath = value; RaisePropertyChanged("ImportFilePath"); }
        }

        public string ExportDirectory
        {
            get { return _exportDirectory; }
            set { _exportDirectory = value; RaisePropertyChanged("ExportDirectory"); }
        }

        public string ExportFileName { get; set; }

        public bool IncludeHeaders { get; set; }

        public string Separator { get; set; }

        public string ExportFilePath
        {
            // With file name "Symbols", this gives Symbols.csv inside the chosen directory; with
            // no directory it is the bare file name.
            get { return Path.Combine(ExportDirectory ?? string.Empty, ExportFileName + ".csv"); }
        }

        /// <summary>
        /// The messages of the last import.
        /// </summary>
        public IList<ReportMessage> ReportMessages { get; private set; }

        private bool CanEdit
        {
            get { return ApplicationContext.CanEditConfiguration && !ApplicationContext.IsLocked; }
        }

        private IEnumerable<BasePlcObject> AllObjects
        {
            get { return Context.PlcObjects; }
        }

        /// <summary>
        /// Reads the rows again from the objects holding a symbol (the selection follows its address)
        /// and lets the view edit them only while the project can be changed.
        /// </summary>
        public void UpdateSymbolsList()
        {
            // The selection is remembered by object, not by row, because every row is created anew
            // below.
            var selected = SelectedSymbolItemViewModel == null ? null : SelectedSymbolItemViewModel.BaseObject;
            foreach (var row in SymbolListItemViewModels)
            {
                // Old rows are unsubscribed before they are dropped, since new rows take their
                // place.
                row.UnsubscribeEvent();
            }
            var all = AllObjects.ToList();
            // Only objects with a symbol get a row. Distinct drops an object listed twice, and
            // rows sort by address, ignoring case. Each row gets the full object list as its
            // SymbolScope.
            SymbolListItemViewModels = new ObservableCollection<SymbolListItemViewModel>(all
                .Where(o => !string.IsNullOrEmpty(o.Symbol)).Distinct()
                .OrderBy(o => o.Address, StringComparer.OrdinalIgnoreCase)
                .Select(o => new SymbolListItemViewModel(o) { SymbolScope = all }));
            SelectedSymbolItemsViewModels.Clear();
            // If the selected object no longer has a symbol, the selection becomes null; the
            // multi-selection is always cleared.
            SelectedSymbolItemViewModel = SymbolListItemViewModels.FirstOrDefault(r => r.BaseObject == selected);
            IsSymbolListVmDirty = false;
            if (AttachedView != null)
            {
                if (CanEdit)
                {
                    AttachedView.ShowEditableSymbolColumnOnly();
                }
                else
                {
                    AttachedView.ShowReadOnlyColumnsOnly();
                }
            }
        }

        #region Apply / cancel

        public bool ApplyAllCommandCanExecute()
        {
            return SymbolListItemViewModels.Any(r => r.DeepDirty);
        }

        /// <summary>
        /// Writes every edited row to its object, or nothing while one is invalid; a custom symbol
        /// left without a symbol is removed.
        /// </summary>
        public void ApplyAllCommandExecute()
        {
            // All or nothing: one invalid edited row shows its error, and no row is applied.
            var edited = SymbolListItemViewModels.Where(r => r.DeepDirty).ToList();
            var invalid = edited.FirstOrDefault(r => !r.IsValid);
            if (invalid != null)
            {
                if (AttachedView != null)
                {
                    AttachedView.Display(invalid.Error, ReportName, InformationLevel.Error);
                }
                return;
            }
            edited.ForEach(r => r.Apply());
            // A custom symbol exists only for its name, so one left without a symbol is removed
            // from the project.
            foreach (var custom in edited.Select(r => r.BaseObject).OfType<CustomSymbol>().Where(c => string.IsNullOrEmpty(c.Symbol)))
            {
                CurrentProject.SoftwareConfiguration.CustomSymbols.Remove(custom);
            }
            UpdateSymbolsList();
        }

        public bool CancelAllCommandCanExecute()
        {
            return ApplyAllCommandCanExecute();
        }

        public void CancelAllCommandExecute()
        {
            foreach (var row in SymbolListItemViewModels)
            {
                row.Cancel();
            }
        }

        #endregion

        #region Symbols

        public bool DissociateSymbolCommandCanExecute()
        {
            return CanEdit && SelectedSymbolItemsViewModels.Any(r => !string.IsNullOrEmpty(r.Symbol));
        }

        /// <summary>
        /// Clears the symbol of the selected rows, as an edit to apply.
        /// </summary>
        public void DissociateSymbolCommandExecute()
        {
            // Only the rows change; the objects keep their symbols until ApplyAll, and CancelAll
            // restores them.
            foreach (var row in SelectedSymbolItemsViewModels.ToList())
            {
                row.Symbol = string.Empty;
            }
        }

        public bool AddCustomSymbolCommandCanExecute()
        {
            // Both inputs are trimmed the same way as in the command, so the check and the command
            // test the same text.
            var expression = (CustomSymbolExpression ?? string.Empty).Trim();
            var symbol = (CustomSymbolName ?? string.Empty).Trim();
            if (!CanEdit || expression.Length == 0 || !SymbolPattern.IsMatch(symbol) || symbol.Length > SymbolListItemViewModel.MaxSymbolLength)
            {
                return false;
            }
            // The expression may name no object, or an object without a symbol. The symbol must be
            // new to the whole project, ignoring case, so undo can safely set the object's symbol
            // back to null.
            var target = Context.PlcObjects.GetPlcObject(expression, false, false);
            return (target == null || string.IsNullOrEmpty(target.Symbol))
                && !AllObjects.Any(o => string.Equals(o.Symbol, symbol, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Gives the symbol to the object of that address (a memory object or constant the program
        /// does not use yet is added), or declares it for the expression when no object has it; undoable.
        /// </summary>
        public void AddCustomSymbolCommandExecute()
        {
            var expression = CustomSymbolExpression.Trim();
            var symbol = CustomSymbolName.Trim();
            // An object with exactly this address comes first. Only when neither lookup finds one
            // is a custom symbol created for the expression.
            var target = AllObjects.FirstOrDefault(o => string.Equals(o.Address, expression, StringComparison.OrdinalIgnoreCase))
                ?? CurrentProject.SoftwareConfiguration.GetOrAddMemoryObject(expression);
            var custom = target == null ? new CustomSymbol(expression, symbol) : null;
            Action redo = () =>
            {
                if (custom != null)
                {
                    CurrentProject.SoftwareConfiguration.CustomSymbols.Add(custom);
                }
                else
                {
                    target.Symbol = symbol;
                }
            };
            Action undo = () =>
            {
                if (custom != null)
                {
                    CurrentProject.SoftwareConfiguration.CustomSymbols.Remove(custom);
                }
                else
                {
                    target.Symbol = null;
                }
            };
            Record("Add symbol", undo, redo);
            UpdateSymbolsList();
            // The row is found by reference after the rebuild, either the custom symbol or the
            // object, and scrolled into view.
            SelectedSymbolItemViewModel = SymbolListItemViewModels.FirstOrDefault(r => r.BaseObject == (custom ?? target));
            if (AttachedView != null && SelectedSymbolItemViewModel != null)
            {
                AttachedView.BringItemIntoView(SelectedSymbolItemViewModel);
            }
            CustomSymbolExpression = string.Empty;
            CustomSymbolName = string.Empty;
        }

        public bool SearchAddressCommandCanExecute()
        {
            return !string.IsNullOrEmpty(SearchText);
        }

        /// <summary>
        /// Selects the row of the searched address.
        /// </summary>
        public void SearchAddressCommandExecute()
        {
            // Exact match ignoring case; when no row matches, the selection is cleared.
            Select(SymbolListItemViewModels.FirstOrDefault(r => string.Equals(r.Address, SearchText, StringComparison.OrdinalIgnoreCase)));
        }

        public bool SearchSymbolCommandCanExecute()
        {
            return !string.IsNullOrEmpty(SymbolText);
        }

        /// <summary>
        /// Selects the row of the searched symbol.
        /// </summary>
        public void SearchSymbolCommandExecute()
        {
            Select(SymbolListItemViewModels.FirstOrDefault(r => string.Equals(r.Symbol, SymbolText, StringComparison.OrdinalIgnoreCase)));
        }

        private void Select(SymbolListItemViewModel row)
        {
            SelectedSymbolItemViewModel = row;
            if (row != null && AttachedView != null)
            {
                AttachedView.BringItemIntoView(row);
            }
        }

        public bool CopyTextFromGridCommandCanExecute(string text)
        {
            return !string.IsNullOrEmpty(text);
        }

        public void CopyTextFromGridCommandExecute(string text)
        {
            ClipboardHelper.SetTextFromClipboard(text);
        }

        public bool ShowCrossRefFromGridsCommandCanExecute()
        {
            return ProgramWorkspaceController != null && ProgramWorkspaceController.ShowCrossRefFromGridsCommandCanExecute(SearchText);
        }

        /// <summary>
        /// Searches the references of the right-clicked address and shows them in the workspace.
        /// </summary>
        public void ShowCrossRefFromGridsCommandExecute()
        {
            ProgramWorkspaceController.ShowCrossRefFromGridsCommandExecute(SearchText);
            ProgramWorkspaceController.DisplayView(WorkspaceViewType.CrossReferenceView);
        }

        #endregion

        #region Default symbols

        /// <summary>
        /// The symbol an I/O object gets by default: its address without "%", the dot as "_"
        /// ("%IW1.2" gives "IW1_2"); null for other objects.
        /// </summary>
        public static string GetDefaultSymbol(string address)
        {
            // "%IW1.2" gives "IW1_2", and "%q0.3" gives "Q0_3": the kind is upper-cased and the
            // digits are kept as written. A null address is treated as empty and gives null.
            var match = IoAddress.Match(address ?? string.Empty);
            return match.Success ? string.Format("{0}{1}_{2}", match.Groups[1].Value.ToUpperInvariant(), match.Groups[2].Value, match.Groups[3].Value) : null;
        }

        private IEnumerable<BasePlcObject> IoObjects
        {
            get { return AllObjects.Where(o => GetDefaultSymbol(o.Address) != null).Distinct(); }
        }

        public bool AssignDefaultSymbolsCommandCanExecute()
        {
            return CanEdit && IoObjects.Any(o => string.IsNullOrEmpty(o.Symbol));
        }

        /// <summary>
        /// Gives its default symbol to every I/O object without a symbol, unless another object
        /// holds it already; undoable.
        /// </summary>
        public void AssignDefaultSymbolsCommandExecute()
        {
            var all = AllObjects.ToList();
            // An object is skipped when its default symbol is already held by any object, ignoring
            // case. %I0.1 stays without a symbol when some memory object is named "I0_1".
            var targets = IoObjects.Where(o => string.IsNullOrEmpty(o.Symbol)
                && !all.Any(other => string.Equals(other.Symbol, GetDefaultSymbol(o.Address), StringComparison.OrdinalIgnoreCase))).ToList();
            // The targets had no symbol, so undo sets them back to null.
            Record("Assign default symbols",
                () => targets.ForEach(o => o.Symbol = null),
                () => targets.ForEach(o => o.Symbol = GetDefaultSymbol(o.Address)));
            UpdateSymbolsList();
        }

        public bool DeleteDefaultSymbolsCommandCanExecute()
        {
            // Only a symbol that equals the default exactly, case included, counts as a default
            // symbol.
            return CanEdit && IoObjects.Any(o => o.Symbol == GetDefaultSymbol(o.Address));
        }

        /// <summary>
        /// After confirmation, clears the default symbols of the I/O; those used in the program
        /// stay, and the user is told which. Undoable.
        /// </summary>
        public void DeleteDefaultSymbolsCommandExecute()
        {
            // Confirmation is asked only when a view is attached; without a view the deletion goes
            // ahead.
            if (AttachedView != null && AttachedView.ConfirmDefaultSymbolsDeletion() != QuestionResponses.Yes)
            {
                return;
            }
            var errors = new List<string>();
            var targets = new List<BasePlcObject>();
            foreach (var io in IoObjects.Where(o => o.Symbol == GetDefaultSymbol(o.Address)))
            {
                // A default symbol the program references is kept and listed in the warning shown
                // after the deletion.
                if (ProgramWorkspaceController.GetCrossReferences(io.Address).Any())
                {
                    errors.Add(string.Format("{0} ({1}) is used in the program.", io.Symbol, io.Address));
                }
                else
                {
                    targets.Add(io);
                }
            }
            Record("Delete default symbols",
                () => targets.ForEach(o => o.Symbol = GetDefaultSymbol(o.Address)),
                () => targets.ForEach(o => o.Symbol = null));
            UpdateSymbolsList();
            if (errors.Count > 0 && AttachedView != null)
            {
                AttachedView.ShowUsedDefaultSymbolsWarning(errors);
            }
        }

        #endregion

        #region Import / export popups

        public bool ShowImportSymbolsCommandCanExecute()
        {
            return AttachedView != null && CanEdit;
        }

        public void ShowImportSymbolsCommandExecute()
        {
            AttachedView.ShowImportSymbols();
        }

        public bool ShowExportSymbolsCommandCanExecute()
        {
            return AttachedView != null && SymbolListItemViewModels.Any();
        }

        public void ShowExportSymbolsCommandExecute()
        {
            AttachedView.ShowExportSymbols();
        }

        public bool CloseCommandCanExecute()
        {
            return AttachedView != null;
        }

        public void CloseCommandExecute()
        {
            AttachedView.CloseCsvView();
        }

        public bool ChooseExportDirectoryCommandCanExecute()
        {
            return AttachedView != null;
        }

        public void ChooseExportDirectoryCommandExecute()
        {
            ExportDirectory = AttachedView.GetDirectoryPath() ?? ExportDirectory;
        }

        public bool ChooseImportFilePathCommandCanExecute()
        {
            return AttachedView != null;
        }

        public void ChooseImportFilePathCommandExecute()
        {
            ImportFilePath = AttachedView.GetFilePath() ?? ImportFilePath;
        }

        #endregion

        #region Import

        public bool ImportCommandCanExecute()
        {
            return CanEdit && !string.IsNullOrEmpty(ImportFilePath) && File.Exists(ImportFilePath);
        }

        /// <summary>
        /// Gives each object of the file its symbol (and comment, when given); a memory object or
        /// constant the program does not use yet is added. A line whose address no object has, whose symbol is not an identifier, or whose symbol another object holds is
        /// reported and skipped; lines not starting with an address (a header) are ignored. The
        /// import is one undoable change; its report is shown when a line was refused.
        /// </summary>
        public void ImportCommandExecute()
        {
            // Tuple fields: Item1 is the object, Item2 and Item3 are the new symbol and comment,
            // and Item4 and Item5 are the old ones for undo.
            ReportMessages.Clear();
            var all = AllObjects.ToList();
            var changes = new List<Tuple<BasePlcObject, string, string, string, string>>();
            var lines = File.ReadAllLines(ImportFilePath);
            for (int i = 0; i < lines.Length; i++)
            {
                var cells = SplitCsv(lines[i]);
                // A line needs an address and a symbol; lines whose first cell does not start with
                // "%", such as a header, and lines with one cell, such as an empty line, are
                // skipped without a report.
                if (cells.Count < 2 || !cells[0].StartsWith("%", StringComparison.Ordinal))
                {
                    continue;
                }
                var address = cells[0];
                var symbol = cells[1];
                var target = all.FirstOrDefault(o => string.Equals(o.Address, address, StringComparison.OrdinalIgnoreCase))
                    ?? CurrentProject.SoftwareConfiguration.GetOrAddMemoryObject(address);
                // Three checks, in order: the address must resolve to an object, a non-empty
                // symbol must match SymbolPattern within MaxSymbolLength, and the symbol must be
                // free. An empty symbol passes all three and clears the object's symbol.
                string error = null;
                if (target == null)
                {
                    error = string.Format("Line {0}: no object has the address {1}.", i + 1, address);
                }
                else if (symbol.Length > 0 && (!SymbolPattern.IsMatch(symbol) || symbol.Length > SymbolListItemViewModel.MaxSymbolLength))
                {
                    error = string.Format("Line {0}: \"{1}\" is not a valid symbol.", i + 1, symbol);
                }
                else if (symbol.Length > 0 && (all.Any(o => o != target && string.Equals(o.Symbol, symbol, StringComparison.OrdinalIgnoreCase) && changes.All(c => c.Item1 != o))
                    || changes.Any(c => c.Item1 != target && string.Equals(c.Item2, symbol, StringComparison.OrdinalIgnoreCase))))
                {
                    // A symbol is free when its current holder gets a new symbol from an earlier
                    // line, and no earlier line gives it to another object. If %M1 holds "A", the
                    // lines "%M1;B" then "%M0;A" are accepted, but in the reverse order "%M0;A" is
                    // refused.
                    error = string.Format("Line {0}: the symbol {1} is already used.", i + 1, symbol);
                }
                if (error != null)
                {
                    ReportMessages.Add(new ReportMessage(DeviceMessageLevel.Error, error));
                    continue;
                }
                // A third cell replaces the comment, even when it is empty; without one, the
                // current comment is kept.
                var comment = cells.Count > 2 ? cells[2] : target.Comment;
                changes.Add(Tuple.Create(target, symbol, comment, target.Symbol, target.Comment));
            }
            Record("Import symbols",
                () => changes.ForEach(c => { c.Item1.Symbol = c.Item4; c.Item1.Comment = c.Item5; }),
                () => changes.ForEach(c => { c.Item1.Symbol = c.Item2; c.Item1.Comment = c.Item3; }));
            // The summary goes first, so more than one message means that at least one line was
            // refused.
            ReportMessages.Insert(0, new ReportMessage(DeviceMessageLevel.Info, string.Format("{0} symbols imported.", changes.Count)));
            RaisePropertyChanged("ReportMessages");
            UpdateSymbolsList();
            if (AttachedView != null)
            {
                AttachedView.CloseCsvView();
                if (ReportMessages.Count > 1)
                {
                    AttachedView.ShowReportMessages(ReportMessages, ReportName, true);
                }
            }
        }

        public bool ReportCommandCanExecute()
        {
            return AttachedView != null && ReportMessages.Count > 0;
        }

        /// <summary>
        /// Saves the report of the last import to a text file the user chooses.
        /// </summary>
        public void ReportCommandExecute()
        {
            var path = AttachedView.SaveToFilePath();
            if (path != null)
            {
                // Encoding.UTF8 writes a byte order mark at the start of the file.
                File.WriteAllLines(path, ReportMessages.Select(m => m.ToString()), Encoding.UTF8);
            }
        }

        #endregion

        #region Export

        public bool ExportCommandCanExecute()
        {
            return !string.IsNullOrEmpty(ExportDirectory) && Directory.Exists(ExportDirectory) && !string.IsNullOrEmpty(ExportFileName);
        }

        /// <summary>
        /// Writes every symbol of the project, in address order, as "address;symbol;comment".
        /// </summary>
        public void ExportCommandExecute()
        {
            var lines = new List<string>();
            if (IncludeHeaders)
            {
                // Header names are written without quoting.
                lines.Add(string.Join(Separator, "Address", "Symbol", "Comment"));
            }
            // Rows come from the project's objects, not from the grid, so unapplied edits are not
            // exported.
            lines.AddRange(AllObjects.Where(o => !string.IsNullOrEmpty(o.Symbol)).Distinct()
                .OrderBy(o => o.Address, StringComparer.OrdinalIgnoreCase)
                .Select(o => string.Join(Separator, Quote(o.Address), Quote(o.Symbol), Quote(o.Comment))));
            File.WriteAllLines(ExportFilePath, lines, Encoding.UTF8);
            if (AttachedView != null)
            {
                AttachedView.CloseCsvView();
            }
        }

        private string Quote(string cell)
        {
            cell = cell ?? string.Empty;
            // A cell is quoted only when it holds the separator or a quote, and inner quotes are
            // doubled: a;b becomes "a;b", and say "hi" becomes "say ""hi""".
            return cell.Contains(Separator) || cell.Contains("\"") ? "\"" + cell.Replace("\"", "\"\"") + "\"" : cell;
        }

        /// <summary>
        /// The trimmed cells of a CSV line; a quoted cell may hold the separator and doubled quotes.
        /// </summary>
        private List<string> SplitCsv(string line)
        {
            var cells = new List<string>();
            var cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                // Inside quotes, a doubled quote stands for one literal quote; any other quote
                // only switches quoting on or off and is dropped.
                if (quoted && line[i] == '"' && i + 1 < line.Length && line[i + 1] == '"')
                {
                    cell.Append('"');
                    i++;
                }
                else if (line[i] == '"')
                {
                    quoted = !quoted;
                }
                else if (!quoted && string.CompareOrdinal(line, i, Separator, 0, Separator.Length) == 0)
                {
                    // Splitting on %M0;"A;B";x gives %M0, A;B and x. Trimming also removes spaces
                    // that were inside quotes at the cell's edges.
                    cells.Add(cell.ToString().Trim());
                    cell.Clear();
                    // A separator longer than one character is skipped whole.
                    i += Separator.Length - 1;
                }
                else
                {
                    cell.Append(line[i]);
                }
            }
            cells.Add(cell.ToString().Trim());
            return cells;
        }

        #endregion

        private void Record(string description, Action undo, Action redo)
        {
            // The change is applied once here, then the same delegates are recorded as one step in
            // the workspace's undo history.
            redo();
            ProgramWorkspaceController.TransactionManager.Record(new UndoRedoCommand(description, undo, redo));
        }
    }
}
