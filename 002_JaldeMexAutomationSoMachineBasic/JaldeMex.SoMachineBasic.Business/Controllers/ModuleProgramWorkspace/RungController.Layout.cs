using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The size of a rung as its editors show it: the ladder rows or IL lines it needs, and its
    /// height in the POU view.
    /// </summary>
    public partial class RungController
    {
        /// <summary>Rows an empty ladder rung shows.</summary>
        public const int MinLadderRows = 2;

        private int _ladderRowsCount = MinLadderRows;
        private int _knownColumnCount;

        /// <summary>Occurs when an element reaches a row below the rows shown.</summary>
        public event EventHandler RowAdded;

        /// <summary>Occurs when the height of the ladder panel has changed.</summary>
        public event EventHandler LadderPanelHeightChanged;

        /// <summary>Occurs when the POU's grid has one more column.</summary>
        public event EventHandler NewColumnAdded;

        /// <summary>Occurs when the POU's grid has one column less.</summary>
        public event EventHandler ColumnRemoved;

        public double LadderPanelHeight
        {
            get { return _ladderRowsCount * LadderSettings.CellHeight; }
        }

        /// <summary>
        /// Gets the height of the whole rung: header and footer, then its ladder panel or its IL
        /// lines (at least one line).
        /// </summary>
        public double RungHeight
        {
            get
            {
                double editor = IsLadderSelected
                    ? LadderPanelHeight
                    : Math.Max(1, InstructionLines.Count) * ILEditorSettings.InstructionLineHeight;
                return RungSettings.RungSizeWithoutLadderOrIL + editor;
            }
        }

        /// <summary>Gets whether the rung is the condition of a Grafcet transition.</summary>
        public bool IsTransitionRung
        {
            get { return PouController is TransitionPouController; }
        }

        /// <summary>Gets whether the rung may be changed (its POU is editable).</summary>
        public bool CanEditRung
        {
            get { return PouController == null || PouController.CanEdit; }
        }

        /// <summary>
        /// Sets the rows shown to what the elements need: the last used row, plus an empty row
        /// to add below while the rung is selected, never less than MinLadderRows. Without
        /// allowDecrease the rows only grow. Subscribers hear of a change, or always with
        /// forceNotify.
        /// </summary>
        public void UpdateRungHeight(bool allowDecrease, bool isSelected, bool forceNotify = false)
        {
            int needed = LadderElements.Count == 0 ? 0 : LadderElements.Max(e => e.Row + Math.Max(1, e.Height));
            if (isSelected)
                needed++;
            needed = Math.Max(MinLadderRows, needed);
            if (!allowDecrease)
                needed = Math.Max(needed, _ladderRowsCount);

            bool changed = needed != _ladderRowsCount;
            _ladderRowsCount = needed;
            if (changed || forceNotify)
            {
                OnPropertyChanged("RungHeight");
                var handler = LadderPanelHeightChanged;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Removes the empty IL lines but the one being typed, as one undo step.
        /// </summary>
        public void RemoveEmptyLines(InstructionLineViewModel keep = null)
        {
            var removed = InstructionLines.Where(l => l != keep && string.IsNullOrWhiteSpace(l.InstText))
                .Select(l => Tuple.Create(InstructionLines.IndexOf(l), l)).ToList();
            if (removed.Count == 0)
                return;
            foreach (var r in removed) RemoveLine(r.Item2);
            Record("Remove empty IL lines", () => { foreach (var r in removed) InsertLine(r.Item1, r.Item2); },
                                           () => { foreach (var r in removed) RemoveLine(r.Item2); });
            OnInstructionsChanged();
        }

        private void InitializeLayout()
        {
            _knownColumnCount = ColumnCount;
            UpdateRungHeight(true, false);
            LadderElements.CollectionChanged += OnLadderElementsChanged;
            foreach (var element in LadderElements)
                element.PropertyChanged += OnElementPlacementChanged;
            if (PouController != null)
                PouController.PropertyChanged += OnPouPropertyChanged;
        }

        private void OnLadderElementsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("IsSynchronized");
            foreach (var element in (e.OldItems ?? new object[0]).OfType<Ladder.ViewModels.LadderElementViewModel>())
                element.PropertyChanged -= OnElementPlacementChanged;
            foreach (var element in (e.NewItems ?? new object[0]).OfType<Ladder.ViewModels.LadderElementViewModel>())
                element.PropertyChanged += OnElementPlacementChanged;
            UpdateStacking();
            if (e.NewItems != null && e.NewItems.OfType<Ladder.ViewModels.LadderElementViewModel>().Any(l => l.Row + Math.Max(1, l.Height) > _ladderRowsCount))
            {
                var handler = RowAdded;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        private void OnElementPlacementChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsFloating" || e.PropertyName == "Row" || e.PropertyName == "Column")
                UpdateStacking();
        }

        /// <summary>An element is stacked while a floating element covers one of its cells.</summary>
        private void UpdateStacking()
        {
            var floating = LadderElements.Where(f => f.IsFloating).ToList();
            foreach (var element in LadderElements)
                element.IsStacked = !element.IsFloating && floating.Any(f =>
                    f.Row < element.Row + Math.Max(1, element.Height) && element.Row < f.Row + Math.Max(1, f.Height)
                    && f.Column < element.Column + element.Width && element.Column < f.Column + f.Width);
        }

        private void OnPouPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "ColumnCount")
                return;
            int columns = ColumnCount;
            int old = _knownColumnCount;
            _knownColumnCount = columns;
            if (columns > old)
            {
                var handler = NewColumnAdded;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
            else if (columns < old)
            {
                var handler = ColumnRemoved;
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }
    }
}
