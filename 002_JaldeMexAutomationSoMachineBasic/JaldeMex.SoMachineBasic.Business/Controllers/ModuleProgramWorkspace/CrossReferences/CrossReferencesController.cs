/*
 * Finds where an address is used across the IL/Ladder units and replaces it there. A search starts
 * from the text box, or when the workspace raises a CrossReferences property change. It resolves
 * the text to an address, stores it in _searchedAddress and rebuilds SearchResults. The replace
 * command then edits the rungs behind all or the selected results using that stored address,
 * records the edit for undo and searches again for the new address. Replacing therefore depends on
 * a search having run first, and the results shown always belong to the last search.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences
{
    /// <summary>
    /// Cross references: the rungs whose operands use an address (or the object of a symbol), or
    /// whose comments hold a text; and the replacement of that address in the rungs found.
    /// </summary>
    public class CrossReferencesController : INotifyPropertyChanged
    {
        /// <summary>
        /// Matches operand forms such as %MW10, %MW10[2], %TM0.Q or %MW10:X3.
        /// </summary>
        private static readonly Regex Operand = new Regex(@"%[A-Z]+\d+(\[\d+\])?(\.\w+)?(:X\d+)?", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private ObservableCollection<SearchResultViewModel> _searchResults = new ObservableCollection<SearchResultViewModel>();
        private string _searchText;
        private string _searchedAddress;

        public CrossReferencesController(ProgramWorkspaceController workspace)
        {
            Workspace = workspace;
            // Defaults: search program operands only, and replace in all results.
            SearchOptions = SearchOptions.Program;
            ReplaceOptions = ReplaceOptions.All;
            SelectedSearchResults = new ObservableCollection<SearchResultViewModel>();
            // A search started from a mapping grid or the ladder editor shows here too.
            workspace.PropertyChanged += (s, e) =>
            {
                // Only a CrossReferences change with an address set starts a search.
                if (e.PropertyName == "CrossReferences" && workspace.CrossReferencesAddress != null)
                {
                    SearchReferences(workspace.CrossReferencesAddress);
                }
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ProgramWorkspaceController Workspace { get; private set; }

        public ICrossReferencesView AttachedView { get; set; }

        /// <summary>The address or symbol searched.</summary>
        public string SearchText
        {
            get { return _searchText; }
            set { _searchText = value; RaisePropertyChanged("SearchText"); }
        }

        /// <summary>The address or symbol that replaces the one searched.</summary>
        public string ReplaceText { get; set; }

        public SearchOptions SearchOptions { get; set; }

        public ReplaceOptions ReplaceOptions { get; set; }

        public bool SearchInProgram
        {
            get { return (SearchOptions & SearchOptions.Program) != 0; }
            // Sets or clears the Program flag, leaving the other flags as they are.
            set { SearchOptions = value ? SearchOptions | SearchOptions.Program : SearchOptions & ~SearchOptions.Program; }
        }

        public bool SearchInComments
        {
            get { return (SearchOptions & SearchOptions.Comments) != 0; }
            set { SearchOptions = value ? SearchOptions | SearchOptions.Comments : SearchOptions & ~SearchOptions.Comments; }
        }

        public bool ReplaceSelectedOnly
        {
            get { return ReplaceOptions == ReplaceOptions.Selected; }
            // Unchecking switches to All, the only other mode this setter produces.
            set { ReplaceOptions = value ? ReplaceOptions.Selected : ReplaceOptions.All; }
        }

        public ObservableCollection<SearchResultViewModel> SearchResults
        {
            get { return _searchResults; }
            private set { _searchResults = value; RaisePropertyChanged("SearchResults"); }
        }

        /// <summary>The results selected in the grid.</summary>
        public ObservableCollection<SearchResultViewModel> SelectedSearchResults { get; private set; }

        /// <summary>Searches the references of an address or symbol.</summary>
        public void SearchReferences(string elementToSearch)
        {
            SearchText = elementToSearch;
            SearchCommandExecute();
        }

        public bool SearchCommandCanExecute()
        {
            // At least one search scope must be on.
            return !string.IsNullOrWhiteSpace(SearchText) && SearchOptions != SearchOptions.None;
        }

        /// <summary>
        /// Lists, POU by POU and rung by rung, the operands that are the address searched (or a bit
        /// or member of it; a symbol stands for its object's address) and the rungs whose comments
        /// hold the text.
        /// </summary>
        public void SearchCommandExecute()
        {
            var results = new List<SearchResultViewModel>();
            // The text is trimmed; an empty text leaves the result list empty.
            var text = (SearchText ?? string.Empty).Trim();
            if (text.Length > 0)
            {
                var objects = Workspace.Context.PlcObjects.ToList();
                // A symbol takes precedence: when the text equals an object's symbol, ignoring
                // case, the search uses that object's address.
                var bySymbol = objects.FirstOrDefault(o => string.Equals(o.Symbol, text, StringComparison.OrdinalIgnoreCase));
                // Upper-cased so that IsSearched can compare ordinally.
                _searchedAddress = (bySymbol != null ? bySymbol.Address : text).ToUpperInvariant();
                // The object is looked up among the listed objects first, then through
                // GetPlcObject.
                var baseObject = objects.FirstOrDefault(o => string.Equals(o.Address, _searchedAddress, StringComparison.OrdinalIgnoreCase))
                    ?? Workspace.Context.PlcObjects.GetPlcObject(_searchedAddress, false, true);
                // The item type depends on the address and on whether the IO scanner device is on
                // the serial line.
                var treeItemType = SearchResultViewModel.GetTreeItemType(_searchedAddress, IoScannerHelper.GetIoScannerDeviceIndex(Workspace.CurrentProject) == IoScannerHelper.SerialLineIndex);
                // Only IL/Ladder units are searched; i is the rung's zero-based place in its unit.
                foreach (var pou in Workspace.CurrentProject.SoftwareConfiguration.Pous.OfType<IlLadderPou>())
                {
                    for (int i = 0; i < pou.RungEntities.Count; i++)
                    {
                        var rung = pou.RungEntities[i];
                        if (SearchInProgram)
                        {
                            // Each matching operand of the rung gives its own result.
                            results.AddRange(ProgramWorkspaceController.GetRungOperands(rung).Where(IsSearched)
                                .Select(o => new SearchResultViewModel(pou.Name, i, o, baseObject, treeItemType, rung)));
                        }
                        // A rung gives at most one comment result, however many of its comments
                        // hold the text.
                        if (SearchInComments && RungComments(rung).Any(c => c.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0))
                        {
                            results.Add(new SearchResultViewModel(pou.Name, i, text, null, ProgramTreeItemType.NotMappableToIO, rung));
                        }
                    }
                }
            }
            // The selection is cleared along with the old results, so a replace of selected rows
            // never reaches rows of an earlier search.
            SelectedSearchResults.Clear();
            // A new collection is assigned, which raises SearchResults, rather than the old one
            // being refilled.
            SearchResults = new ObservableCollection<SearchResultViewModel>(results);
        }

        public bool ReplaceCommandCanExecute()
        {
            // Needs program editing, a replacement text and at least one target, and targets exist
            // only after a search.
            return Workspace.ApplicationContext.CanEditProgram && !string.IsNullOrWhiteSpace(ReplaceText)
                && ReplaceTargets.Any();
        }

        /// <summary>
        /// Writes the replacement (an address, or a symbol of the project standing for its object's
        /// address) in place of the address searched in the rungs of all the results, or of those
        /// selected; undoable. The search is then run for the new address.
        /// </summary>
        public void ReplaceCommandExecute()
        {
            var replacement = ReplaceText.Trim();
            var symbolObject = Workspace.Context.PlcObjects.FirstOrDefault(o => string.Equals(o.Symbol, replacement, StringComparison.OrdinalIgnoreCase));
            // The replacement must contain an operand form or equal a symbol; otherwise the view,
            // if any, is told and nothing changes.
            if (!Operand.IsMatch(replacement) && symbolObject == null)
            {
                if (AttachedView != null)
                {
                    AttachedView.NotifyIncorrectSymbol(replacement);
                }
                return;
            }
            // A symbol gives way to its object's address, so rungs always receive an address.
            var newAddress = symbolObject != null ? symbolObject.Address : replacement.ToUpperInvariant();
            // The lookarounds keep the match to a whole address. Searching %MW10 matches inside
            // "%MW10:X3" and "%MW10.Q", so bit and member suffixes stay after the new address. It
            // does not match inside "%MW100" or "%MW10[2]".
            var pattern = new Regex("(?<![A-Za-z0-9_%])" + Regex.Escape(_searchedAddress) + "(?![A-Za-z0-9_\\[])", RegexOptions.IgnoreCase);
            // Several results can point to one rung, so rungs are taken once each; results without
            // a rung are skipped.
            var rungs = ReplaceTargets.Select(r => r.Rung).Where(r => r != null).Distinct().ToList();
            // Old and new texts are computed once here, so redo and undo only assign them and give
            // the same text every time.
            var ladder = rungs.SelectMany(r => r.LadderElements).Where(e => e.Descriptor != null && pattern.IsMatch(e.Descriptor))
                .Select(e => Tuple.Create(e, e.Descriptor, pattern.Replace(e.Descriptor, newAddress))).ToList();
            var lines = rungs.SelectMany(r => r.InstructionLines).Where(l => l.InstructionLine != null && pattern.IsMatch(l.InstructionLine))
                .Select(l => Tuple.Create(l, l.InstructionLine, pattern.Replace(l.InstructionLine, newAddress))).ToList();
            Action redo = () =>
            {
                ladder.ForEach(t => t.Item1.Descriptor = t.Item3);
                lines.ForEach(t => t.Item1.InstructionLine = t.Item3);
            };
            Action undo = () =>
            {
                ladder.ForEach(t => t.Item1.Descriptor = t.Item2);
                lines.ForEach(t => t.Item1.InstructionLine = t.Item2);
            };
            // Applied before recording, as the command is recorded in its redone state.
            redo();
            Workspace.TransactionManager.Record(new UndoRedoCommand("Replace " + _searchedAddress, undo, redo));
            // Searching the new address refreshes the list and clears the selection; a later
            // replace then starts from the new address.
            SearchReferences(newAddress);
        }

        private IEnumerable<SearchResultViewModel> ReplaceTargets
        {
            get
            {
                var results = ReplaceOptions == ReplaceOptions.Selected ? SelectedSearchResults : SearchResults;
                // No targets until a search has set the address, whatever the result lists hold.
                return _searchedAddress == null ? Enumerable.Empty<SearchResultViewModel>() : results;
            }
        }

        private bool IsSearched(string operand)
        {
            // Ordinal comparisons against the upper-case address: searching %MW10 accepts %MW10,
            // %MW10:X3 and %MW10.Q, but not %MW100.
            return operand == _searchedAddress || operand.StartsWith(_searchedAddress + ":X", StringComparison.Ordinal)
                || operand.StartsWith(_searchedAddress + ".", StringComparison.Ordinal);
        }

        private static IEnumerable<string> RungComments(RungEntity rung)
        {
            // The rung's own comment and each instruction line's comment, with null and empty ones
            // left out.
            return new[] { rung.Comment }.Concat(rung.InstructionLines.Select(l => l.Comment)).Where(c => !string.IsNullOrEmpty(c));
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
