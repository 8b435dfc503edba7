using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder
{
    /// <summary>
    /// The controller of an IL/Ladder program organization unit: its rungs, the rung and tool
    /// selection, the grid width, and the IL/Ladder conversion of its rungs.
    /// </summary>
    public class IlLadderController : PouController, INotifyPropertyChanged
    {
        public const int DefaultColumnCount = 11;
        public const int MinColumnCount = 11;
        public const int MaxColumnCount = 30;

        private RungController _selectedRung;
        private LadderProgramElement _selectedTool = new LadderProgramElement(ProgramElementTypes.None);
        private int _columnCount = DefaultColumnCount;
        private bool _isBranchMode;

        private IlLadderPou _followedPou;
        private readonly Dictionary<RungEntity, RungController> _knownRungs = new Dictionary<RungEntity, RungController>();

        public IlLadderController()
        {
            Rungs = new ObservableCollectionExtended<RungController>();
        }

        public IlLadderController(IlLadderPou pou, ITransactionManager transactionManager)
            : this()
        {
            TransactionManager = transactionManager;
            Pou = pou;
        }

        public event EventHandler SelectedToolChanged;

        /// <summary>
        /// The toolbar of the editor listens here for a shortcut that opens one of its menus; the
        /// workspace raises it (a delegate, so that the workspace can invoke it).
        /// </summary>
        public EventHandler<Events.ProgramLadderToolbarEventArgs> OpenLadderMenuRequested;

        protected override void OnPouChanged()
        {
            if (_followedPou != null)
            {
                _followedPou.RungEntities.CollectionChanged -= OnRungEntitiesChanged;
            }
            _followedPou = Pou as IlLadderPou;
            if (_followedPou != null)
            {
                _followedPou.RungEntities.CollectionChanged += OnRungEntitiesChanged;
            }
            SyncRungs();
            if (_selectedRung == null || !Rungs.Contains(_selectedRung))
            {
                _selectedRung = null;
                SelectedRung = Rungs.FirstOrDefault();
            }
            base.OnPouChanged();
        }

        private void OnRungEntitiesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SyncRungs();
        }

        /// <summary>
        /// Keeps one controller per rung entity, in the entities' order, and numbers the rungs.
        /// A rung entity put back (undo) gets its former controller again.
        /// </summary>
        private void SyncRungs()
        {
            var entities = _followedPou != null ? _followedPou.RungEntities.ToList() : new List<RungEntity>();
            foreach (var removed in Rungs.Where(r => !entities.Contains(r.Entity)).ToList())
            {
                Rungs.Remove(removed);
                removed.IsRungSelected = false;
                SelectedRungs.Remove(removed);
                if (_selectedRung == removed)
                {
                    _selectedRung = SelectedRungs.FirstOrDefault();
                    RaisePropertyChanged("SelectedRung");
                }
            }
            for (int i = 0; i < entities.Count; i++)
            {
                entities[i].RungIndex = i;
                var controller = Rungs.FirstOrDefault(r => r.Entity == entities[i]);
                if (controller == null)
                {
                    if (!_knownRungs.TryGetValue(entities[i], out controller))
                    {
                        controller = new RungController(this, entities[i]);
                        _knownRungs[entities[i]] = controller;
                    }
                    Rungs.Insert(i, controller);
                }
                else if (Rungs.IndexOf(controller) != i)
                {
                    Rungs.Move(Rungs.IndexOf(controller), i);
                }
            }
        }

        public new IlLadderPou Pou
        {
            get { return (IlLadderPou)base.Pou; }
            set { base.Pou = value; }
        }

        public IlLadderPou IlLadderPou
        {
            get { return Pou; }
        }

        public ObservableCollectionExtended<RungController> Rungs { get; private set; }

        /// <summary>The project the unit belongs to, or null without a context.</summary>
        public Entities.ProjectDescriptor CurrentProject
        {
            get { return Context == null ? null : Context.CurrentProject; }
        }

        /// <summary>The rung the editor acts on; it is the only selected rung once set.</summary>
        public RungController SelectedRung
        {
            get { return _selectedRung; }
            set { SelectRung(value, true, true); }
        }

        /// <summary>
        /// The rungs selected together; the selected rung is one of them.
        /// </summary>

        /// <summary>Columns of the ladder grid of every rung.</summary>
        /// <summary>
        /// Gets the ladder shortcut set in use, which also picks the editor's cursors.
        /// </summary>
        public SystemSettings.Ladder.ShortcutSet ShortcutSet
        {
            get { return SystemSettings.Ladder.LadderSettings.ShortcutSet; }
        }

        public int ColumnCount
        {
            get { return _columnCount; }
            set { if (_columnCount != value) { _columnCount = value; RaisePropertyChanged("ColumnCount"); } }
        }

        /// <summary>
        /// The tool of this unit's editor; the one chosen last is the program editor's tool, the
        /// one the ladder panel places.
        /// </summary>
        public LadderProgramElement SelectedTool
        {
            get { return _selectedTool; }
            set
            {
                _selectedTool = value ?? new LadderProgramElement(ProgramElementTypes.None);
                ProgramEditorContext.SelectedTool = _selectedTool;
                RaisePropertyChanged("SelectedTool");
                var handler = SelectedToolChanged;
                if (handler != null) handler(this, EventArgs.Empty);
            }
        }

        /// <summary>While true, new contacts are put in parallel with the one before.</summary>
        public bool IsBranchMode
        {
            get { return _isBranchMode; }
            set { if (_isBranchMode != value) { _isBranchMode = value; RaisePropertyChanged("IsBranchMode"); } }
        }

        public bool IsBranchingEnabled()
        {
            return IsBranchMode && SelectedRung != null && SelectedRung.IsLadderSelected;
        }

        public void ResetSelectedTool()
        {
            SelectedTool = new LadderProgramElement(ProgramElementTypes.None);
        }

        public RungController GetRungController(Guid rungId)
        {
            return Rungs.FirstOrDefault(r => r.Entity.Id == rungId);
        }

        #region Rung selection

        /// <summary>
        /// Selects a rung: with <paramref name="clearSelection"/> it replaces the selection, else it
        /// is added to it, as a shift-click adds the clicked rung after the range before it.
        /// </summary>
        public void SelectRung(RungController rung, bool clearSelection, bool makeCurrent)
        {
            if (clearSelection)
            {
                foreach (var other in SelectedRungs.Where(r => r != rung).ToList())
                {
                    other.IsRungSelected = false;
                    SelectedRungs.Remove(other);
                }
            }
            if (rung != null)
            {
                rung.IsRungSelected = true;
                if (!SelectedRungs.Contains(rung)) SelectedRungs.Add(rung);
            }
            if (makeCurrent && _selectedRung != rung)
            {
                _selectedRung = rung;
                RaisePropertyChanged("SelectedRung");
            }
        }

        public void ToggleSelectionOnRung(RungController rung)
        {
            if (rung == null) return;
            if (rung.IsRungSelected && SelectedRungs.Count > 1)
            {
                rung.IsRungSelected = false;
                SelectedRungs.Remove(rung);
                if (_selectedRung == rung) SelectRung(SelectedRungs.First(), false, true);
            }
            else
            {
                SelectRung(rung, false, true);
            }
        }

        public void SelectNextRung()
        {
            int index = Rungs.IndexOf(SelectedRung);
            if (index >= 0 && index < Rungs.Count - 1) SelectedRung = Rungs[index + 1];
        }

        public void SelectPreviousRung()
        {
            int index = Rungs.IndexOf(SelectedRung);
            if (index > 0) SelectedRung = Rungs[index - 1];
        }

        /// <summary>Selects the rung after the one at <paramref name="rungIndex"/>, if any.</summary>
        public void SelectNextRung(int rungIndex)
        {
            if (rungIndex >= 0 && rungIndex < Rungs.Count - 1) SelectRung(Rungs[rungIndex + 1], true, true);
        }

        /// <summary>Selects the rung before the one at <paramref name="rungIndex"/>, if any.</summary>
        public void SelectPreviousRung(int rungIndex)
        {
            if (rungIndex > 0 && rungIndex < Rungs.Count) SelectRung(Rungs[rungIndex - 1], true, true);
        }

        public bool RenameSelectedRungCommandCanExecute()
        {
            return SelectedRung != null;
        }

        /// <summary>Puts the selected rung's name into its edit mode.</summary>
        public void RenameSelectedRungCommandExecute()
        {
            if (SelectedRung != null) SelectedRung.IsRenamed = true;
        }

        public bool PasteRungsCommandCanExecute()
        {
            return ClipboardHelper.GetData<RungCopyPaste>() != null;
        }

        /// <summary>
        /// Inserts copies of the rungs on the clipboard before the rung at <paramref name="rungIndex"/>
        /// (at the end for -1), as one undo step; the clipboard can be pasted again.
        /// </summary>
        public void PasteRungsCommandExecute(int rungIndex)
        {
            var copied = ClipboardHelper.GetData<RungCopyPaste>();
            if (copied != null) InsertRungs(rungIndex, copied.Rungs.Select(r => r.Clone()).ToList(), "Paste rungs");
        }

        /// <summary>Show the symbols of the operands in the ladder rungs.</summary>
        public bool DisplaySymbols
        {
            get { return _displaySymbols; }
            set { if (_displaySymbols != value) { _displaySymbols = value; RaisePropertyChanged("DisplaySymbols"); } }
        }
        private bool _displaySymbols = true;

        /// <summary>Show the comments of the rungs and their elements.</summary>
        public bool DisplayComments
        {
            get { return _displayComments; }
            set { if (_displayComments != value) { _displayComments = value; RaisePropertyChanged("DisplayComments"); } }
        }
        private bool _displayComments = true;

        /// <summary>Show the shortcut key hints of the ladder toolbar.</summary>
        public bool ShowShortcutKeys
        {
            get { return _showShortcutKeys; }
            set { if (_showShortcutKeys != value) { _showShortcutKeys = value; RaisePropertyChanged("ShowShortcutKeys"); } }
        }
        private bool _showShortcutKeys;
        #endregion

        #region Rung commands

        public bool AddNewRungCommandCanExecute()
        {
            return true;
        }

        /// <summary>Adds a new Ladder rung at the end and selects it.</summary>
        public void AddNewRungCommandExecute()
        {
            InsertNewRung(Rungs.Count);
        }

        public bool InsertRungCommandCanExecute()
        {
            return SelectedRung != null;
        }

        /// <summary>Inserts a new rung above the selected one.</summary>
        public void InsertRungCommandExecute()
        {
            InsertNewRung(SelectedRung == null ? Rungs.Count : Rungs.IndexOf(SelectedRung));
        }

        public bool DeleteSelectedRungCommandCanExecute()
        {
            return SelectedRungs.Count > 0;
        }

        /// <summary>Deletes the selected rungs; the rung after them becomes the selected one.</summary>
        public void DeleteSelectedRungCommandExecute()
        {
            var removed = SelectedRungs.Select(r => Tuple.Create(Rungs.IndexOf(r), r)).OrderBy(t => t.Item1).ToList();
            if (removed.Count == 0) return;
            Action redo = () =>
            {
                foreach (var r in removed) RemoveRung(r.Item2);
                SelectedRung = Rungs.Count == 0 ? null : Rungs[Math.Min(removed[0].Item1, Rungs.Count - 1)];
            };
            Action undo = () =>
            {
                foreach (var r in removed) InsertRung(r.Item1, r.Item2);
                SelectedRung = removed[0].Item2;
            };
            redo();
            Record("Delete rungs", undo, redo);
        }

        public bool DeleteRungCommandCanExecute()
        {
            return DeleteSelectedRungCommandCanExecute();
        }

        public void DeleteRungCommandExecute()
        {
            DeleteSelectedRungCommandExecute();
        }

        public bool DeleteRungCommandCanExecute(RungController rung)
        {
            return rung != null && Rungs.Contains(rung);
        }

        /// <summary>Deletes the rung given (not the selection); with <paramref name="record"/> as an undo step.</summary>
        public void DeleteRungCommandExecute(RungController rung, bool record)
        {
            if (!DeleteRungCommandCanExecute(rung)) return;
            int index = Rungs.IndexOf(rung);
            Action redo = () =>
            {
                RemoveRung(rung);
                if (SelectedRung == rung || SelectedRung == null) SelectedRung = Rungs.Count == 0 ? null : Rungs[Math.Min(index, Rungs.Count - 1)];
            };
            Action undo = () => { InsertRung(index, rung); SelectedRung = rung; };
            redo();
            if (record) Record("Delete rung", undo, redo);
        }

        public bool CopySelectedRungsCommandCanExecute()
        {
            return SelectedRungs.Count > 0;
        }

        /// <summary>Puts copies of the selected rungs on the clipboard, in their order in the unit.</summary>
        public void CopySelectedRungsCommandExecute()
        {
            if (CopySelectedRungsCommandCanExecute()) ClipboardHelper.SetData(new RungCopyPaste(SelectedRungs.Select(r => r.Entity)));
        }

        public bool IncreaseColumnCountCanExecute()
        {
            return ColumnCount < MaxColumnCount;
        }

        public void IncreaseColumnCountExecute()
        {
            if (IncreaseColumnCountCanExecute()) ColumnCount++;
        }

        /// <summary>The grid may shrink only while no element stands in its last column.</summary>
        public bool ReduceColumnCountCanExecute()
        {
            return ColumnCount > MinColumnCount
                && !Rungs.SelectMany(r => r.LadderElements).Any(e => e.Column + e.Width >= ColumnCount);
        }

        public void ReduceColumnCountExecute()
        {
            if (ReduceColumnCountCanExecute()) ColumnCount--;
        }

        private void InsertNewRung(int index)
        {
            var rung = new RungController(this, new RungEntity());
            Action redo = () => { InsertRung(index, rung); SelectedRung = rung; };
            Action undo = () => { RemoveRung(rung); SelectedRung = Rungs.Count == 0 ? null : Rungs[Math.Min(index, Rungs.Count - 1)]; };
            redo();
            Record("Add rung", undo, redo);
        }

        /// <summary>
        /// Inserts rungs before the rung at index (at the end when out of range) and selects the
        /// first, as one undo step.
        /// </summary>
        public void InsertRungs(int index, IList<RungEntity> entities, string description)
        {
            if (entities.Count == 0) return;
            if (index < 0 || index > Rungs.Count) index = Rungs.Count;
            var rungs = entities.Select(e => new RungController(this, e)).ToList();
            Action redo = () => { for (int i = 0; i < rungs.Count; i++) InsertRung(index + i, rungs[i]); SelectedRung = rungs[0]; };
            Action undo = () => { foreach (var r in rungs) RemoveRung(r); SelectedRung = Rungs.Count == 0 ? null : Rungs[Math.Min(index, Rungs.Count - 1)]; };
            redo();
            Record(description, undo, redo);
        }

        /// <summary>The selected rungs move together; none may leave the unit.</summary>
        public bool MoveSelectedRungsCanExecute(int deltaIndex)
        {
            var indexes = SelectedRungs.Select(r => Rungs.IndexOf(r)).ToList();
            return deltaIndex != 0 && indexes.Count > 0 && indexes.Min() + deltaIndex >= 0 && indexes.Max() + deltaIndex < Rungs.Count;
        }

        public void MoveSelectedRungs(int deltaIndex)
        {
            var moved = SelectedRungs.ToList();
            Action redo = () => MoveRungs(moved, deltaIndex);
            Action undo = () => MoveRungs(moved, -deltaIndex);
            redo();
            Record("Move rungs", undo, redo);
        }

        private void MoveRungs(IList<RungController> rungs, int deltaIndex)
        {
            // The rung nearest the end it moves to goes first, so the rungs keep their order.
            foreach (var rung in rungs.OrderBy(r => Rungs.IndexOf(r) * -Math.Sign(deltaIndex)).ToList())
            {
                int index = IlLadderPou.RungEntities.IndexOf(rung.Entity);
                IlLadderPou.RungEntities.Move(index, index + deltaIndex);
            }
        }

        private void InsertRung(int index, RungController rung)
        {
            _knownRungs[rung.Entity] = rung;
            IlLadderPou.RungEntities.Insert(Math.Min(index, IlLadderPou.RungEntities.Count), rung.Entity);
        }

        private void RemoveRung(RungController rung)
        {
            IlLadderPou.RungEntities.Remove(rung.Entity);
        }

        #endregion

        #region Ladder and IL items

        /// <summary>Selects (or unselects) a ladder element; without multi-selection the others are unselected.</summary>
        public void UpdateLadderSelection(LadderElementViewModel element, bool isSelected)
        {
            if (element == null) return;
            if (isSelected && !IsMultiSelectionActivated && !IsExtendedSelectionActivated)
            {
                UnselectAllLadderItems();
            }
            element.IsSelected = isSelected;
        }

        /// <summary>
        /// Moves the ladder selection with an arrow key to the nearest element in that direction:
        /// on the same line for left and right, over the same column for up and down.
        /// </summary>
        public void UpdateLadderSelection(Key key)
        {
            var current = SelectedRung == null ? null : SelectedRung.SelectedElements.FirstOrDefault();
            if (current == null) return;
            var others = SelectedRung.LadderElements.Where(e => e != current && !e.IsFloating);
            LadderElementViewModel target = null;
            switch (key)
            {
                case Key.Left:
                    target = others.Where(e => e.Row == current.Row && e.Column < current.Column).OrderByDescending(e => e.Column).FirstOrDefault();
                    break;
                case Key.Right:
                    target = others.Where(e => e.Row == current.Row && e.Column > current.Column).OrderBy(e => e.Column).FirstOrDefault();
                    break;
                case Key.Up:
                    target = others.Where(e => e.Row < current.Row && e.Column <= current.Column && current.Column < e.Column + e.Width).OrderByDescending(e => e.Row).FirstOrDefault();
                    break;
                case Key.Down:
                    target = others.Where(e => e.Row > current.Row && e.Column <= current.Column && current.Column < e.Column + e.Width).OrderBy(e => e.Row).FirstOrDefault();
                    break;
            }
            if (target != null)
            {
                UnselectAllLadderItems();
                target.IsSelected = true;
            }
        }

        public bool DeleteSelectedLadderItemsCanExecute()
        {
            return CanDeleteSelectedLadderItems();
        }

        /// <summary>Selects every element of the selected ladder rung, or every line of an IL rung.</summary>
        public void SelectAllSelectedRungItems()
        {
            if (SelectedRung == null) return;
            if (SelectedRung.IsLadderSelected)
            {
                foreach (var element in SelectedRung.LadderElements.Where(e => !e.IsFloating)) element.IsSelected = true;
            }
            else if (CanSelectAllIlLine())
            {
                SelectAllIlLine();
            }
        }

        public bool CanUnSelectAllInstructionsLines()
        {
            return Rungs.Any(r => r.InstructionLines.Any(l => l.IsSelected));
        }

        /// <summary>
        /// Settles the floating elements of the selected rung (true) before a drop is checked, or
        /// makes the ones settled so floating again (false) when the drop is refused.
        /// </summary>
        public void SwitchFloatingState(bool settle)
        {
            if (SelectedRung == null) return;
            if (settle)
            {
                _settledElements = SelectedRung.LadderElements.Where(e => e.IsFloating).ToList();
                foreach (var element in _settledElements) element.IsFloating = false;
            }
            else
            {
                foreach (var element in _settledElements.Where(e => SelectedRung.LadderElements.Contains(e))) element.IsFloating = true;
                _settledElements.Clear();
            }
        }
        private List<LadderElementViewModel> _settledElements = new List<LadderElementViewModel>();

        public bool CanCopyCutSelectedLadderItems()
        {
            return SelectedRung != null && SelectedRung.IsLadderSelected && SelectedRung.SelectedElements.Any(e => !e.IsFloating);
        }

        /// <summary>Puts copies of the selected ladder elements on the clipboard.</summary>
        public void CopySelectedLadderItems()
        {
            if (CanCopyCutSelectedLadderItems())
            {
                ClipboardHelper.SetData(new LadderElementsCopyPaste(SelectedRung.SelectedElements.Where(e => !e.IsFloating).Select(e => e.Entity)));
            }
        }

        public void CutSelectedLadderItems()
        {
            if (!CanCopyCutSelectedLadderItems()) return;
            CopySelectedLadderItems();
            DeleteSelectedLadderItemsExecute();
        }

        public bool CanPasteLadderItems()
        {
            return SelectedRung != null && SelectedRung.IsLadderSelected && ClipboardHelper.GetData<LadderElementsCopyPaste>() != null;
        }

        /// <summary>
        /// Adds copies of the clipboard's elements to the selected rung as floating elements,
        /// from its top left cell, selected, for the user to drop where they go.
        /// </summary>
        public void PasteLadderItems()
        {
            if (!CanPasteLadderItems()) return;
            SelectedRung.ResetTemporaryItems();
            UnselectAllLadderItems();
            foreach (var copy in ClipboardHelper.GetData<LadderElementsCopyPaste>().Elements)
            {
                var element = SelectedRung.AddNewElement(new LadderCell
                {
                    Row = copy.Row, Column = copy.Column, Connection = copy.Connections,
                    LadderProgramElement = new LadderProgramElement(copy.ElementType)
                }, true);
                element.Descriptor = copy.Descriptor;
                element.IsSelected = true;
            }
        }

        /// <summary>Selected ladder elements first, then selected IL lines, then the selected rungs.</summary>
        public override CopyType GetHighestCopyType
        {
            get
            {
                if (CanCopyCutSelectedLadderItems()) return CopyType.IlLadderElement;
                if (SelectedRung != null && !SelectedRung.IsLadderSelected && SelectedRung.SelectedInstructions.Count > 0) return CopyType.InstructionLine;
                if (SelectedRungs.Count > 1) return CopyType.Rungs;
                return SelectedRungs.Count == 1 ? CopyType.Rung : CopyType.None;
            }
        }

        /// <summary>Ladder elements go into a ladder rung, IL lines into an IL rung, rungs into the unit.</summary>
        public override CopyType GetHighestPasteType
        {
            get
            {
                if (CanPasteLadderItems()) return CopyType.IlLadderElement;
                if (SelectedRung != null && !SelectedRung.IsLadderSelected && ClipboardHelper.IlDatas()) return CopyType.InstructionLine;
                return PasteRungsCommandCanExecute() ? CopyType.Rungs : CopyType.None;
            }
        }

        protected override void Copy(CopyType type, bool remove)
        {
            switch (type)
            {
                case CopyType.IlLadderElement:
                    if (remove) CutSelectedLadderItems(); else CopySelectedLadderItems();
                    break;
                case CopyType.InstructionLine:
                    (remove ? SelectedRung.CutCommand : SelectedRung.CopyCommand).Execute(null);
                    break;
                default:
                    CopySelectedRungsCommandExecute();
                    if (remove) DeleteSelectedRungCommandExecute();
                    break;
            }
        }

        /// <summary>Rungs are pasted after the selected rung.</summary>
        protected override void Paste(CopyType type)
        {
            switch (type)
            {
                case CopyType.IlLadderElement:
                    PasteLadderItems();
                    break;
                case CopyType.InstructionLine:
                    SelectedRung.PasteCommand.Execute(null);
                    break;
                default:
                    PasteRungsCommandExecute(SelectedRung == null ? -1 : Rungs.IndexOf(SelectedRung) + 1);
                    break;
            }
        }

        public bool IsMultiSelectionActivated { get; private set; }

        public bool IsExtendedSelectionActivated { get; private set; }

        public void ActivateLadderMultiSelection() { IsMultiSelectionActivated = true; }

        public void DesactivateLadderMultiSelection() { IsMultiSelectionActivated = false; }

        public void ActivateLadderExtendedSelection() { IsExtendedSelectionActivated = true; }

        public void DesactivateLadderExtendedSelection() { IsExtendedSelectionActivated = false; }

        public void UnselectAllLadderItems()
        {
            foreach (var element in Rungs.SelectMany(r => r.LadderElements)) element.IsSelected = false;
        }

        public void UnselectAllIlItems()
        {
            foreach (var rung in Rungs) rung.UnSelectAllInstructionsLines();
        }

        public bool CanDeleteSelectedLadderItems()
        {
            return SelectedRung != null && SelectedRung.SelectedElements.Any();
        }

        public void DeleteSelectedLadderItemsExecute()
        {
            if (SelectedRung == null) return;
            foreach (var element in SelectedRung.SelectedElements.ToList()) SelectedRung.RemoveElement(element);
        }

        /// <summary>The cell that the line and column commands work on: the first selected element of the selected ladder rung.</summary>
        private LadderElementViewModel SelectedLadderCell
        {
            get
            {
                return SelectedRung != null && SelectedRung.IsLadderSelected
                    ? SelectedRung.SelectedElements.OrderBy(e => e.Row).ThenBy(e => e.Column).FirstOrDefault()
                    : null;
            }
        }

        public bool InsertLadderLineCommandCanExecute()
        {
            return SelectedLadderCell != null;
        }

        public void InsertLadderLineCommandExecute()
        {
            var cell = SelectedLadderCell;
            if (cell != null) SelectedRung.InsertLine(cell.Row);
        }

        public bool DeleteLadderLineCommandCanExecute()
        {
            return SelectedLadderCell != null;
        }

        public void DeleteLadderLineCommandExecute()
        {
            var cell = SelectedLadderCell;
            if (cell != null) SelectedRung.DeleteLine(cell.Row);
        }

        public bool InsertLadderColumnCommandCanExecute()
        {
            var cell = SelectedLadderCell;
            return cell != null && SelectedRung.CanInsertColumn(cell.Column);
        }

        public void InsertLadderColumnCommandExecute()
        {
            var cell = SelectedLadderCell;
            if (cell != null) SelectedRung.InsertColumn(cell.Column);
        }

        /// <summary>The output column, at the right of the grid, cannot be deleted.</summary>
        public bool DeleteLadderColumnCommandCanExecute()
        {
            var cell = SelectedLadderCell;
            return cell != null && cell.Column < ColumnCount - 1;
        }

        public void DeleteLadderColumnCommandExecute()
        {
            var cell = SelectedLadderCell;
            if (cell != null) SelectedRung.DeleteColumn(cell.Column);
        }

        public void UnSelectAllInstructionsLines()
        {
            foreach (var rung in Rungs) rung.UnSelectAllInstructionsLines();
        }

        public bool CanSelectAllIlLine()
        {
            return SelectedRung != null && !SelectedRung.IsLadderSelected && SelectedRung.InstructionLines.Count > 0;
        }

        public void SelectAllIlLine()
        {
            if (SelectedRung == null) return;
            foreach (var line in SelectedRung.InstructionLines) line.IsSelected = true;
        }

        public bool CanDeleteInstructions()
        {
            return SelectedRung != null && SelectedRung.SelectedInstructions.Count > 0;
        }

        public void DeleteInstructions()
        {
            if (SelectedRung != null) SelectedRung.DeleteInstructions();
        }

        public bool CanInsertNewLine()
        {
            return SelectedRung != null && !SelectedRung.IsLadderSelected;
        }

        /// <summary>A new line can be split from the line with this serial number of the selected IL rung.</summary>
        public bool CanInsertNewLine(int serialNumber)
        {
            return CanInsertNewLine() && serialNumber >= 0 && serialNumber < SelectedRung.InstructionLines.Count;
        }

        /// <summary>
        /// Tab in IL: the line being edited (else the first selected one) switches between its
        /// instruction and its comment.
        /// </summary>
        public void SwitchIlComment()
        {
            if (SelectedRung == null || SelectedRung.IsLadderSelected) return;
            var line = SelectedRung.InstructionLines.FirstOrDefault(l => l.IsEditing || l.IsEditingComment)
                ?? SelectedRung.InstructionLines.FirstOrDefault(l => l.IsSelected);
            if (line == null) return;
            bool toComment = !line.IsEditingComment;
            line.IsEditing = !toComment;
            line.IsEditingComment = toComment;
        }

        /// <summary>Splits a line at the caret into a new line below it.</summary>
        public void InsertNewLine(Tuple<InstructionLineViewModel, int> lineAndCaret)
        {
            var rung = (lineAndCaret.Item1 != null ? lineAndCaret.Item1.ParentRung : SelectedRung) as RungController;
            if (rung == null) return;
            rung.UnSelectAllInstructionsLines();
            if (lineAndCaret.Item1 != null) lineAndCaret.Item1.IsEditing = false;
            var line = rung.InsertNewLine(lineAndCaret.Item1, lineAndCaret.Item2);
            line.IsSelected = true;
            line.IsEditing = true;
        }

        /// <summary>Moves the edition from one line of the selected rung to another.</summary>
        public void ChangeLine(int fromSerialNumber, int toSerialNumber)
        {
            if (SelectedRung == null) return;
            var lines = SelectedRung.InstructionLines;
            var from = lines.FirstOrDefault(l => l.SerialNumber == fromSerialNumber);
            var to = lines.FirstOrDefault(l => l.SerialNumber == toSerialNumber);
            if (to == null) return;
            if (from != null) { from.IsEditing = false; from.IsSelected = false; }
            to.IsSelected = true;
            to.IsEditing = true;
        }

        #endregion

        #region Conversion

        /// <summary>Whether the rungs (all, or the selected ones) can all be shown in the language given.</summary>
        public bool ConvertSelectedPouCanExecute(string language)
        {
            var rungs = Rungs.Where(r => r.IsLadderSelected != (language == RungController.Languages[0])).ToList();
            return rungs.Count > 0 && rungs.All(r => r.CanConvertTo(language));
        }

        /// <summary>
        /// Converts the rungs of the POU (or only the selected ones) to the language given,
        /// as one undo step. A rung that cannot be converted stays as it is.
        /// </summary>
        public void ConvertSelectedPouExecute(string language, bool allRungs)
        {
            var conversions = (allRungs ? Rungs.ToList() : SelectedRungs.ToList())
                .Select(r => r.CreateConversion(language)).Where(c => c != null).ToList();
            if (conversions.Count == 0) return;
            foreach (var conversion in conversions) conversion.Redo();
            Record("Convert POU",
                () => { for (int i = conversions.Count - 1; i >= 0; i--) conversions[i].Undo(); },
                () => { foreach (var conversion in conversions) conversion.Redo(); });
        }

        #endregion

        private void Record(string description, Action undo, Action redo)
        {
            if (TransactionManager != null)
            {
                TransactionManager.Record(new UndoRedoCommand(description, undo, redo));
            }
        }
    }
}
