using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The controller of one rung of an IL/Ladder POU: its ladder elements, its IL lines, the
    /// conversion between them, and the undo records of the changes made to them.
    /// </summary>
    public partial class RungController : IRungController, INotifyPropertyChanged
    {
        /// <summary>The two languages of a rung: [0] Ladder, [1] IL.</summary>
        public static readonly System.Collections.ObjectModel.ReadOnlyCollection<string> Languages = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new[] { "Ladder", "IL" });

        private ICommand _copyCommand;
        private ICommand _cutCommand;
        private ICommand _pasteCommand;
        private ICommand _deleteInstructionsCommand;
        private ICommand _insertNewLineCommand;

        public RungController(IlLadderController pouController, RungEntity entity)
        {
            PouController = pouController;
            Entity = entity;
            RungViewModel = new RungViewModel(entity);
            LadderElements = new LadderElementsCollection(entity.LadderElements.Select(e => LadderElementViewModel.Create(e, this)));
            InstructionLines = new ObservableCollectionExtended<InstructionLineViewModel>(entity.InstructionLines.Select(l => new InstructionLineViewModel(l, this)));
            entity.IsLadderSelected = entity.LadderElements.Any(l => l.ElementType != ProgramElementTypes.None)
                || !entity.InstructionLines.Any(i => !string.IsNullOrEmpty(i.InstructionLine));
            RenumberLines();
            InitializeLayout();
            RungControllerChanges.Register(this);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private Entities.Program.MessageLevel _rungStatus;

        /// <summary>
        /// The worst message level of the rung after the last check.
        /// </summary>
        public Entities.Program.MessageLevel RungStatus
        {
            get { return _rungStatus; }
            set
            {
                _rungStatus = value;
                OnPropertyChanged("RungStatus");
            }
        }

        public event EventHandler<LadderElementEventArgs> ElementAdded;

        public event EventHandler<LadderElementEventArgs> ElementRemoved;

        public event EventHandler<LadderElementEventArgs> ElementMoved;

        public event EventHandler InstructionsChanged;

        public IlLadderController PouController { get; private set; }

        public RungEntity Entity { get; private set; }

        public RungViewModel RungViewModel { get; private set; }

        /// <summary>
        /// Gets the application state (connection, edition rights) of the POU's project, or null.
        /// </summary>
        public Entities.IApplicationContext ApplicationContext
        {
            get { return PouController != null && PouController.Context != null ? PouController.Context.ApplicationContext : null; }
        }

        /// <summary>
        /// True while the template function blocks of the rung are being set up; the unit
        /// cannot be changed meanwhile.
        /// </summary>
        public bool IsInitTemplateFunctionBlocks { get; private set; }

        public LadderElementsCollection LadderElements { get; private set; }

        public ObservableCollectionExtended<InstructionLineViewModel> InstructionLines { get; private set; }

        /// <summary>True while the rung is edited in Ladder, false in IL.</summary>
        public bool IsLadderSelected
        {
            get { return Entity.IsLadderSelected; }
            private set
            {
                if (Entity.IsLadderSelected != value)
                {
                    Entity.IsLadderSelected = value;
                    OnPropertyChanged("IsLadderSelected");
                    OnPropertyChanged("SelectedLanguage");
                }
            }
        }

        public bool IsRungSelected
        {
            get { return _isRungSelected; }
            set { if (_isRungSelected != value) { _isRungSelected = value; OnPropertyChanged("IsRungSelected"); } }
        }
        private bool _isRungSelected;

        /// <summary>The rung's name, shown and edited in its header; a change is recorded for undo.</summary>
        public string Name
        {
            get { return Entity.Name; }
            set { ChangeHeader("Name", Entity.Name, value, v => Entity.Name = v); }
        }

        /// <summary>The rung's comment, shown and edited above it; a change is recorded for undo.</summary>
        public string Comment
        {
            get { return Entity.Comment; }
            set { ChangeHeader("Comment", Entity.Comment, value, v => Entity.Comment = v); }
        }

        /// <summary>
        /// The rung's jump label (%Ln), shown and edited in its header: a label that is no %L
        /// label or that another rung of the POU has is refused and told to the view; a change
        /// is recorded for undo.
        /// </summary>
        public string Label
        {
            get { return Entity.Label; }
            set
            {
                var label = string.IsNullOrWhiteSpace(value) ? null : value.Trim().ToUpperInvariant();
                var used = label != null && PouController != null && PouController.Rungs.Any(r => r != this && r.Label == label);
                if (label != null && (used || !System.Text.RegularExpressions.Regex.IsMatch(label, @"^%L\d+$")))
                {
                    if (AttachedView != null)
                    {
                        AttachedView.NotifyInvalidLabel(label, used);
                    }
                    OnPropertyChanged("Label");
                    return;
                }
                ChangeHeader("Label", Entity.Label, label, v => Entity.Label = v);
            }
        }

        private void ChangeHeader(string propertyName, string old, string value, Action<string> set)
        {
            if (old == value)
            {
                return;
            }
            Action redo = () => { set(value); OnPropertyChanged(propertyName); };
            Action undo = () => { set(old); OnPropertyChanged(propertyName); };
            redo();
            Record("Edit rung " + propertyName.ToLowerInvariant(), undo, redo);
        }

        /// <summary>True while the rung's comment is being typed.</summary>
        public bool IsCommentChanging
        {
            get { return _isCommentChanging; }
            set { if (_isCommentChanging != value) { _isCommentChanging = value; OnPropertyChanged("IsCommentChanging"); } }
        }
        private bool _isCommentChanging;

        /// <summary>True while the rung's name is being typed.</summary>
        public bool IsRenamed
        {
            get { return _isRenamed; }
            set { if (_isRenamed != value) { _isRenamed = value; OnPropertyChanged("IsRenamed"); } }
        }
        private bool _isRenamed;

        /// <summary>True while the rung's label number is being typed.</summary>
        public bool IsLabelRenumbered
        {
            get { return _isLabelRenumbered; }
            set { if (_isLabelRenumbered != value) { _isLabelRenumbered = value; OnPropertyChanged("IsLabelRenumbered"); } }
        }
        private bool _isLabelRenumbered;

        public IEnumerable<LadderElementViewModel> SelectedElements
        {
            get { return LadderElements.Where(e => e.IsSelected); }
        }

        public IList<InstructionLineViewModel> SelectedInstructions
        {
            get { return InstructionLines.Where(l => l.IsSelected).ToList(); }
        }

        public ICommand CopyCommand
        {
            get { return _copyCommand ?? (_copyCommand = new RelayCommand(p => { Animate(IL.IlAction.Copy); CopyInstructions(); }, p => SelectedInstructions.Count > 0)); }
        }

        public ICommand CutCommand
        {
            get { return _cutCommand ?? (_cutCommand = new RelayCommand(p => { Animate(IL.IlAction.Cut); CopyInstructions(); DeleteInstructions(); }, p => SelectedInstructions.Count > 0)); }
        }

        public ICommand PasteCommand
        {
            get { return _pasteCommand ?? (_pasteCommand = new RelayCommand(p => { PasteInstructions(); Animate(IL.IlAction.Paste); }, p => ClipboardHelper.IlDatas() && !IsLadderSelected)); }
        }

        public ICommand DeleteInstructionsCommand
        {
            get { return _deleteInstructionsCommand ?? (_deleteInstructionsCommand = new RelayCommand(p => DeleteInstructions(), p => SelectedInstructions.Count > 0)); }
        }

        public ICommand InsertNewLineCommand
        {
            get { return _insertNewLineCommand ?? (_insertNewLineCommand = new RelayCommand(p => InsertNewLine(SelectedInstructions.LastOrDefault(), -1), p => !IsLadderSelected)); }
        }

        private ITransactionManager TransactionManager
        {
            get
            {
                var ilLadderController = PouController as IlLadderController;
                return ilLadderController != null ? ilLadderController.TransactionManager : null;
            }
        }

        #region Ladder

        /// <summary>
        /// Places a new element in a cell. A floating element follows the mouse and is only
        /// recorded for undo once validated (see <see cref="ValidateElement"/>).
        /// </summary>
        public LadderElementViewModel AddNewElement(LadderCell cell, bool isFloating)
        {
            var entity = new LadderEntity
            {
                ElementType = cell.LadderProgramElement.ElementType,
                Row = cell.Row,
                Column = cell.Column,
                Connections = cell.Connection
            };
            var element = LadderElementViewModel.Create(entity, this);
            element.IsFloating = isFloating;
            element.IsValidated = !isFloating;
            if (isFloating) element.BackupPosition = LadderCell.Outside;
            InsertElement(element);
            if (!isFloating)
            {
                Record("Add ladder element", () => DetachElement(element), () => InsertElement(element));
            }
            return element;
        }

        /// <summary>
        /// Places a new floating element for <paramref name="tool"/>: at the first selected element's
        /// cell, or on the row below it when branching, joined upward.
        /// </summary>
        public LadderElementViewModel AddNewElement(LadderProgramElement tool, Connections initialConnection, bool isBranching)
        {
            var anchor = SelectedElements.FirstOrDefault();
            var cell = new LadderCell
            {
                LadderProgramElement = tool,
                Row = anchor == null ? 0 : anchor.Row + (isBranching ? 1 : 0),
                Column = anchor == null ? 0 : anchor.Column,
                Connection = isBranching ? initialConnection | Connections.Top : initialConnection
            };
            return AddNewElement(cell, true);
        }

        /// <summary>
        /// Puts a floating element back in the cell it had before floating; one new to the rung
        /// (negative backup cell, never validated) is removed.
        /// </summary>
        public void RestoreBackupPosition(LadderElementViewModel element)
        {
            var backup = element.BackupPosition;
            if (!element.IsValidated || backup == null || backup.Row < 0 || backup.Column < 0)
            {
                DetachElement(element);
                return;
            }
            element.Row = backup.Row;
            element.Column = backup.Column;
            element.IsFloating = false;
        }

        /// <summary>Drops a floating element where it stands.</summary>
        public void ValidateElement(LadderElementViewModel element)
        {
            element.IsFloating = false;
            element.IsValidated = true;
            Record("Add ladder element", () => DetachElement(element), () => InsertElement(element));
        }

        public void RemoveElement(LadderElementViewModel element)
        {
            if (element == null || !LadderElements.Contains(element)) return;
            DetachElement(element);
            if (element.IsValidated)
            {
                Record("Remove ladder element", () => InsertElement(element), () => DetachElement(element));
            }
        }

        /// <summary>Moves elements by rows and columns; elements would leave the grid are not moved.</summary>
        public void MoveElements(IList<LadderElementViewModel> elements, int deltaRow, int deltaColumn, bool record)
        {
            if (elements.Any(e => e.Row + deltaRow < 0 || e.Column + deltaColumn < 0)) return;
            Action move = () => Shift(elements, deltaRow, deltaColumn);
            Action back = () => Shift(elements, -deltaRow, -deltaColumn);
            move();
            // Floating elements follow the mouse: their move is recorded once, when dropped.
            if (record && !elements.Any(e => e.IsFloating)) Record("Move ladder elements", back, move);
        }

        public void MoveElement(LadderElementViewModel element, LadderCell cell, bool record)
        {
            MoveElements(new[] { element }, cell.Row - element.Row, cell.Column - element.Column, record);
        }

        /// <summary>
        /// Places the block dragged from a workspace grid: a floating element of the cell's tool
        /// (the rung's selected tool when no cell is given) bearing the dragged address. Blocks
        /// wider than a cell never start on the left rail's column.
        /// </summary>
        public LadderElementViewModel AddNewElementCustomDragDrop(string address, LadderCell cell, bool isFloating)
        {
            cell = cell ?? new LadderCell { LadderProgramElement = PouController.SelectedTool };
            var tool = cell.LadderProgramElement ?? new LadderProgramElement(ProgramElementTypes.FunctionBlock);
            var placed = new LadderCell
            {
                Row = cell.Row,
                Column = cell.Column == 0 && ProgramElementTypeHelper.GetWidth(tool.ElementType) > 1 ? 1 : cell.Column,
                LadderProgramElement = tool,
                Connection = Connections.Left
            };
            var element = AddNewElement(placed, isFloating);
            element.Descriptor = address;
            return element;
        }

        /// <summary>
        /// Tells whether the elements stand inside the grid on no other element. When
        /// <paramref name="isMoving"/> and <paramref name="restoreInvalid"/>, the moved elements
        /// standing wrong go back to the cell they had before floating.
        /// </summary>
        public bool ValidateItemsPosition(IList<LadderElementViewModel> elements, bool isMoving, bool restoreInvalid)
        {
            var invalid = elements.Where(e => !LadderElements.IsMoveValid(e, 0, 0, 255, ColumnCount)).ToList();
            if (isMoving && restoreInvalid)
            {
                foreach (var element in invalid) RestoreBackupPosition(element);
            }
            return invalid.Count == 0;
        }

        public void MoveElement(LadderElementViewModel element, int row, int column)
        {
            MoveElements(new[] { element }, row - element.Row, column - element.Column, element.IsValidated);
        }

        /// <summary>Removes the empty placeholder cells but the one given.</summary>
        public void RemoveEmptyCells(LadderElementViewModel keep = null)
        {
            foreach (var empty in LadderElements.Where(e => e.IsEmpty && e != keep).ToList())
            {
                DetachElement(empty);
            }
        }

        /// <summary>Removes the elements still floating, dropped by a cancelled placement.</summary>
        public void ResetTemporaryItems()
        {
            ResetTemporaryItems(false);
        }

        /// <summary>
        /// Puts the floating elements back in their backup cells (new ones are removed); with
        /// <paramref name="removeEmptyCells"/> the empty placeholder cells go too.
        /// </summary>
        public void ResetTemporaryItems(bool removeEmptyCells)
        {
            foreach (var floating in LadderElements.Where(e => e.IsFloating).ToList())
            {
                RestoreBackupPosition(floating);
            }
            if (removeEmptyCells) RemoveEmptyCells(null);
        }

        /// <summary>
        /// The elements that move when a column is inserted or deleted at <paramref name="column"/>:
        /// those from that column on, but the outputs of the last column, which stay at the right.
        /// </summary>
        private List<LadderElementViewModel> ElementsRightOf(int column)
        {
            return LadderElements.Where(e => e.Column >= column && e.Column + e.Width < ColumnCount).ToList();
        }

        /// <summary>A column can be inserted when the elements it pushes keep clear of the output column.</summary>
        public bool CanInsertColumn(int column)
        {
            return column >= 0 && column < ColumnCount - 1 && ElementsRightOf(column).All(e => e.Column + e.Width < ColumnCount - 1);
        }

        /// <summary>Inserts an empty row before <paramref name="row"/>: the rows from there move down, as one undo step.</summary>
        public void InsertLine(int row)
        {
            var moved = LadderElements.Where(e => e.Row >= row).ToList();
            Action redo = () => Shift(moved, 1, 0);
            Action undo = () => Shift(moved, -1, 0);
            redo();
            Record("Insert ladder line", undo, redo);
        }

        /// <summary>Deletes the row and its elements; the rows below move up, as one undo step.</summary>
        public void DeleteLine(int row)
        {
            var removed = LadderElements.Where(e => e.Row == row).ToList();
            var moved = LadderElements.Where(e => e.Row > row).ToList();
            Action redo = () => { foreach (var e in removed) DetachElement(e); Shift(moved, -1, 0); };
            Action undo = () => { Shift(moved, 1, 0); foreach (var e in removed) InsertElement(e); };
            redo();
            Record("Delete ladder line", undo, redo);
        }

        /// <summary>Inserts an empty column before <paramref name="column"/>, as one undo step.</summary>
        public void InsertColumn(int column)
        {
            if (!CanInsertColumn(column)) return;
            var moved = ElementsRightOf(column);
            Action redo = () => Shift(moved, 0, 1);
            Action undo = () => Shift(moved, 0, -1);
            redo();
            Record("Insert ladder column", undo, redo);
        }

        /// <summary>
        /// Deletes the column and its elements (never the output column); the columns after it
        /// move left, as one undo step.
        /// </summary>
        public void DeleteColumn(int column)
        {
            if (column < 0 || column >= ColumnCount - 1) return;
            var removed = ElementsRightOf(column).Where(e => e.Column == column).ToList();
            var moved = ElementsRightOf(column + 1);
            Action redo = () => { foreach (var e in removed) DetachElement(e); Shift(moved, 0, -1); };
            Action undo = () => { Shift(moved, 0, 1); foreach (var e in removed) InsertElement(e); };
            redo();
            Record("Delete ladder column", undo, redo);
        }

        private void Shift(IList<LadderElementViewModel> elements, int deltaRow, int deltaColumn)
        {
            foreach (var e in elements)
            {
                e.Row += deltaRow;
                e.Column += deltaColumn;
            }
            Raise(ElementMoved, elements);
        }

        private void InsertElement(LadderElementViewModel element)
        {
            Entity.LadderElements.Add(element.Entity);
            LadderElements.Add(element);
            Raise(ElementAdded, new[] { element });
        }

        private void DetachElement(LadderElementViewModel element)
        {
            Entity.LadderElements.Remove(element.Entity);
            LadderElements.Remove(element);
            Raise(ElementRemoved, new[] { element });
        }

        #endregion

        #region IL

        public void SelectIlLine(int serialNumber, bool isSelected)
        {
            var line = InstructionLines.FirstOrDefault(l => l.SerialNumber == serialNumber);
            if (line != null) line.IsSelected = isSelected;
        }

        public void UnSelectAllInstructionsLines()
        {
            foreach (var line in InstructionLines) line.IsSelected = false;
        }

        /// <summary>
        /// Inserts a line after the one given (at the top when none); when a caret position is
        /// given, the text after it moves to the new line.
        /// </summary>
        public InstructionLineViewModel InsertNewLine(InstructionLineViewModel after, int caretPosition)
        {
            string moved = string.Empty;
            if (after != null && caretPosition >= 0 && after.InstText != null && caretPosition < after.InstText.Length)
            {
                var text = after.InstText;
                moved = text.Substring(caretPosition).Trim();
                after.InstText = text.Substring(0, caretPosition).TrimEnd();
            }
            int index = after == null ? 0 : InstructionLines.IndexOf(after) + 1;
            var line = new InstructionLineViewModel(new InstructionLineEntity { InstructionLine = moved }, this);
            InsertLine(index, line);
            Record("Insert IL line", () => RemoveLine(line), () => InsertLine(index, line));
            OnInstructionsChanged();
            return line;
        }

        public void DeleteInstructions()
        {
            var selected = SelectedInstructions;
            if (selected.Count == 0) return;
            var removed = selected.Select(l => Tuple.Create(InstructionLines.IndexOf(l), l)).ToList();
            foreach (var r in removed) RemoveLine(r.Item2);
            Record("Delete IL lines", () => { foreach (var r in removed) InsertLine(r.Item1, r.Item2); },
                                      () => { foreach (var r in removed) RemoveLine(r.Item2); });
            OnInstructionsChanged();
        }

        private void CopyInstructions()
        {
            ClipboardHelper.SetData(SelectedInstructions.Select(l => l.InstText).ToArray());
        }

        /// <summary>Pastes the copied lines above or below the line that asked for it, or after the selection.</summary>
        private void PasteInstructions()
        {
            var target = InstructionLines.FirstOrDefault(l => l.InsertAbove || l.InsertBelow) ?? SelectedInstructions.LastOrDefault();
            int index = target == null ? InstructionLines.Count : InstructionLines.IndexOf(target) + (target.InsertAbove ? 0 : 1);
            var added = ClipboardHelper.GetData<string[]>().Select(t => new InstructionLineViewModel(new InstructionLineEntity { InstructionLine = t }, this)).ToList();
            for (int i = 0; i < added.Count; i++) InsertLine(index + i, added[i]);
            Record("Paste IL lines", () => { foreach (var l in added) RemoveLine(l); },
                                     () => { for (int i = 0; i < added.Count; i++) InsertLine(index + i, added[i]); });
            OnInstructionsChanged();
        }

        private void InsertLine(int index, InstructionLineViewModel line)
        {
            index = Math.Min(index, InstructionLines.Count);
            Entity.InstructionLines.Insert(Math.Min(index, Entity.InstructionLines.Count), line.Entity);
            InstructionLines.Insert(index, line);
            RenumberLines();
        }

        private void RemoveLine(InstructionLineViewModel line)
        {
            Entity.InstructionLines.Remove(line.Entity);
            InstructionLines.Remove(line);
            RenumberLines();
        }

        private void RenumberLines()
        {
            for (int i = 0; i < InstructionLines.Count; i++) InstructionLines[i].SerialNumber = i;
        }

        #endregion

        #region Conversion

        private bool _canConvert = true;

        /// <summary>
        /// While true (the default), choosing the other language of the rung converts it.
        /// </summary>
        public bool CanConvert
        {
            get { return _canConvert; }
            set { _canConvert = value; }
        }

        /// <summary>
        /// The language the rung is shown in; setting the other one converts the rung when
        /// conversion is allowed and possible.
        /// </summary>
        public string SelectedLanguage
        {
            get { return IsLadderSelected ? Languages[0] : Languages[1]; }
            set
            {
                if (value != null && value != SelectedLanguage && CanConvert)
                {
                    Convert(value);
                }
                OnPropertyChanged("SelectedLanguage");
            }
        }

        /// <summary>Whether the rung can be shown in the other language (or is already in it).</summary>
        public bool CanConvertTo(string language)
        {
            if (language == Languages[0])
            {
                return IsLadderSelected || LadderIlConverter.ToLadder(InstructionLines.Select(l => l.InstText), ColumnCount) != null;
            }
            return !IsLadderSelected || LadderIlConverter.ToIl(ValidatedEntities()) != null;
        }

        /// <summary>
        /// Converts the rung to the language given (Languages[0] Ladder, Languages[1] IL).
        /// Returns false, changing nothing, when it cannot be converted.
        /// </summary>
        public bool Convert(string language)
        {
            if ((language == Languages[0]) == IsLadderSelected) return true;
            var conversion = CreateConversion(language);
            if (conversion == null) return false;
            conversion.Redo();
            var manager = TransactionManager;
            if (manager != null) manager.Record(conversion);
            return true;
        }

        /// <summary>
        /// The change that converts the rung to the language given, not yet done; null when the
        /// rung is already in that language or cannot be converted.
        /// </summary>
        public IUndoRedoCommand CreateConversion(string language)
        {
            bool toLadder = language == Languages[0];
            if (toLadder == IsLadderSelected) return null;
            var oldLadder = LadderElements.ToList();
            var oldLines = InstructionLines.ToList();
            List<LadderElementViewModel> newLadder;
            List<InstructionLineViewModel> newLines;
            if (toLadder)
            {
                var entities = LadderIlConverter.ToLadder(oldLines.Select(l => l.InstText), ColumnCount);
                if (entities == null) return null;
                newLadder = entities.Select(e => LadderElementViewModel.Create(e, this)).ToList();
                newLines = new List<InstructionLineViewModel>();
            }
            else
            {
                var lines = LadderIlConverter.ToIl(ValidatedEntities());
                if (lines == null) return null;
                newLines = lines.Select(t => new InstructionLineViewModel(new InstructionLineEntity { InstructionLine = t }, this)).ToList();
                newLadder = new List<LadderElementViewModel>();
            }
            return new UndoRedoCommand("Convert rung", () => SetContent(oldLadder, oldLines, !toLadder), () => SetContent(newLadder, newLines, toLadder));
        }

        private int ColumnCount
        {
            get
            {
                var ilLadderController = PouController as IlLadderController;
                return ilLadderController != null ? ilLadderController.ColumnCount : IlLadderController.DefaultColumnCount;
            }
        }

        private IEnumerable<LadderEntity> ValidatedEntities()
        {
            return LadderElements.Where(e => e.IsValidated && !e.IsFloating).Select(e => e.Entity);
        }

        private void SetContent(List<LadderElementViewModel> ladder, List<InstructionLineViewModel> lines, bool isLadder)
        {
            LadderElements.Clear();
            Entity.LadderElements.Clear();
            foreach (var e in ladder) { Entity.LadderElements.Add(e.Entity); LadderElements.Add(e); }
            InstructionLines.Clear();
            Entity.InstructionLines.Clear();
            foreach (var l in lines) { Entity.InstructionLines.Add(l.Entity); InstructionLines.Add(l); }
            RenumberLines();
            IsLadderSelected = isLadder;
            OnInstructionsChanged();
        }

        #endregion

        internal void Record(string description, Action undo, Action redo)
        {
            var manager = TransactionManager;
            if (manager != null)
            {
                manager.Record(new UndoRedoCommand(description, undo, redo));
            }
        }

        private void Raise(EventHandler<LadderElementEventArgs> handler, IList<LadderElementViewModel> elements)
        {
            if (handler != null) handler(this, new LadderElementEventArgs(elements));
            OnPropertyChanged("IsSynchronized");
        }

        private void OnInstructionsChanged()
        {
            var handler = InstructionsChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        protected void OnPropertyChanged(string name)
        {
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(name));
        }
    }
}
