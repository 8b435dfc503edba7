/*
 * Keeps the on-screen AND fork node of a Grafcet diagram in step with its GrafcetAndFork model.
 * The node has one input port, fed from a transition or an OR junction, and one output port per
 * element in the model's To collection. Changes to To or to From update the links through
 * base-class helpers and then call OnUpdateLayoutRequested. That method aligns the input column
 * with the upstream node, sizes the node to span all its port columns, places it one row above its
 * topmost target step and offsets each port inside it. Port requests from neighbouring nodes also
 * end in that method, and the handlers wired in the constructor are removed only through
 * UnsubscribeEvent.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;
using System.Windows;
using Northwoods.GoXam;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    public class GrafcetAndForkNodeViewModel : GrafcetSingleInputMultipleOutput
    {
        public GrafcetAndForkNodeViewModel(IGrafcetActions actions, GrafcetAndFork grafcetElement)
            : base(grafcetElement, actions, GrafcetElementType.AndFork)
        {
            // Both handlers stay attached until UnsubscribeEvent runs, so until then the model
            // keeps this view model reachable and keeps calling into it.
            GrafcetElement.To.CollectionChanged += OnGrafcetElementToCollectionChanged;
            GrafcetElement.PropertyChanged += OnGrafcetElementPropertyChanged;
        }

        public GrafcetAndFork GrafcetElement
        {
            get
            {
                // The cast holds because the constructor only accepts a GrafcetAndFork and passes
                // it to the base class.
                return (GrafcetAndFork)_grafcetElement;
            }
        }

        private void OnGrafcetElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change of From triggers relayout, because the input column is derived from
            // the node feeding the fork; other property changes are ignored.
            if (e.PropertyName == "From")
            {
                OnUpdateLayoutRequested();
            }
        }

        private void OnGrafcetElementToCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only the first item of an Add or Remove is handled, so each notification is expected
            // to carry a single element; Replace and Move change no links but still reach the
            // relayout below.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    RemoveAllLinks();
                    break;
                case NotifyCollectionChangedAction.Add:
                    CreateLink(e.NewItems[0] as IGrafcetElement);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveLink(e.OldItems[0] as IGrafcetElement);
                    break;
            }

            // Runs after every change so the width and the port offsets reflect the new set of
            // output ports.
            OnUpdateLayoutRequested();
        }

        public override void OnUpdateLayoutRequested()
        {
            // 1. adjust column of input port.
            if (GrafcetInputPortViewModel != null)
            {
                // When fed by a transition, the input column is copied from the first upstream
                // transition node found; if none is found, the column is left unchanged.
                if (GrafcetElement.From is GrafcetTransition)
                {
                    var grafcetTransitionNodeViewModel = _grafcetActions.FindElementsFrom<GrafcetTransitionNodeViewModel>(this, GrafcetElementType.Transition).FirstOrDefault();
                    if (grafcetTransitionNodeViewModel != null)
                    {
                        GrafcetInputPortViewModel.Column = grafcetTransitionNodeViewModel.Column;
                    }
                }
                else
                {
                    // This branch needs a junction with input ports and an output port, and at
                    // least one output port on this fork; otherwise the input column is left
                    // unchanged.
                    var grafcetOrJunctionNodeViewModel = _grafcetActions.FindElementsFrom<GrafcetOrJunctionNodeViewModel>(this, GrafcetElementType.OrJunction).FirstOrDefault();
                    if (grafcetOrJunctionNodeViewModel != null &&
                        grafcetOrJunctionNodeViewModel.GrafcetInputPortViewModel.Any() &&
                        grafcetOrJunctionNodeViewModel.GrafcetOutputPortViewModel != null &&
                        GrafcetOutputPortViewModel.Any())
                    {
                        var priorInputMin = grafcetOrJunctionNodeViewModel.GrafcetInputPortViewModel.Min(p => p.Column);
                        var priorInputMax = grafcetOrJunctionNodeViewModel.GrafcetInputPortViewModel.Max(p => p.Column);

                        var priorOutputMin = GrafcetOutputPortViewModel.Min(p => p.Column);
                        var priorOutputMax = GrafcetOutputPortViewModel.Max(p => p.Column);

                        int columnCalculated;
                        // When the junction's inputs lie entirely right of the fork's outputs, the
                        // shared column snaps to the fork's rightmost output, e.g. outputs 1..3
                        // and inputs 5..6 give 3; the next case mirrors this with the leftmost
                        // output.
                        if (priorInputMin >= priorOutputMax)
                        {
                            columnCalculated = priorOutputMax;
                        }
                        else if (priorInputMax <= priorOutputMin)
                        {
                            columnCalculated = priorOutputMin;
                        }
                        else
                        {
                            // Here the two column ranges overlap, so the intersection is never
                            // empty and the division is safe; its integer average is used, e.g.
                            // outputs 1..4 and junction inputs 3..6 intersect as {3,4}, giving 7 /
                            // 2 = 3.
                            var outputColumns = new List<int>();
                            for (int i = priorOutputMin; i <= priorOutputMax; i++)
                            {
                                outputColumns.Add(i);
                            }

                            var junctionInputColumns = new List<int>();
                            for (int i = priorInputMin; i <= priorInputMax; i++)
                            {
                                junctionInputColumns.Add(i);
                            }

                            var list = outputColumns.Intersect(junctionInputColumns).ToList();

                            columnCalculated = list.Sum() / list.Count;
                        }

                        if (columnCalculated != -1)
                        {
                            // The junction is re-laid out only when its output column actually
                            // moves, so an unchanged column causes no further relayout of the
                            // junction.
                            if (grafcetOrJunctionNodeViewModel.GrafcetOutputPortViewModel.Column != columnCalculated)
                            {
                                grafcetOrJunctionNodeViewModel.GrafcetOutputPortViewModel.Column = columnCalculated;
                                grafcetOrJunctionNodeViewModel.OnUpdateLayoutRequested();
                            }

                            GrafcetInputPortViewModel.Column = columnCalculated;
                        }
                    }
                }
            }
            // 2 . width and row...
            var maxOutputColumnCount = GrafcetInputPortViewModel.Column;
            // Despite their names, maxOutputColumnCount ends up as the leftmost column among the
            // input and output ports and minOutputColumnCount as the rightmost, e.g. input 2 with
            // outputs 1 and 4 gives 1 and 4.
            var minOutputColumnCount = GrafcetInputPortViewModel.Column;
            if (GrafcetOutputPortViewModel.Count > 0)
            {
                maxOutputColumnCount = Math.Min(GrafcetOutputPortViewModel.Min(p => p.Column), GrafcetInputPortViewModel.Column);
                minOutputColumnCount = Math.Max(GrafcetOutputPortViewModel.Max(p => p.Column), GrafcetInputPortViewModel.Column);
            }

            int row = 0;
            var grafcetStepNodeViewModels = _grafcetActions.FindElementsTo<GrafcetStepNodeViewModel>(this, GrafcetElementType.Step);
            if (grafcetStepNodeViewModels.Count > 0)
            {
                // The fork sits one row above the topmost step it leads to; with no downstream
                // steps it stays at row 0.
                row = grafcetStepNodeViewModels.Min(s => s.GrafcetElement.Row) - 1;
            }

            SetPosition(row, maxOutputColumnCount);
            // The width covers the span between the outer ports, e.g. columns 1 to 4 give 3 *
            // CellSize + 2.
            SetWidth(minOutputColumnCount - maxOutputColumnCount);

            foreach (GrafcetPortViewModel grafcetPortViewModel in GrafcetOutputPortViewModel)
            {
                // Offsets are measured from the node's left edge, e.g. a port in column 4 on a
                // node starting at column 1 sits 3 * CellSize to the right.
                grafcetPortViewModel.HorizontalOffset = (grafcetPortViewModel.Column - maxOutputColumnCount) * GrafcetHelper.CellSize;
            }

            GrafcetInputPortViewModel.HorizontalOffset = (GrafcetInputPortViewModel.Column - maxOutputColumnCount) * GrafcetHelper.CellSize;
            _grafcetActions.ForceRedraw(this);
        }

        private void SetWidth(int columnNumber)
        {
            Width = (GrafcetHelper.CellSize * columnNumber) + 2;
        }

        private void SetPosition(int row, int column)
        {
            Row = row;
            Column = column;
            // The vertical gap grows when an OR junction is adjacent: after the increment below,
            // distNext is 1.5, 1.75 or 1.25, giving target heights of 190, 205 or 175.
            double distNext = 0.5;
            if (GrafcetElement.From != null && GrafcetElement.From.ElementType == GrafcetElementType.OrJunction)
            {
                distNext = 0.75;
            }
            else if (GrafcetElement.To.Any(e => e.ElementType == GrafcetElementType.OrJunction))
            {
                distNext = 0.25;
            }

            distNext++;
            double targetHeight = 100d + (60d * distNext);
            // The column and row are shifted by one cell, and the x coordinate also gets a fixed
            // 49.
            Location = new Point((GrafcetHelper.CellSize * (column + 1)) + 50 - 1, (GrafcetHelper.CellSize * (row + 1)) + targetHeight);
        }

        public override void OnCreateLinksRequested()
        {
            // Builds one link per To element when all links are requested at once, instead of one
            // at a time through collection events.
            foreach (IGrafcetElement grafcetNodeViewModel in GrafcetElement.To)
            {
                CreateLink(grafcetNodeViewModel);
            }
        }

        public override GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int desiredColumn, bool force)
        {
            // The force flag is not read; column and source are always written, and a null source
            // only skips the relayout.
            GrafcetInputPortViewModel.Column = desiredColumn;
            GrafcetInputPortViewModel.ParentElement = sourceViewModel;

            if (sourceViewModel != null)
            {
                OnUpdateLayoutRequested();
            }

            return GrafcetInputPortViewModel;
        }

        public override GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            Spot spot = Spot.None;
            int desiredColumn = column;
            // The port is created or updated for the given source node at the requested column,
            // and its Spot is set to none.
            GrafcetPortViewModel grafcetPortViewModel = this.CreateOrUpdatePortColumn(sourceViewModel, desiredColumn);
            grafcetPortViewModel.Spot = spot;

            if (sourceViewModel != null)
            {
                OnUpdateLayoutRequested();
                _grafcetActions.ForceRedraw(this);
            }

            return grafcetPortViewModel;
        }

        /// <summary>
        /// The empty override means calls to it do nothing for this node.
        /// </summary>
        protected override void ResetTransitionColumn()
        {
        }

        /// <summary>
        /// Also empty, so transition column updates do nothing here.
        /// </summary>
        protected override void UpdateTransitionColumn(PortPriorityEnum priority)
        {
        }

        protected override void ResetPortColumn()
        {
            base.ResetPortColumn();

            //Get all grafcet view model associated with the grafcet element
            foreach (GrafcetPortViewModel viewModel in GrafcetOutputPortViewModel)
            {
                // Only ports leading to step nodes are reset, each by passing -1 as the column;
                // because the parent is not null, each call also triggers a relayout.
                GrafcetStepNodeViewModel outputStepNodeViewModel = viewModel.ParentElement as GrafcetStepNodeViewModel;
                if (outputStepNodeViewModel != null)
                {
                    GetOutputPortViewModel(viewModel.ParentElement, -1, false);
                }
            }
        }

        protected override void UpdatePortColumn(PortPriorityEnum priority)
        {
            //Get all grafcet view model associated with the grafcet element
            List<GrafcetPortViewModel> viewModels = new List<GrafcetPortViewModel>();
            // NoLoopPort is tested first, so when both flags are set only forward ports are
            // handled: those whose target lies below this node, taken top-down, then left to
            // right.
            if ((priority & PortPriorityEnum.NoLoopPort) == PortPriorityEnum.NoLoopPort)
            {
                viewModels.AddRange(GrafcetOutputPortViewModel.Where(p => p.ParentElement != null && p.ParentElement.Row > Row).OrderBy(p => p.ParentElement.Row).ThenBy(p => p.ParentElement.Column));
            }
            else if ((priority & PortPriorityEnum.LoopPort) == PortPriorityEnum.LoopPort)
            {
                // Loop ports target nodes at or above this row and are taken from the nearest row
                // upward.
                viewModels.AddRange(GrafcetOutputPortViewModel.Where(p => p.ParentElement != null && p.ParentElement.Row <= Row).OrderByDescending(p => p.ParentElement.Row).ThenBy(p => p.ParentElement.Column));
            }

            foreach (GrafcetPortViewModel viewModel in viewModels)
            {
                // Whatever its name, stepViewModel holds targets of type
                // GrafcetMultipleInputSingleOutput. This fork's output is moved to that node's
                // output column, and the node is asked to place its input from this fork at the
                // same column.
                var stepViewModel = viewModel.ParentElement as GrafcetMultipleInputSingleOutput;
                if (stepViewModel != null)
                {
                    GetOutputPortViewModel(viewModel.ParentElement, stepViewModel.GrafcetOutputPortViewModel.Column, false);
                    stepViewModel.GetInputPortViewModel(this, stepViewModel.GrafcetOutputPortViewModel.Column, false);
                }
                else
                {
                    GrafcetStepNodeViewModel outputStepNodeViewModel = viewModel.ParentElement as GrafcetStepNodeViewModel;
                    if (outputStepNodeViewModel != null)
                    {
                        // Step targets pull the output port to the step's own column; targets of
                        // any other type are skipped.
                        GetOutputPortViewModel(viewModel.ParentElement, viewModel.ParentElement.Column, false);
                    }
                }
            }
        }

        public override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();
            // Removes the two handlers attached in the constructor after the base class has done
            // its own cleanup.
            GrafcetElement.To.CollectionChanged -= OnGrafcetElementToCollectionChanged;
            GrafcetElement.PropertyChanged -= OnGrafcetElementPropertyChanged;
        }
    }
}
