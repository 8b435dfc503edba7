/*
 * Implements the grid, step, clipboard, transition-condition, navigation and monitoring commands
 * of the chart editor. Each CanExecute method guards its Execute method, and several Execute
 * methods recheck that guard themselves. Grid edits run inside Change under a label, while
 * replacing a transition condition records its own undo and redo actions in Transactions. Copying
 * fills _clipboard or _rungClipboard, and pasting reads them through CopyUnlinked and CopyRungs,
 * so the stored copies are never put on the chart themselves. Step numbers for new and pasted
 * steps come from FreeStepNumbers, and the last grid row or column must stay empty for an insert
 * to fit.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet
{
    /// <summary>
    /// The commands of the chart's context menu and edit menu.
    /// </summary>
    public partial class GrafcetController
    {
        /// <summary>
        /// The step bits shown while monitoring the chart.
        /// </summary>
        public ObservableCollection<GrafcetStep> MonitoredSteps { get; private set; }

        #region Rows and columns

        public bool InsertRowCommandCanExecute(int row, int column)
        {
            // Inserting pushes everything at and below the row down one row, so nothing may
            // already sit in the last row, GridSize - 1.
            return CanEditChart && IsInGrid(row, column) && !Pou.Elements.Any(e => e.Row == GrafcetHelper.GridSize - 1);
        }

        /// <summary>
        /// Moves every element from the row down one row.
        /// </summary>
        public void InsertRowCommandExecute(int row, int column)
        {
            // Rows are shifted with ToList first, so the element list is not enumerated while its
            // elements change.
            Change("Insert row", () => Pou.Elements.Where(e => e.Row >= row).ToList().ForEach(e => e.Row++));
        }

        public bool DeleteRowCommandCanExecute(int row, int column)
        {
            // A row can be deleted only when it is empty; the elements below it then move up one
            // row.
            return CanEditChart && IsInGrid(row, column) && !Pou.Elements.Any(e => e.Row == row);
        }

        public void DeleteRowCommandExecute(int row, int column)
        {
            // Uses > rather than >=: the deleted row is already empty, so only the rows under it
            // shift up.
            Change("Delete row", () => Pou.Elements.Where(e => e.Row > row).ToList().ForEach(e => e.Row--));
        }

        public bool InsertColumnCommandCanExecute(int row, int column)
        {
            // Same rule as for rows: the last column, GridSize - 1, must be empty before anything
            // can shift right.
            return CanEditChart && IsInGrid(row, column) && !Pou.Elements.Any(e => e.Column == GrafcetHelper.GridSize - 1);
        }

        public void InsertColumnCommandExecute(int row, int column)
        {
            Change("Insert column", () => Pou.Elements.Where(e => e.Column >= column).ToList().ForEach(e => e.Column++));
        }

        public bool DeleteColumnCommandCanExecute(int row, int column)
        {
            // Only an empty column can be deleted.
            return CanEditChart && IsInGrid(row, column) && !Pou.Elements.Any(e => e.Column == column);
        }

        public void DeleteColumnCommandExecute(int row, int column)
        {
            Change("Delete column", () => Pou.Elements.Where(e => e.Column > column).ToList().ForEach(e => e.Column--));
        }

        #endregion

        #region Insert a step

        /// <summary>
        /// The step whose actions POU is selected, or null.
        /// </summary>
        private GrafcetNodeStep SelectedStep
        {
            // Finds the step that owns the POU shown by the selected controller; null when nothing
            // is selected or the selection is a transition.
            get { return SelectedPouController == null ? null : Pou.Elements.OfType<GrafcetNodeStep>().FirstOrDefault(s => s.StepIlLadderPou == SelectedPouController.Pou); }
        }

        public bool InsertStepAboveCommandCanExecute()
        {
            return CanInsertStep();
        }

        /// <summary>
        /// A new step, in a new row above the selected one, takes over what led to the selected
        /// step and leads to it through a new transition.
        /// </summary>
        public void InsertStepAboveCommandExecute()
        {
            // Read before the check and captured by the lambda, so the edit works on the step that
            // was selected when the command ran.
            var selected = SelectedStep;
            if (!CanInsertStep())
            {
                return;
            }
            Change("Insert step", () =>
            {
                int row = selected.Row;
                // The selected step is at row and is shifted too, so the new step takes its old
                // row and the selected step ends up one row lower.
                Pou.Elements.Where(e => e.Row >= row).ToList().ForEach(e => e.Row++);
                // Takes the lowest free number in the order FreeStepNumbers gives; CanInsertStep
                // ensures there is one.
                var step = NewStep(row, selected.Column, FreeStepNumbers().First(), false);
                foreach (var previous in selected.Predecessors)
                {
                    // The links into the selected step are moved onto the new step before the new
                    // transition joins the two.
                    Disconnect(previous, selected);
                    Connect(previous, step);
                }
                // Put at the new step's row and column; the new transition connects the new step
                // to the selected one.
                var transition = NewTransition(row, selected.Column);
                Connect(step, transition);
                Connect(transition, selected);
            });
        }

        public bool InsertStepBellowCommandCanExecute()
        {
            return CanInsertStep();
        }

        /// <summary>
        /// A new step, in a new row under the selected one, is reached from it through a new
        /// transition and takes over what the selected step led to.
        /// </summary>
        public void InsertStepBellowCommandExecute()
        {
            var selected = SelectedStep;
            if (!CanInsertStep())
            {
                return;
            }
            Change("Insert step", () =>
            {
                // The row just under the selected step; everything from there down moves one row,
                // so the selected step stays where it is.
                int row = selected.Row + 1;
                Pou.Elements.Where(e => e.Row >= row).ToList().ForEach(e => e.Row++);
                var step = NewStep(row, selected.Column, FreeStepNumbers().First(), false);
                foreach (var next in selected.Successors)
                {
                    Disconnect(selected, next);
                    Connect(step, next);
                    // A transition in the selected step's own row is moved into the new step's
                    // row, so it follows its new predecessor.
                    if (next is GrafcetTransition && next.Row == selected.Row)
                    {
                        next.Row = row;
                    }
                }
                // Placed in the selected step's row, which the transition found above has just
                // left.
                var transition = NewTransition(selected.Row, selected.Column);
                Connect(selected, transition);
                Connect(transition, step);
            });
        }

        private bool CanInsertStep()
        {
            // Needs an editable chart, a selected step, a free step number and an empty last row,
            // since both inserts shift rows down.
            return CanEditChart && SelectedStep != null && FreeStepNumbers().Any() && !Pou.Elements.Any(e => e.Row == GrafcetHelper.GridSize - 1);
        }

        #endregion

        #region Copy and paste

        /// <summary>
        /// Steps and transitions can be copied; the links of forks and junctions cannot.
        /// </summary>
        public bool CanCopy(IGrafcetElement element)
        {
            return element is GrafcetNodeStep || element is GrafcetTransition;
        }

        /// <summary>
        /// Keeps copies of the steps, and of the transitions between them, placed from the
        /// top-left cell of the selection.
        /// </summary>
        public void CopyElements(IList<IGrafcetElement> elements)
        {
            var steps = elements.OfType<GrafcetNodeStep>().ToList();
            // A transition is kept only when it has at least one predecessor and one successor and
            // all of them are selected steps, so no copied link points outside the copy.
            var kept = elements.Where(e => e is GrafcetNodeStep || (e is GrafcetTransition && e.Predecessors.All(steps.Contains) && e.Successors.All(steps.Contains) && e.Predecessors.Any() && e.Successors.Any())).ToList();
            if (kept.Count == 0)
            {
                return;
            }
            // Positions are stored relative to the top-left of the kept elements: a selection
            // spanning rows 3 to 5 and columns 2 to 4 is stored at rows 0 to 2 and columns 0 to 2.
            int top = kept.Min(e => e.Row);
            int left = kept.Min(e => e.Column);
            // CopyUnlinked gives copies without links; the links between kept elements are rebuilt
            // on the copies right after.
            var copies = kept.ToDictionary(e => e, e => e.CopyUnlinked());
            foreach (var element in kept)
            {
                copies[element].Row -= top;
                copies[element].Column -= left;
                foreach (var next in element.Successors.Where(copies.ContainsKey))
                {
                    Connect(copies[element], copies[next]);
                }
            }
            // The clipboard is replaced only when something was kept; an empty selection leaves
            // the previous clipboard in place.
            _clipboard = copies.Values.ToList();
        }

        public void CutElements(IList<IGrafcetElement> elements)
        {
            CopyElements(elements);
            // Removes every given element, including any that CopyElements left out of the
            // clipboard.
            RemoveElements(elements);
        }

        public bool CanPaste(int row, int column)
        {
            if (!CanEditChart || _clipboard == null)
            {
                return false;
            }
            var steps = _clipboard.OfType<GrafcetNodeStep>().ToList();
            // The row and column offsets are added to each clipboard position. Every copy must
            // fall inside the grid and there must be enough free step numbers, but only the cells
            // that will hold steps are required to be empty.
            return _clipboard.All(e => IsInGrid(row + e.Row, column + e.Column))
                && steps.All(s => StepAt(row + s.Row, column + s.Column) == null)
                && FreeStepNumbers().Count() >= steps.Count;
        }

        /// <summary>
        /// Adds copies of the copied elements from the cell, with new step numbers; null when
        /// they do not fit there.
        /// </summary>
        public IList<IGrafcetElement> PasteElements(int row, int column)
        {
            if (!CanPaste(row, column))
            {
                return null;
            }
            var pasted = new List<IGrafcetElement>();
            Change("Paste", () =>
            {
                // Free numbers are taken in order, one for each step in clipboard order. Unlike
                // the rest of the paste, this list is computed once, before any element is added.
                var numbers = FreeStepNumbers().ToList();
                // Fresh copies are made from the clipboard on each paste, so the same clipboard
                // can be pasted again.
                var copies = _clipboard.ToDictionary(e => e, e => e.CopyUnlinked());
                int index = 0;
                foreach (var element in _clipboard)
                {
                    var copy = copies[element];
                    copy.Row += row;
                    copy.Column += column;
                    var step = copy as GrafcetNodeStep;
                    if (step != null)
                    {
                        // Pasted steps are never initial steps, and each is named after its new
                        // number: number 7 gives "X7".
                        step.IsInitialStep = false;
                        step.StepIlLadderPou.StepNumber = numbers[index++];
                        step.StepIlLadderPou.Name = "X" + step.StepIlLadderPou.StepNumber;
                    }
                    else
                    {
                        // Transitions get their own copies of the condition rungs, so editing the
                        // pasted condition does not alter the original.
                        CopyRungs(((GrafcetTransition)element).TransitionPou.RungEntities, ((GrafcetTransition)copy).TransitionPou.RungEntities);
                    }
                    Pou.Elements.Add(copy);
                    pasted.Add(copy);
                }
                // Links are made only after every copy has been added, and only between elements
                // that are both in the clipboard.
                foreach (var element in _clipboard)
                {
                    foreach (var next in element.Successors.Where(copies.ContainsKey))
                    {
                        Connect(copies[element], copies[next]);
                    }
                }
            });
            // Filled by the action passed to Change above.
            return pasted;
        }

        #endregion

        #region Transition conditions

        private TransitionPouController SelectedTransitionController
        {
            get { return SelectedPouController as TransitionPouController; }
        }

        public bool CopyTransitionRungContentCommandCanExecute()
        {
            // There must be at least one rung to copy.
            return SelectedTransitionController != null && SelectedTransitionController.Rungs.Any();
        }

        /// <summary>
        /// Keeps a copy of the condition rungs of the selected transition.
        /// </summary>
        public void CopyTransitionRungContentCommandExecute()
        {
            if (!CopyTransitionRungContentCommandCanExecute())
            {
                return;
            }
            // A new list every time, so the previous clipboard is replaced rather than added to.
            _rungClipboard = new List<RungEntity>();
            CopyRungs(SelectedTransitionController.Pou.RungEntities, _rungClipboard);
        }

        public bool ReplaceTransitionRungContentCommandCanExecute()
        {
            return CanEditChart && SelectedTransitionController != null && _rungClipboard != null;
        }

        /// <summary>
        /// Gives the selected transition a copy of the copied condition; undo puts back its own.
        /// </summary>
        public void ReplaceTransitionRungContentCommandExecute()
        {
            if (!ReplaceTransitionRungContentCommandCanExecute())
            {
                return;
            }
            var controller = SelectedTransitionController;
            var rungs = controller.Pou.RungEntities;
            // The old rung objects are kept for undo; the collection itself is refilled in place
            // rather than replaced.
            var before = rungs.ToList();
            var after = new List<RungEntity>();
            CopyRungs(_rungClipboard, after);
            // Clears and refills the same rung collection, then reassigns Pou to itself so that
            // the controller's Pou setter runs again on the changed rungs.
            Action<List<RungEntity>> set = list =>
            {
                rungs.Clear();
                list.ForEach(rungs.Add);
                controller.Pou = controller.Pou;
            };
            set(after);
            Transactions.Record(new UndoRedoCommand("Replace transition condition", () => set(before), () => set(after)));
        }

        private static void CopyRungs(IEnumerable<RungEntity> source, IList<RungEntity> target)
        {
            foreach (var rung in source)
            {
                // Copies only the name, comment, index, instruction line text and ladder element
                // type; anything else in a rung is not carried over.
                var copy = new RungEntity { Name = rung.Name, Comment = rung.Comment, RungIndex = rung.RungIndex };
                foreach (var line in rung.InstructionLines)
                {
                    copy.InstructionLines.Add(new InstructionLineEntity { InstructionLine = line.InstructionLine });
                }
                foreach (var element in rung.LadderElements)
                {
                    copy.LadderElements.Add(new LadderEntity { ElementType = element.ElementType });
                }
                target.Add(copy);
            }
        }

        #endregion

        #region Navigation and monitoring

        public bool NavigateToObjectCommandCanExecute()
        {
            return SelectedPouController != null;
        }

        /// <summary>
        /// Opens the actions or condition of the selected step or transition in the program editor.
        /// </summary>
        public void NavigateToObjectCommandExecute()
        {
            if (NavigateToObjectCommandCanExecute())
            {
                // Hands the selection to the workspace controller resolved through the service
                // locator, which opens it in the program editor.
                ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().SelectedPouController = SelectedPouController;
            }
        }

        /// <summary>
        /// Lists the step bits of the chart to monitor while connected to the controller.
        /// </summary>
        public void UpdateMonitoredDescriptors()
        {
            // Always cleared first, so after a disconnect nothing stays monitored.
            MonitoredSteps.Clear();
            if (ApplicationContext.IsConnected)
            {
                foreach (var step in Pou.Elements.OfType<GrafcetNodeStep>())
                {
                    // Each chart step is matched to the step bit whose Index equals its step
                    // number; steps with no such bit are skipped, and a bit shared by several
                    // steps is listed only once.
                    var bit = CurrentProject.SoftwareConfiguration.GrafcetSteps.FirstOrDefault(s => s.Index == step.StepIlLadderPou.StepNumber);
                    if (bit != null && !MonitoredSteps.Contains(bit))
                    {
                        MonitoredSteps.Add(bit);
                    }
                }
            }
        }

        public void StopMonitoring()
        {
            MonitoredSteps.Clear();
        }

        #endregion
    }
}
