/*
 * Keeps the view model of a grafcet AND junction in step with its model element and lays out the
 * junction on the editor grid. The constructor subscribes to the model's To property and From
 * collection. A change in To rebuilds the outgoing link, and removals from From drop input ports.
 * OnUpdateLayoutRequested aligns the output port with the next transition or OR fork, then derives
 * row, column, width and port offsets from the preceding steps and the port column span. Both port
 * getters re-run that layout when given a source, so the port and layout logic call into each
 * other; UnsubscribeEvent must detach the handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    /// <summary>
    /// View model that handles grafcet and.
    /// </summary>
    /// <seealso cref="JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes.GrafcetMultipleInputSingleOutput" />
    public class GrafcetAndJunctionNodeViewModel : GrafcetMultipleInputSingleOutput
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetAndJunctionNodeViewModel"/> class.
        /// </summary>
        /// <param name="grafcetActions">The grafcet actions.</param>
        /// <param name="grafcetAndJunction">The grafcet and junction.</param>
        public GrafcetAndJunctionNodeViewModel(IGrafcetActions grafcetActions, GrafcetAndJunction grafcetAndJunction) : base(grafcetAndJunction, grafcetActions, 8)
        {
            // These subscriptions stay in place until UnsubscribeEvent removes them.
            GrafcetElement.PropertyChanged += OnGrafcetElementPropertyChanged;
            GrafcetElement.From.CollectionChanged += OnGrafcetElementFromCollectionChanged;
        }

        /// <summary>
        /// Gets the grafcet element.
        /// </summary>
        /// <value>
        /// The grafcet element.
        /// </value>
        public GrafcetAndJunction GrafcetElement
        {
            // The cast throws InvalidCastException if the base field holds any type other than
            // GrafcetAndJunction.
            get { return (GrafcetAndJunction)this._grafcetElement; }
        }

        /// <summary>
        /// Called when the element has changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnGrafcetElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //Update the next grafcet element link if the user changes the connection
            if (e.PropertyName.Equals("To"))
            {
                // The old link is removed first, so a retargeted or cleared To never leaves a
                // stale link; a new link is built only when To is still set.
                _grafcetActions.RemoveLink(GrafcetOutputPortViewModel);
                if (GrafcetElement.To != null)
                {
                    CreateLink();
                }

                // Layout is recomputed after both a retarget and a clear.
                OnUpdateLayoutRequested();
            }
        }

        /// <summary>
        /// Called when the collection changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnGrafcetElementFromCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Remove and Reset change ports here; Add, Replace and Move leave ports as they
            // are.
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Only OldItems[0] is passed on, so each notification removes at most one
                    // port.
                    RemovePort(e.OldItems[0] as IGrafcetElement);
                    break;
                case NotifyCollectionChangedAction.Replace:
                    break;
                case NotifyCollectionChangedAction.Move:
                    break;
                case NotifyCollectionChangedAction.Reset:
                    RemoveAllInputPorts();
                    break;
                default:
                    break;
            }
            // Layout runs for every action, including the ones that changed no port.
            OnUpdateLayoutRequested();
        }

        /// <summary>
        /// Create a link with next and this element.
        /// </summary>
        private void CreateLink()
        {
            // The next element is asked for an input port fed by this node at the current output
            // column, and the output column is then set to whatever column that port ended up
            // with.
            var nextGrafcetElement = _grafcetActions.GetViewModel(GrafcetElement.To);
            GrafcetPortViewModel nextGrafcetPort = nextGrafcetElement.GetInputPortViewModel(this, GrafcetOutputPortViewModel.Column, false);

            // Sync columns
            GrafcetOutputPortViewModel.Column = nextGrafcetPort.Column;

            //Create Link
            _grafcetActions.AddLink(GrafcetOutputPortViewModel, nextGrafcetPort);
        }

        /// <summary>
        /// Called when the update layout is requested.
        /// </summary>
        public override void OnUpdateLayoutRequested()
        {
            // Column alignment with the next element happens only when an output port exists.
            if (GrafcetOutputPortViewModel != null)
            {
                // When To is a transition, the output port takes the column of the first
                // transition found downstream, if any.
                if (GrafcetElement.To is GrafcetTransition)
                {
                    // Update output port with transition input.
                    var transition = _grafcetActions.FindElementsTo<GrafcetTransitionNodeViewModel>(this, GrafcetElementType.GrafcetTransition).FirstOrDefault();
                    if (transition != null)
                    {
                        GrafcetOutputPortViewModel.Column = transition.Column;
                    }
                }
                else
                {
                    // Update output with or or fork input.
                    var orFork = _grafcetActions.FindElementsTo<GrafcetOrForkNodeViewModel>(this, GrafcetElementType.GrafcetOrFork).FirstOrDefault();
                    // Both the fork's output ports and this node's input ports must be non-empty,
                    // because Min and Max throw on empty sequences.
                    if (orFork != null && orFork.GrafcetInputPortViewModel != null &&
                        orFork.GrafcetOutputPortViewModel.Any() && GrafcetInputPortViewModel.Any())
                    {
                        var orForkOutputMinCol = orFork.GrafcetOutputPortViewModel.Min(p => p.Column);
                        var orForkOutputMaxCol = orFork.GrafcetOutputPortViewModel.Max(p => p.Column);
                        var currentInputMinCol = GrafcetInputPortViewModel.Min(p => p.Column);
                        var currentInputMaxCol = GrafcetInputPortViewModel.Max(p => p.Column);
                        int column;

                        //if blocks are not intersect columns
                        if (orForkOutputMinCol >= currentInputMaxCol)
                        {
                            column = currentInputMaxCol;
                        }
                        else if (orForkOutputMaxCol <= currentInputMinCol)
                        {
                            column = currentInputMinCol;
                        }
                        else
                        {
                            // Compute column
                            var inputCols = new List<int>();
                            // Here the two ranges overlap, so the intersection is never empty and
                            // the division is safe. For example, inputs 1..4 and fork outputs 3..6
                            // intersect in {3,4}, and the integer mean 7/2 gives column 3.
                            for (int i = currentInputMinCol; i <= currentInputMaxCol; i++)
                            {
                                inputCols.Add(i);
                            }

                            var orForkOutputCols = new List<int>();
                            for (int i = orForkOutputMinCol; i <= orForkOutputMaxCol; i++)
                            {
                                orForkOutputCols.Add(i);
                            }
                            var cols = inputCols.Intersect(orForkOutputCols).ToList();
                            column = cols.Sum() / cols.Count;
                        }

                        // A column of -1, the value ResetPortColumn passes for reset step ports,
                        // is not pushed to the fork or to the output port.
                        if (column != -1)
                        {
                            // The fork is re-laid out only when its input column actually changes.
                            if (orFork.GrafcetInputPortViewModel.Column != column)
                            {
                                orFork.GrafcetInputPortViewModel.Column = column;
                                orFork.OnUpdateLayoutRequested();
                            }
                            GrafcetOutputPortViewModel.Column = column;
                        }
                    }

                }
            }

            // The span starts at the output column, so a junction with no inputs has zero width.
            var minColumn = GrafcetOutputPortViewModel.Column;
            var maxColumn = GrafcetOutputPortViewModel.Column;

            //Search input max and min port
            if (GrafcetInputPortViewModel.Count > 0)
            {
                // The span covers every input and the output. For example, inputs at 2 and 5 with
                // the output at 3 give min 2 and max 5.
                minColumn = Math.Min(GrafcetInputPortViewModel.Min(p => p.Column), GrafcetOutputPortViewModel.Column);
                maxColumn = Math.Max(GrafcetInputPortViewModel.Max(p => p.Column), GrafcetOutputPortViewModel.Column);
            }


            // Find previous step
            var maxRow = 0;
            // The junction sits on the row of the lowest preceding step, or on row 0 when no step
            // precedes it.
            var prevSteps = _grafcetActions.FindElementsFrom<GrafcetStepNodeViewModel>(this, GrafcetElementType.GrafcetStep);
            if (prevSteps.Count > 0)
            {
                maxRow = prevSteps.Max((s) => s.GrafcetElement.Row);
            }

            SetPosition(maxRow, minColumn);
            // Width is measured in columns between the outermost ports. With min 2 and max 5 it is
            // 3 cells plus the 2-pixel margin.
            SetWidth(maxColumn - minColumn);
            foreach (var p in GrafcetInputPortViewModel)
            {
                // Offsets are relative to the junction's left edge. An input at column 5 with a
                // minimum of 2 sits 3 cells in.
                p.HorizontalOffset = (p.Column - minColumn) * GrafcetHelper.CellSize;
            }
            GrafcetOutputPortViewModel.HorizontalOffset = (GrafcetOutputPortViewModel.Column - minColumn) * GrafcetHelper.CellSize;
            // Redraw is forced after every layout pass so the moved ports and links are repainted.
            _grafcetActions.ForceRedraw(this);
        }

        /// <summary>
        /// Sets the width.
        /// </summary>
        /// <param name="columnNumber">The column number.</param>
        private void SetWidth(int columnNumber)
        {
            //An and is a little bit larger than a transition
            Width = GrafcetHelper.CellSize * columnNumber + 2;
        }

        /// <summary>
        /// Sets the position.
        /// </summary>
        /// <param name="row">The row.</param>
        /// <param name="column">The column.</param>
        private void SetPosition(int row, int column)
        {
            // The vertical addon depends on the neighbours. A next OR fork gives factor 0.25 and
            // addon 115, a preceding OR fork gives 0.75 and addon 145, and otherwise it is 0.5 and
            // 130. The To check wins when both apply.
            Row = row;
            Column = column;
            var factor = 0.5;
            if (GrafcetElement.To != null && GrafcetElement.To.ElementType == GrafcetElementType.GrafcetOrFork)
            {
                factor = 0.25;
            }
            else if (GrafcetElement.From.Any(e => e.ElementType == GrafcetElementType.GrafcetOrFork))
            {
                factor = 0.75;
            }

            double addon = 100 + 60 * factor;

            // X is one cell past the column plus a fixed 49-pixel shift. For example, column 2
            // gives 3 * CellSize + 49.
            Location = new Point(GrafcetHelper.CellSize * (column + 1) + 50 - 1, GrafcetHelper.CellSize * (row + 1) + addon);
        }

        /// <summary>
        /// Call to create links.
        /// </summary>
        public override void OnCreateLinksRequested()
        {
            // A link is created only when the model has a next element.
            if (this.GrafcetElement.To != null)
            {
                CreateLink();
            }
        }

        /// <summary>
        /// Gets the input port view model.
        /// </summary>
        /// <param name="sourceViewModel">The source view model.</param>
        /// <param name="column">The column.</param>
        /// <param name="force">if set to <c>true</c> [force].</param>
        /// <returns></returns>
        public override GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            // The port is placed at the requested column first. If the source has several outputs,
            // the source is asked for an output port at this node's output column, and the input
            // port is moved to that port's column so both ends share it.
            var portViewModel = this.CreateOrUpdatePortColumn(sourceViewModel, column);

            //If the source element has multiple output ports
            if (sourceViewModel is IGrafcetMultipleOutputPort)
            {
                // Create output port
                var currentOutputPortViewModel = sourceViewModel.GetOutputPortViewModel(this, GrafcetOutputPortViewModel.Column, false);

                //Recreate input port
                this.CreateOrUpdatePortColumn(sourceViewModel, currentOutputPortViewModel.Column);
            }

            // A null source fails the interface test and also skips layout, so only the port
            // column is set.
            if (sourceViewModel != null)
            {
                OnUpdateLayoutRequested();
            }

            return portViewModel;
        }

        /// <summary>
        /// Gets the output port view model.
        /// </summary>
        /// <param name="sourceViewModel">The source view model.</param>
        /// <param name="column">The column.</param>
        /// <param name="force">if set to <c>true</c> [force].</param>
        /// <returns></returns>
        public override GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            // The output port takes the caller's column and records the caller as its parent
            // element.
            GrafcetOutputPortViewModel.Column = column;
            GrafcetOutputPortViewModel.ParentElement = sourceViewModel;

            // If no input lines up with the new output column, the first input fed by a
            // multi-output element is realigned. It asks that element for an output port at the
            // output column and adopts that port's column and node.
            if (GrafcetInputPortViewModel.All(p => p.Column != GrafcetOutputPortViewModel.Column))
            {
                var port = GrafcetInputPortViewModel.FirstOrDefault(p => p.ParentElement is IGrafcetMultipleOutputPort);
                if (port != null)
                {
                    var portOuput = port.ParentElement.GetOutputPortViewModel(this, GrafcetOutputPortViewModel.Column, false);
                    port.Column = portOuput.Column;
                    port.ParentElement = portOuput.NodeElement;
                }
            }


            if (sourceViewModel != null)
            {
                OnUpdateLayoutRequested();
            }

            return GrafcetOutputPortViewModel;
        }

        /// <summary>
        /// Empty override, so transition-column resets do nothing for this node.
        /// </summary>
        protected override void ResetTransitionColumn()
        {
        }

        /// <summary>
        /// Empty override, so transition-column updates do nothing for this node.
        /// </summary>
        protected override void UpdateTransitionColumn(PortPriorityEnum priority)
        {
        }

        protected override void ResetPortColumn()
        {
            // After the base reset, only inputs fed by steps are re-requested with column -1;
            // other inputs keep their columns.
            base.ResetPortColumn();

            // Reset all input port.
            foreach (var port in GrafcetInputPortViewModel)
            {
                var grafcetStepNodeViewModel = port.ParentElement as GrafcetStepNodeViewModel;
                if (grafcetStepNodeViewModel != null)
                {
                    GetInputPortViewModel(port.ParentElement, -1, false);
                }
            }
        }
        protected override void UpdatePortColumn(PortPriorityEnum priority)
        {
            var portSortedElements = new List<GrafcetPortViewModel>();
            // NoLoopPort takes inputs whose source is on this row or above, bottom-up then left to
            // right. LoopPort takes sources below this row, top-down then left to right. Because
            // NoLoopPort is tested first, it wins when both flags are set, and ports without a
            // parent are skipped.
            if (priority.HasFlag(PortPriorityEnum.NoLoopPort))
            {
                portSortedElements.AddRange(GrafcetInputPortViewModel.Where(p => p.ParentElement != null && p.ParentElement.Row <= Row).OrderByDescending(p => p.ParentElement.Row).ThenBy(p => p.ParentElement.Column));
            }
            else if (priority.HasFlag(PortPriorityEnum.LoopPort))
            {
                portSortedElements.AddRange(GrafcetInputPortViewModel.Where(p => p.ParentElement != null && p.ParentElement.Row > Row).OrderBy(p => p.ParentElement.Row).ThenBy(p => p.ParentElement.Column));
            }

            foreach (var port in portSortedElements)
            {
                //Search output port
                var element = port.ParentElement as GrafcetSingleInputMultipleOutput;
                if (element != null)
                {
                    // A multi-output source is aligned to this node's output column on both ends:
                    // the input port here and the source's output port.
                    GetInputPortViewModel(port.ParentElement, GrafcetOutputPortViewModel.Column, false);
                    element.GetOutputPortViewModel(this, GrafcetOutputPortViewModel.Column, false);
                }
                else
                {
                    var grafcetStepNodeViewModel = port.ParentElement as GrafcetStepNodeViewModel;
                    if (grafcetStepNodeViewModel != null)
                    {
                        // A step source keeps its own column, and the input port is moved to match
                        // it; sources of any other type are left unchanged.
                        GetInputPortViewModel(port.ParentElement, port.ParentElement.Column, false);
                    }
                }
            }
        }

        
        /// <summary>
        /// Unsubscribes the event.
        /// </summary>
        public override void UnsubscribeEvent()
        {
            // The base handlers are detached first, then both handlers registered in the
            // constructor.
            base.UnsubscribeEvent();
            GrafcetElement.PropertyChanged -= OnGrafcetElementPropertyChanged;
            GrafcetElement.From.CollectionChanged -= OnGrafcetElementFromCollectionChanged;
        }
    }
}
