/*
 * Keeps the on-screen node for a Grafcet OR fork (one input, several outputs) in step with its
 * model element and lays it out on the editor grid. Adding, removing or resetting the model's To
 * collection creates or drops the matching links, and every change then triggers a layout pass.
 * Layout reads port columns to compute the node's row, column, width, pixel location and each
 * port's horizontal offset, and it may also move the column of a following AND junction. The base
 * class drives the column passes: ResetTransitionColumn and ResetPortColumn restore columns, while
 * UpdateTransitionColumn and UpdatePortColumn sort the outputs by the rows of the steps they reach
 * and align transitions and ports. The shared state is the set of output port columns, and most of
 * these paths end in OnUpdateLayoutRequested.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    public class GrafcetOrForkNodeViewModel : GrafcetSingleInputMultipleOutput
    {
        #region Constructor, Public Properties and Protected Method

        /// <summary>
        /// Typed view of the base element, so callers get the OR fork model without casting it
        /// themselves.
        /// </summary>
        public GrafcetOrFork GrafcetElement
        {
            get { return (GrafcetOrFork)_grafcetElement; }
        }

        /// <summary>
        /// Subscribes to the model's To collection, so UnsubscribeEvent must run when the node is
        /// discarded or the model keeps this view model alive.
        /// </summary>
        public GrafcetOrForkNodeViewModel(IGrafcetActions actions, GrafcetOrFork grafcetElement)
            : base(grafcetElement, actions, 4)
        {
            grafcetElement.To.CollectionChanged += OnGrafcetElementToCollectionChanged;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Keeps links in step with the model's To collection; for Add and Remove only the first
        /// item of NewItems or OldItems is linked or unlinked.
        /// </summary>
        private void OnGrafcetElementToCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Reset:
                    // The collection is already empty after a Reset, so the links are removed
                    // through the output ports that still hold them.
                    RemoveAllLinks();
                    break;
                case NotifyCollectionChangedAction.Add:
                    CreateLink(e.NewItems[0] as IGrafcetElement);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveLink(e.OldItems[0] as IGrafcetElement);
                    break;
                // Move and Replace change no links but still fall through to the layout refresh
                // below.
                default:
                    break;
            }

            // Runs after every action so the node's width and port offsets reflect the new set of
            // outputs.
            OnUpdateLayoutRequested();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Aligns the input port with an AND junction reached from this fork, then derives the
        /// node's grid cell, width and port offsets from the current port columns, then asks for a
        /// redraw.
        /// </summary>
        public override void OnUpdateLayoutRequested()
        {

            // update input port location
            if (null != GrafcetInputPortViewModel && !(((GrafcetElementBase<IGrafcetElement, ObservableCollection<IGrafcetElement>>)GrafcetElement).From is GrafcetNodeStep))
            {
                // The alignment above runs only when the node is not fed directly by a step; it
                // uses the first AND junction found among the elements reached from this node.
                GrafcetAndJunctionNodeViewModel grafcetAndJunctionNodeViewModel =
                    (_grafcetActions.FindElementsFrom<GrafcetAndJunctionNodeViewModel>(this, GrafcetElementType.AndJunction)).FirstOrDefault();
                if (grafcetAndJunctionNodeViewModel != null && grafcetAndJunctionNodeViewModel.GrafcetInputPortViewModel.Any() && GrafcetOutputPortViewModel.Any())
                {
                    // Two column ranges are compared: the junction's inputs (min to max) and this
                    // fork's outputs (min to max).
                    int nbColumnToConnect = grafcetAndJunctionNodeViewModel.GrafcetInputPortViewModel.Min(p => p.Column);
                    int nbTotalColumn = grafcetAndJunctionNodeViewModel.GrafcetInputPortViewModel.Max(p => p.Column);
                    int nbColumnIntermediate = GrafcetOutputPortViewModel.Min(p => p.Column);
                    int nbTotalColumnInput = GrafcetOutputPortViewModel.Max(p => p.Column);



                    int nbColumn;
                    // If the junction's inputs all lie at or right of this fork's outputs, the
                    // junction's leftmost input is chosen.
                    if (nbColumnToConnect >= nbTotalColumnInput)
                    {

                        // Example: junction inputs 6..9 and fork outputs 2..5 give 6 >= 5, so the
                        // column is 6.
                        nbColumn = nbColumnToConnect;
                    }
                    else if (nbTotalColumn <= nbColumnIntermediate)
                    {
                        // The opposite case: junction inputs 1..3 and fork outputs 3..7 give 3 <=
                        // 3, so the column is 3.
                        nbColumn = nbTotalColumn;
                    }
                    else
                    {
                        // Reaching here means the two ranges overlap by at least one column, so
                        // the intersection below is never empty and the division cannot be by
                        // zero.
                        List<int> outputColumns = new List<int>();
                        for (int i = nbColumnToConnect; i <= nbTotalColumn; i++)
                            outputColumns.Add(i);

                        List<int> junctionInputColumns = new List<int>();
                        for (int i = nbColumnIntermediate; i <= nbTotalColumnInput; i++)
                            junctionInputColumns.Add(i);



                        // Example: junction inputs 2..6 and fork outputs 4..8 overlap in 4, 5 and
                        // 6; the sum 15 divided by 3 gives column 5 (integer division truncates).
                        List<int> pivots = outputColumns.Intersect(junctionInputColumns).ToList();
                        nbColumn = pivots.Sum() / pivots.Count;

                    }
                    // The update is skipped when the computed column is -1.
                    if (nbColumn != -1)
                    {

                        //Update the column of the output port to fit the input port column of the junction
                        //If the input port column of the junction has to be center, the parent element of the output port will change his column
                        if (grafcetAndJunctionNodeViewModel.GrafcetOutputPortViewModel.Column != nbColumn)
                        {
                            // Moving the junction's output port changes its own layout, so it is
                            // laid out again before this node's input takes the same column.
                            grafcetAndJunctionNodeViewModel.GrafcetOutputPortViewModel.Column = nbColumn;
                            grafcetAndJunctionNodeViewModel.OnUpdateLayoutRequested();
                        }
                        GrafcetInputPortViewModel.Column = nbColumn;

                    }
                }
            }

            // Transitions reached from this node set the node's row.
            IList<GrafcetTransitionNodeViewModel> grafcetTransitionViewModelChildren = _grafcetActions.FindElementsTo<GrafcetTransitionNodeViewModel>(this, GrafcetElementType.Transition);

            // With no output ports, the node spans only its input column, giving a width of 2
            // pixels.
            var minPortColumn = GrafcetInputPortViewModel.Column;
            var maxPortColumn = GrafcetInputPortViewModel.Column;

            if (GrafcetOutputPortViewModel.Count > 0)
            {
                minPortColumn = Math.Min(GrafcetOutputPortViewModel.Min(p => p.Column), GrafcetInputPortViewModel.Column);
                maxPortColumn = Math.Max(GrafcetOutputPortViewModel.Max(p => p.Column), GrafcetInputPortViewModel.Column);
            }
            // Without child transitions the node sits on row 0; otherwise it takes the smallest
            // transition row.
            int minTransitionColumn = 0;

            if (grafcetTransitionViewModelChildren.Count > 0)
                minTransitionColumn = grafcetTransitionViewModelChildren.Min(s => s.GrafcetElement.Row);

            // The column passed is the leftmost port column, so the node's left edge lines up with
            // its leftmost port.
            SetPosition(minTransitionColumn, minPortColumn);
            // Example: ports at columns 3 and 7 give a span of 4 cells.
            SetWidth(maxPortColumn - minPortColumn);

            // Offsets are measured from the node's left edge: with the leftmost column 3, a port
            // at column 5 sits 2 cells to the right.
            foreach (var grafcetPortViewModel in GrafcetOutputPortViewModel)
                grafcetPortViewModel.HorizontalOffset = (grafcetPortViewModel.Column - minPortColumn) * GrafcetHelper.CellSize;

            GrafcetInputPortViewModel.HorizontalOffset = (GrafcetInputPortViewModel.Column - minPortColumn) * GrafcetHelper.CellSize;

            // The redraw comes last so it sees the new position, width and offsets together.
            _grafcetActions.ForceRedraw(this);
        }

        /// <summary>
        /// Rebuilds a link for each element currently in the model's To collection, e.g. after the
        /// node is created.
        /// </summary>
        public override void OnCreateLinksRequested()
        {
            foreach (IGrafcetElement children in GrafcetElement.To)
                CreateLink(children);
        }

        /// <summary>
        /// Width is the column span in cells plus 2 pixels, so a zero span still gives a visible
        /// width.
        /// </summary>
        private void SetWidth(int columnNumber)
        {
            Width = (GrafcetHelper.CellSize * columnNumber) + 2;
        }

        // Use a factor to slighty move transition according to the size of the element
        // ie: AndFork is far higher than his father
        private void SetPosition(int row, int column)
        {
            // Row and Column keep grid coordinates, while Location holds the pixel point computed
            // below.
            Row = row;
            Column = column;
            // The factor shifts the node down: 0.75 below an AND fork, 0.25 when one of its
            // targets is an AND fork, otherwise 0.5.
            double factor = 0.5f;

            if (((GrafcetElementBase<IGrafcetElement, ObservableCollection<IGrafcetElement>>)GrafcetElement).From != null && ((GrafcetElementBase<IGrafcetElement, ObservableCollection<IGrafcetElement>>)GrafcetElement).From.ElementType == GrafcetElementType.AndFork)
                factor = 0.75f;
            else if (((GrafcetElementBase<IGrafcetElement, ObservableCollection<IGrafcetElement>>)GrafcetElement).To.Any(e => e.ElementType == GrafcetElementType.AndFork))
                factor = 0.25f;

            // The vertical offset is 145 for factor 0.75, 130 for 0.5 and 115 for 0.25.
            double horizontalOffset = 100 + 60 * factor;

            // X and Y are one cell past the grid coordinate; X adds 49 pixels and Y adds the
            // offset above.
            Location = new Point(GrafcetHelper.CellSize * (column + 1) + 50 - 1, GrafcetHelper.CellSize * (row + 1) + horizontalOffset);
        }

        /// <summary>
        /// The input port is rebound to the given source and column; a null source updates the port
        /// without a layout pass.
        /// </summary>
        public override GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            GrafcetInputPortViewModel.ParentElement = sourceViewModel;
            GrafcetInputPortViewModel.Column = column;

            if (sourceViewModel != null)
                OnUpdateLayoutRequested();

            return GrafcetInputPortViewModel;
        }

        /// <summary>
        /// The port comes from CreateOrUpdatePortColumn for the source and the desired column.
        /// </summary>
        public override GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int desiredColumn, bool force)
        {
            GrafcetPortViewModel grafcetPortViewModel = this.CreateOrUpdatePortColumn(sourceViewModel, desiredColumn);

            // Layout and redraw run only for a real source, so a port can be prepared with a null
            // source without moving the node.
            if (sourceViewModel != null)
            {
                OnUpdateLayoutRequested();
                _grafcetActions.ForceRedraw(this);
            }

            return grafcetPortViewModel;
        }

        /// <summary>
        /// Sets the column of each transition behind an output to the input column of the one-input
        /// element it leads to, or to -1 when it leads to none.
        /// </summary>
        protected override void ResetTransitionColumn()
        {
            foreach (var output in GrafcetOutputPortViewModel)
            {
                var grafcetTransitionViewModel = output.ParentElement as GrafcetTransitionNodeViewModel;
                if (grafcetTransitionViewModel != null)
                {
                    // A null result here covers both a target without a view model and a target
                    // that is not a one-input, many-output element.
                    var inputPortColumn = _grafcetActions.GetViewModel(((GrafcetElementBase<IGrafcetElement, IGrafcetElement>)grafcetTransitionViewModel.GrafcetElement).To) as GrafcetSingleInputMultipleOutput;
                    grafcetTransitionViewModel.GrafcetElement.Column = inputPortColumn != null ? inputPortColumn.GrafcetInputPortViewModel.Column : -1;
                }
            }
        }

        /// <summary>
        /// Orders the outputs by the steps their transitions reach, then moves those transitions
        /// onto a step column or onto a port column of a divergence, depending on the flags.
        /// </summary>
        protected override void UpdateTransitionColumn(PortPriorityEnum priority)
        {
            // Maps each reachable step to the transition that leads to it, so sorting by the
            // step's row orders the transitions.
            var portedTransitionDictionary = GetOutputPortsMappingDictionnary();

            var sortRequiredTransitions = new List<GrafcetPortViewModel>();

            // NoLoopPort is tested first, so when both loop flags are set only the ports that lead
            // down are collected.
            if ((priority & PortPriorityEnum.NoLoopPort) == PortPriorityEnum.NoLoopPort)
            {
                // Steps on rows below this node come first, ordered by row and then by column;
                // ports not owned by a transition are added after them.
                var top = portedTransitionDictionary.Where(d => d.Key.Row > Row).OrderBy(d => d.Key.Row).ThenBy(d => d.Key.Column).Select(keyValuePair => keyValuePair.Value).ToList();

                sortRequiredTransitions.AddRange(
                        top.Select(grafcetTransitionNodeViewModel => GrafcetOutputPortViewModel.FirstOrDefault(p => p.ParentElement == grafcetTransitionNodeViewModel)) //Transitions from top or bottom of node
                            .Concat(
                            GrafcetOutputPortViewModel.Where(p => !(p.ParentElement is GrafcetTransitionNodeViewModel)))); // Port not directly connected to transition
            }

            else if ((priority & PortPriorityEnum.LoopPort) == PortPriorityEnum.LoopPort)
            {
                // LoopPort covers steps on this node's row or above, ordered with the nearest row
                // first.
                var bottom = portedTransitionDictionary.Where(d => d.Key.Row <= Row).OrderByDescending(d => d.Key.Row).ThenBy(d => d.Key.Column).Select(keyValuePair => keyValuePair.Value).ToList();

                sortRequiredTransitions.AddRange(
                    bottom.Select(grafcetTransitionNodeViewModel => GrafcetOutputPortViewModel.FirstOrDefault(p => p.ParentElement == grafcetTransitionNodeViewModel))
                        .Concat(
                        GrafcetOutputPortViewModel.Where(p => !(p.ParentElement is GrafcetTransitionNodeViewModel))));
            }
            //ATTENTION : cette partie ne doit pas être couplée avec le code de tri de la colonne des ports
            //dans le cas inverse la stabilité des ports peut disparaître
            if ((priority & PortPriorityEnum.StepAlignment) == PortPriorityEnum.StepAlignment)
            {
                // A transition is moved only when its direct target is a step, and it keeps its
                // row while taking that step's column.
                foreach (GrafcetPortViewModel port in sortRequiredTransitions)
                {
                    if (!(port.ParentElement is GrafcetMultipleInputSingleOutput))
                    {
                        GrafcetTransitionNodeViewModel grafcetTransitionNodeViewModel = port.ParentElement as GrafcetTransitionNodeViewModel;
                        if (grafcetTransitionNodeViewModel != null)
                        {
                            // The first step reached from the transition supplies the column.
                            GrafcetStepNodeViewModel grafcetStepNodeViewModel = _grafcetActions.FindElementsTo<GrafcetStepNodeViewModel>(grafcetTransitionNodeViewModel, GrafcetElementType.Step).FirstOrDefault();
                            if (grafcetStepNodeViewModel != null
                                  && ((GrafcetElementBase<IGrafcetElement, IGrafcetElement>)grafcetTransitionNodeViewModel.GrafcetElement).To is GrafcetNodeStep)
                                _grafcetActions.UpdateTransitionLocation(grafcetTransitionNodeViewModel.GrafcetElement, grafcetTransitionNodeViewModel.GrafcetElement.Row, grafcetStepNodeViewModel.GrafcetElement.Column);
                        }
                    }
                }
            }
            //ATTENTION : cette partie ne doit pas être couplée avec le code de tri de la colonne des ports
            //dans le cas inverse la stabilité des ports peut disparaître
            else if ((priority & PortPriorityEnum.MultiPortAlignment) == PortPriorityEnum.MultiPortAlignment)
            {
                // MultiPortAlignment handles transitions whose target is not a step but a
                // divergence element.
                foreach (GrafcetPortViewModel port in sortRequiredTransitions)
                {
                    if (!(port.ParentElement is GrafcetMultipleInputSingleOutput))
                    {
                        GrafcetTransitionNodeViewModel grafcetTransitionNodeViewModel = port.ParentElement as GrafcetTransitionNodeViewModel;
                        if (grafcetTransitionNodeViewModel != null)
                        {
                            GrafcetStepNodeViewModel grafcetStepNodeViewModel = _grafcetActions.FindElementsTo<GrafcetStepNodeViewModel>(grafcetTransitionNodeViewModel, GrafcetElementType.Step).FirstOrDefault();
                            if (grafcetStepNodeViewModel != null && !(((GrafcetElementBase<IGrafcetElement, IGrafcetElement>)grafcetTransitionNodeViewModel.GrafcetElement).To is GrafcetNodeStep))
                            {
                                // The transition's direct target is looked up as a view model so
                                // its port column can be read.
                                GrafcetNodeViewModel grafcetNodeStepNodeViewModel = _grafcetActions.GetViewModel(((GrafcetElementBase<IGrafcetElement, IGrafcetElement>)grafcetTransitionNodeViewModel.GrafcetElement).To);

                                if (grafcetNodeStepNodeViewModel != null)
                                {
                                    // Behind an AND fork the transition takes the fork's input
                                    // port column, then moves on to the next port.
                                    var grafcetAndForkNodeViewModel = grafcetNodeStepNodeViewModel as GrafcetAndForkNodeViewModel;
                                    if (grafcetAndForkNodeViewModel != null)
                                    {
                                        _grafcetActions.UpdateTransitionLocation(grafcetTransitionNodeViewModel.GrafcetElement, grafcetTransitionNodeViewModel.GrafcetElement.Row, grafcetAndForkNodeViewModel.GrafcetInputPortViewModel.Column);
                                        continue;
                                    }
                                    // Behind an OR junction it takes the junction's output port
                                    // column.
                                    var grafcetOrJunctionNodeViewModel = grafcetNodeStepNodeViewModel as GrafcetOrJunctionNodeViewModel;
                                    if (grafcetOrJunctionNodeViewModel != null)
                                    {
                                        _grafcetActions.UpdateTransitionLocation(grafcetTransitionNodeViewModel.GrafcetElement, grafcetTransitionNodeViewModel.GrafcetElement.Row, grafcetOrJunctionNodeViewModel.GrafcetOutputPortViewModel.Column);
                                        continue;
                                    }

                                }


                            }
                        }
                    }
                }

            }
        }
        /// <summary>
        /// After the base reset, each port owned by a transition is requested again with a new
        /// column.
        /// </summary>
        protected override void ResetPortColumn()
        {
            // The base reset comes first, so the requests below start from its state.
            base.ResetPortColumn();

            foreach (GrafcetPortViewModel output in GrafcetOutputPortViewModel)
            {
                GrafcetTransitionNodeViewModel grafcetTransitionNodeViewModel = output.ParentElement as GrafcetTransitionNodeViewModel;

                if (grafcetTransitionNodeViewModel != null)
                {
                    // A transition that leads into a one-input, many-output element places its
                    // port at that element's input column; otherwise -1 is passed.
                    var grafcetMultipleInputSingleOutput = _grafcetActions.GetViewModel(((GrafcetElementBase<IGrafcetElement, IGrafcetElement>)grafcetTransitionNodeViewModel.GrafcetElement).To) as GrafcetSingleInputMultipleOutput;
                    //This tranisiton is connected to another divergence element
                    if (grafcetMultipleInputSingleOutput != null)
                        GetOutputPortViewModel(output.ParentElement, grafcetMultipleInputSingleOutput.GrafcetInputPortViewModel.Column, false);
                    else
                        GetOutputPortViewModel(output.ParentElement, -1, false);
                }
            }
        }

        /// <summary>
        /// Recomputes output port columns in the same order as UpdateTransitionColumn, syncing with
        /// junction columns and transition columns.
        /// </summary>
        protected override void UpdatePortColumn(PortPriorityEnum priority)
        {
            var portedTransitionDictionary = GetOutputPortsMappingDictionnary();
            var sortRequiredPorts = new List<GrafcetPortViewModel>();

            if ((priority & PortPriorityEnum.NoLoopPort) == PortPriorityEnum.NoLoopPort)
            {
                var top = portedTransitionDictionary.Where(d => d.Key.Row > Row).OrderBy(d => d.Key.Row).ThenBy(d => d.Key.Column).Select(keyValuePair => keyValuePair.Value).ToList();

                sortRequiredPorts.AddRange(
                        top.Select(grafcetTransitionNodeViewModel => GrafcetOutputPortViewModel.FirstOrDefault(p => p.ParentElement == grafcetTransitionNodeViewModel)) //Transitions from top or bottom of node
                            .Concat(
                            GrafcetOutputPortViewModel.Where(p => !(p.ParentElement is GrafcetTransitionNodeViewModel)))); // Port not directly connected to transition
            }

            else if ((priority & PortPriorityEnum.LoopPort) == PortPriorityEnum.LoopPort)
            {
                var bottom = portedTransitionDictionary.Where(d => d.Key.Row <= Row).OrderByDescending(d => d.Key.Row).ThenBy(d => d.Key.Column).Select(keyValuePair => keyValuePair.Value).ToList();

                sortRequiredPorts.AddRange(
                    bottom.Select(grafcetTransitionNodeViewModel => GrafcetOutputPortViewModel.FirstOrDefault(p => p.ParentElement == grafcetTransitionNodeViewModel))
                        .Concat(
                        GrafcetOutputPortViewModel.Where(p => !(p.ParentElement is GrafcetTransitionNodeViewModel))));
            }

            // Each request below may run a layout pass and redraw, so the order of the ports
            // decides which column wins when ports compete.
            foreach (GrafcetPortViewModel port in sortRequiredPorts)
            {
                // For a port owned by a many-input, single-output element, this port and that
                // element's input both take the element's output column.
                GrafcetMultipleInputSingleOutput grafcetMultipleInputSingleOutput = port.ParentElement as GrafcetMultipleInputSingleOutput;
                //port du haut de l'and fork
                if (grafcetMultipleInputSingleOutput != null)
                {
                    //column of the output port
                    GetOutputPortViewModel(port.ParentElement, grafcetMultipleInputSingleOutput.GrafcetOutputPortViewModel.Column, false);
                    //column of the input port
                    grafcetMultipleInputSingleOutput.GetInputPortViewModel(this, grafcetMultipleInputSingleOutput.GrafcetOutputPortViewModel.Column, false);
                }
                //port du haut de l'andFork vers la transition
                else
                {
                    // A transition's port is placed at the transition's own column, but only when
                    // a step can be reached from that transition.
                    GrafcetTransitionNodeViewModel grafcetTransitionNodeViewModel = port.ParentElement as GrafcetTransitionNodeViewModel;
                    if (grafcetTransitionNodeViewModel != null)
                    {
                        //Search if transition is connect to step
                        GrafcetStepNodeViewModel grafcetStepNodeViewModel =
                            _grafcetActions.FindElementsTo<GrafcetStepNodeViewModel>(
                                grafcetTransitionNodeViewModel, GrafcetElementType.Step).FirstOrDefault();
                        // Both branches request the same column; the second one also needs a view
                        // model for the transition's target.
                        if (grafcetStepNodeViewModel != null)
                        {
                            // or if transition is connect to a divergence element
                            if (((GrafcetElementBase<IGrafcetElement, IGrafcetElement>)grafcetTransitionNodeViewModel.GrafcetElement).To is GrafcetNodeStep)
                                GetOutputPortViewModel(port.ParentElement, port.ParentElement.Column, false);
                            else
                            {
                                GrafcetNodeViewModel grafcetNodeViewModel = _grafcetActions.GetViewModel(((GrafcetElementBase<IGrafcetElement, IGrafcetElement>)grafcetTransitionNodeViewModel.GrafcetElement).To);
                                if (grafcetNodeViewModel != null)
                                    GetOutputPortViewModel(port.ParentElement, port.ParentElement.Column, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pairs each step with the transition that leads to it from one of this node's outputs;
        /// transitions that reach no step are left out.
        /// </summary>
        private Dictionary<GrafcetStepNodeViewModel, GrafcetTransitionNodeViewModel> GetOutputPortsMappingDictionnary()
        {
            var dictionnary = new Dictionary<GrafcetStepNodeViewModel, GrafcetTransitionNodeViewModel>();

            foreach (var grafcetTransitionViewModel in GrafcetOutputPortViewModel.Where(p => p.ParentElement is GrafcetTransitionNodeViewModel).Select(p => (GrafcetTransitionNodeViewModel)p.ParentElement))
            {
                //Search if transition is connect to step
                GrafcetStepNodeViewModel grafcetStepViewModel = _grafcetActions.FindElementsTo<GrafcetStepNodeViewModel>(grafcetTransitionViewModel, GrafcetElementType.Step).FirstOrDefault();
                // Dictionary.Add throws if two transitions reach the same step, since the step is
                // the key.
                if (grafcetStepViewModel != null)
                    dictionnary.Add(grafcetStepViewModel, grafcetTransitionViewModel);
            }

            // Dictionary order is not sorted; callers order the entries by step row and column.
            return dictionnary;
        }
        #endregion Public Methods

        #region UnsuscribeEvent

        /// <summary>
        /// The base unsubscribes first, and then this node detaches from the model's To collection.
        /// </summary>
        public override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();
            GrafcetElement.To.CollectionChanged -= OnGrafcetElementToCollectionChanged;
        }

        #endregion
    }
}
