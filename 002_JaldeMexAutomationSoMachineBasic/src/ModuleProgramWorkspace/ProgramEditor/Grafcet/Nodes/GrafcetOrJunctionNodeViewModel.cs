/*
 * Keeps the view of an OR junction in step with its GrafcetOrJunction element: it holds several
 * input ports and one output port and places them on a grid of rows and columns. Changes to the
 * element's To property or From collection come in through two event handlers, which rebuild the
 * outgoing link and then run OnUpdateLayoutRequested. The port methods agree on columns with
 * neighbouring nodes, sometimes calling back into them, and end with a relayout when a source node
 * is given. The Update and Reset overrides pick input ports by priority flags and realign them or
 * the transitions behind them. The handlers attached in the constructor must be detached through
 * UnsubscribeEvent.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    public class GrafcetOrJunctionNodeViewModel : GrafcetMultipleInputSingleOutput
    {
        /// <summary>
        /// Casts the element held by the base class back to the junction type; the constructor
        /// hands the base a GrafcetOrJunction, so this is that element.
        /// </summary>
        public GrafcetOrJunction GrafcetElement
        {
            get { return (GrafcetOrJunction) _grafcetElement; }
        }

        public GrafcetOrJunctionNodeViewModel(IGrafcetActions actions, GrafcetOrJunction grafcetElement) : base(grafcetElement, actions, 4)
        {
            // These subscriptions tie this view model to the element's events until
            // UnsubscribeEvent removes them.
            GrafcetElement.PropertyChanged += OnGrafcetElementPropertyChanged;
            GrafcetElement.From.CollectionChanged += OnGrafcetElementFromCollectionChanged;
        }

        /// <summary>
        /// Drops input ports to match the From collection: Remove and Reset delete ports, and every
        /// action, including additions, ends in a relayout. Ports for added sources are created
        /// when GetInputPortViewModel is called for them.
        /// </summary>
        private void OnGrafcetElementFromCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Remove:
                    // Removes the port of the first entry in OldItems.
                    RemovePort(e.OldItems[0] as IGrafcetElement);
                    break;
                case NotifyCollectionChangedAction.Reset:
                    RemoveAllInputPorts();
                    break;
            }
            OnUpdateLayoutRequested();
        }

        private void OnGrafcetElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of To matters here. The old outgoing link is removed first so that the
            // output port keeps at most one link, and a new one is made only when To is not null.
            if (e.PropertyName.Equals("To"))
            {
                _grafcetActions.RemoveLink(GrafcetOutputPortViewModel);
                if (GrafcetElement.To != null)
                {
                    CreateLink();
                }
                OnUpdateLayoutRequested();
            }
        }

        /// <summary>
        /// Asks the target's view model for an input port for this node at the current output
        /// column, then takes over the column of the returned port so that both ends share a column
        /// before the link is added.
        /// </summary>
        private void CreateLink()
        {
            var outputPortViewModel = _grafcetActions.GetViewModel(GrafcetElement.To).GetInputPortViewModel(this, GrafcetOutputPortViewModel.Column, false);
            GrafcetOutputPortViewModel.Column = outputPortViewModel.Column;
            _grafcetActions.AddLink(GrafcetOutputPortViewModel, outputPortViewModel);
        }

        /// <summary>
        /// Fits the junction around its ports. It first picks the output column, from the step it
        /// feeds or from a facing AND fork. It then spans the node from the lowest to the highest
        /// port column, places it one row above the steps it feeds and converts each port's column
        /// into a pixel offset inside the node.
        /// </summary>
        public override void OnUpdateLayoutRequested()
        {
            // When the junction feeds a step, the output follows the column of the first step
            // found downstream.
            if (GrafcetElement.To is GrafcetNodeStep)
            {
                GrafcetStepNodeViewModel stepElementFrom = _grafcetActions.FindElementsTo<GrafcetStepNodeViewModel>(this, GrafcetElementType.Step).FirstOrDefault();
                if (stepElementFrom != null)
                {
                    GrafcetOutputPortViewModel.Column = stepElementFrom.Column;
                }
            }
            else
            {
                // Otherwise it looks for an AND fork downstream, and the shared column is derived
                // from the fork's output columns and this junction's input columns.
                GrafcetAndForkNodeViewModel andForkNodeViewModelFrom = _grafcetActions.FindElementsTo<GrafcetAndForkNodeViewModel>(this, GrafcetElementType.AndFork).FirstOrDefault();
                if ((andForkNodeViewModelFrom != null) && 
                    andForkNodeViewModelFrom.GrafcetOutputPortViewModel.Any() 
                    && (andForkNodeViewModelFrom.GrafcetInputPortViewModel != null) && GrafcetInputPortViewModel.Any())
                {
                    var minColumnOrFork = andForkNodeViewModelFrom.GrafcetOutputPortViewModel.Min(p => p.Column);
                    var maxColumnOrFork = andForkNodeViewModelFrom.GrafcetOutputPortViewModel.Max(p => p.Column);
                    var minColumnOrJunction = GrafcetInputPortViewModel.Min(p => p.Column);
                    var maxColumnOrJunction = GrafcetInputPortViewModel.Max(p => p.Column);

                    int inputColummn;
                    // Disjoint ranges take the nearest junction edge: fork outputs at 2..5 with
                    // junction inputs at 6..8 give column 6, and inputs at 0..1 against outputs at
                    // 2..5 give column 1.
                    if (minColumnOrJunction >= maxColumnOrFork)
                    {
                        inputColummn = minColumnOrJunction;
                    }
                    else if (maxColumnOrJunction <= minColumnOrFork)
                    {
                        inputColummn = maxColumnOrJunction;
                    }
                    else
                    {
                        // Here the two ranges overlap, so the intersection is never empty. Fork
                        // outputs 2..5 and junction inputs 4..7 intersect in {4, 5}, and the
                        // integer average is 9 / 2 = 4.
                        var orJunctionRange = new List<int>();
                        for (var i = minColumnOrFork; i <= maxColumnOrFork; i++)
                        {
                            orJunctionRange.Add(i);
                        }

                        var orForkRange = new List<int>();
                        for (var i = minColumnOrJunction; i <= maxColumnOrJunction; i++)
                        {
                            orForkRange.Add(i);
                        }

                        var lNewColumnIndexesIntersect = orJunctionRange.Intersect(orForkRange).ToList();

                        inputColummn = lNewColumnIndexesIntersect.Sum() / lNewColumnIndexesIntersect.Count;
                    }
                    // A result of -1 leaves both the fork and the output column unchanged.
                    if (inputColummn != -1)
                    {
                        // The fork is moved and relaid out only when its input column actually
                        // differs, so a call that changes nothing does not trigger another fork
                        // layout.
                        if (andForkNodeViewModelFrom.GrafcetInputPortViewModel.Column != inputColummn)
                        {
                            andForkNodeViewModelFrom.GrafcetInputPortViewModel.Column = inputColummn;
                            andForkNodeViewModelFrom.OnUpdateLayoutRequested();
                        }
                        GrafcetOutputPortViewModel.Column = inputColummn;
                    }
                }
            }
            
            // The node sits one row above the smallest row among the downstream steps, or at row 0
            // when there are none.
            var step = _grafcetActions.FindElementsTo<GrafcetStepNodeViewModel>(this, GrafcetElementType.Step);
            
            // Without input ports the span is just the output column, giving zero width. With
            // inputs at columns 3 and 6 and the output at 4, the span is 3..6.
            var lMinOrJunctionColumn = GrafcetOutputPortViewModel.Column;
            var lMaxOrJunctionColumn = GrafcetOutputPortViewModel.Column;
            if (GrafcetInputPortViewModel.Count > 0)
            {
                lMinOrJunctionColumn = System.Math.Min(GrafcetInputPortViewModel.Min(p => p.Column),
                    GrafcetOutputPortViewModel.Column);
                lMaxOrJunctionColumn = System.Math.Max(GrafcetInputPortViewModel.Max(p => p.Column),
                    GrafcetOutputPortViewModel.Column);
            }
            
            var row = 0;
            if (step.Count > 0)
            {
                row = step.Min(s => s.GrafcetElement.Row) - 1;
            }

            SetPosition(row, lMinOrJunctionColumn);
            SetWidth(lMaxOrJunctionColumn - lMinOrJunctionColumn);

            // Offsets are measured from the leftmost column. In the 3..6 example the inputs sit at
            // 0 and 3 cells and the output at 1 cell.
            foreach (var grafcetPortViewModel in GrafcetInputPortViewModel)
            {
                var orJunctionInputOffset = grafcetPortViewModel.Column - lMinOrJunctionColumn;
                grafcetPortViewModel.HorizontalOffset = orJunctionInputOffset * GrafcetHelper.CellSize;
            }

            var orJunctionOutputOffset = GrafcetOutputPortViewModel.Column - lMinOrJunctionColumn;
            GrafcetOutputPortViewModel.HorizontalOffset = orJunctionOutputOffset * GrafcetHelper.CellSize;

            _grafcetActions.ForceRedraw(this);
        }

        /// <summary>
        /// The width covers the gaps between the outer columns, so a span of 3 columns gives 3
        /// cells plus 2.
        /// </summary>
        private void SetWidth(int columnNumber)
        {
            Width = GrafcetHelper.CellSize*columnNumber + 2;
        }

        /// <summary>
        /// Stores the grid position and computes the pixel location. The vertical shift is 100 + 60
        /// × (1 + weight), where the weight is 0.75 when feeding an OR fork (205), 0.25 when fed by
        /// one (175) and 0.5 otherwise (160). Feeding an OR fork takes precedence.
        /// </summary>
        private void SetPosition(int row, int column)
        {
            Row = row;
            Column = column;
            var weightingFactor = 0.5;
            if ((GrafcetElement.To != null) && (GrafcetElement.To.ElementType == GrafcetElementType.OrFork))
            {
                weightingFactor = 0.75;
            }
            else if (GrafcetElement.From.Any(e=>e.ElementType == GrafcetElementType.OrFork))
            {
                weightingFactor = 0.25;
            }
            weightingFactor += 1;
            var location = 100 + 60 * weightingFactor;
            Location = new System.Windows.Point(GrafcetHelper.CellSize * (column + 1) + 50 - 1,
                GrafcetHelper.CellSize * (row + 1) + location);
        }

        /// <summary>
        /// Unlike the To handler, this does not remove an existing link first; it only adds one
        /// when a target is set.
        /// </summary>
        public override void OnCreateLinksRequested()
        {
            if (GrafcetElement.To != null)
            {
                CreateLink();
            }
        }

        /// <summary>
        /// Returns the input port for a source and may shift its column. A source on a row below
        /// this node counts as a loop. Its column is clamped to the range spanned by the other
        /// non-loop inputs and the output, and the attachment side is chosen from that. A source on
        /// this row or above keeps the requested column with no spot.
        /// </summary>
        public override GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            int lUseColumn = column;
            bool isLoopSource = false;
            var spot = Northwoods.GoXam.Spot.None;
            if (sourceViewModel != null && sourceViewModel.Row > Row)
            {
                isLoopSource = true;
                if (column != -1)
                {
                    if (GrafcetInputPortViewModel.Any())
                    {
                        // Candidates exclude ports of the same source and other loop ports, so a
                        // loop never widens the range it is clamped into. The output port is
                        // always added, so the list is never empty for Min and Max.
                        var ports =
                            GrafcetInputPortViewModel.Where(
                                p =>
                                    (p.ParentElement != null) && (p.ParentElement != sourceViewModel) &&
                                    !p.IsUsedForLoop).ToList();
                        ports.Add(GrafcetOutputPortViewModel);
                        var min = ports.Min(i => i.Column);
                        var max = ports.Max(i => i.Column);

                        // Ports at columns 2 and 5 with 7 requested give column 5 on the right
                        // side; 1 requested gives column 2 on the left; 3 stays at 3 on the left.
                        if ((column >= min) && (column <= max))
                        {
                            lUseColumn = column;
                            spot = Northwoods.GoXam.Spot.LeftSide;
                        }
                        else if (column < min)
                        {
                            lUseColumn = min;
                            spot = Northwoods.GoXam.Spot.LeftSide;
                        }
                        else
                        {
                            lUseColumn = max;
                            spot = Northwoods.GoXam.Spot.RightSide;
                        }
                    }
                    else
                    {
                        lUseColumn = GrafcetOutputPortViewModel.Column;
                    }
                }
                else
                {
                    // A loop source asking for column -1 keeps -1, and without other inputs it
                    // takes the output column.
                    lUseColumn = -1;
                }
            }
            var inputPortViewModel = this.CreateOrUpdatePortColumn(sourceViewModel, lUseColumn);
            inputPortViewModel.Spot = spot;
            // A source with several outputs is asked for an output at this node's output column,
            // and the input port is then updated again for that source.
            if (sourceViewModel is IGrafcetMultipleOutputPort)
            {
                sourceViewModel.GetOutputPortViewModel(this, GrafcetOutputPortViewModel.Column, false);
                this.CreateOrUpdatePortColumn(sourceViewModel, lUseColumn);
            }

            // After a normal source changes the range, each loop port is requested again so it is
            // re-clamped. Nodes with internal links keep the port's own column, while others use
            // their node column.
            if (!isLoopSource)
            {
                foreach (var grafcetPortViewModel in GrafcetInputPortViewModel.Where(p => (p.ParentElement != null) && p.IsUsedForLoop))
                {
                    var surceView = grafcetPortViewModel.ParentElement as GrafcetNodeWithInternalLinkViewModel;
                    if (surceView != null)
                    {
                        this.GetInputPortViewModel(grafcetPortViewModel.ParentElement, grafcetPortViewModel.Column, false);
                    }
                    else
                    {
                        this.GetInputPortViewModel(grafcetPortViewModel.ParentElement, grafcetPortViewModel.ParentElement.Column, false);
                    }
                }
            }

            // A null source skips the relayout.
            if (sourceViewModel != null)
                OnUpdateLayoutRequested();
            return inputPortViewModel;
        }

        /// <summary>
        /// Takes the requested column and source for the single output. If no input port then
        /// shares that column, the first input fed by a multi-output node asks that node for an
        /// output at the new column and adopts the returned column and node.
        /// </summary>
        public override GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            GrafcetOutputPortViewModel.Column = column;
            GrafcetOutputPortViewModel.ParentElement = sourceViewModel;
            if (GrafcetInputPortViewModel.All(p => p.Column != GrafcetOutputPortViewModel.Column))
            {
                var inputPlotViewModel = GrafcetInputPortViewModel.FirstOrDefault(p => p.ParentElement is IGrafcetMultipleOutputPort);
                if (inputPlotViewModel != null)
                {
                    var portViewModel = inputPlotViewModel.ParentElement.GetOutputPortViewModel(this, GrafcetOutputPortViewModel.Column, false);
                    inputPlotViewModel.Column = portViewModel.Column;
                    inputPlotViewModel.ParentElement = portViewModel.NodeElement;
                }
            }
            
            if (sourceViewModel != null)
                OnUpdateLayoutRequested();

            return GrafcetOutputPortViewModel;
        }

        /// <summary>
        /// Sets the column of each transition feeding this junction. It uses the output column of
        /// the transition's predecessor when that predecessor is a multiple-input single-output
        /// node, and -1 otherwise.
        /// </summary>
        protected override void ResetTransitionColumn()
        {
            foreach (var portViewModel in GrafcetInputPortViewModel)
            {
                var transition = portViewModel.ParentElement as GrafcetTransitionNodeViewModel;
                if (transition != null)
                {
                    var multipleInputSimpleOutput =  _grafcetActions.GetViewModel(transition.GrafcetElement.From) as GrafcetMultipleInputSingleOutput;
                    if (multipleInputSimpleOutput != null)
                    {
                        transition.GrafcetElement.Column = multipleInputSimpleOutput.GrafcetOutputPortViewModel.Column;
                    }
                    else
                    {
                        transition.GrafcetElement.Column = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Chooses input ports by flag, and NoLoopPort wins over LoopPort. Sources at or above this
        /// row come nearest-first; sources below come top-first; ties go left to right. With
        /// neither flag set the list stays empty and nothing moves.
        /// </summary>
        protected override void UpdateTransitionColumn(PortPriorityEnum priority)
        {
            var portViewModels = new List<GrafcetPortViewModel>();

            if ((priority & PortPriorityEnum.NoLoopPort) == PortPriorityEnum.NoLoopPort)
            {
                portViewModels.AddRange(GrafcetInputPortViewModel.Where(p => (p.ParentElement != null) &&
                                        (p.ParentElement.Row <= Row))
                                        .OrderByDescending(p => p.ParentElement.Row).ThenBy(p => p.ParentElement.Column));
            }
            else if ((priority & PortPriorityEnum.LoopPort) == PortPriorityEnum.LoopPort)
            {
                portViewModels.AddRange(GrafcetInputPortViewModel.Where(p => (p.ParentElement != null) &&
                                            (p.ParentElement.Row > Row))
                                            .OrderBy(p => p.ParentElement.Row).ThenBy(p => p.ParentElement.Column));
            }
            // StepAlignment moves a transition that directly follows a step to that step's column.
            // MultiPortAlignment, used only without StepAlignment, handles transitions after other
            // elements. Sources that are themselves single-input multiple-output nodes are skipped
            // in both cases.
            if ((priority&PortPriorityEnum.StepAlignment) == PortPriorityEnum.StepAlignment)
            {
                foreach (var inputPort in portViewModels)
                {
                    var multiPortMultiple = inputPort.ParentElement as GrafcetSingleInputMultipleOutput;
                    if (multiPortMultiple == null)
                    {
                        var transition = inputPort.ParentElement as GrafcetTransitionNodeViewModel;
                        if (transition != null)
                        {
                            var stepFrom = _grafcetActions.FindElementsFrom<GrafcetStepNodeViewModel>(transition, GrafcetElementType.Step).FirstOrDefault();
                            if ((stepFrom != null) && (transition.GrafcetElement.From is GrafcetNodeStep))
                            {
                                _grafcetActions.UpdateTransitionLocation(transition.GrafcetElement, transition.GrafcetElement.Row, stepFrom.GrafcetElement.Column);
                            }
                        }
                    }
                }
            }
            else if ((priority & PortPriorityEnum.MultiPortAlignment) == PortPriorityEnum.MultiPortAlignment)
            {
                foreach (var inputPort in portViewModels)
                {
                    var multiPortMultiple = inputPort.ParentElement as GrafcetSingleInputMultipleOutput;
                    if (multiPortMultiple == null)
                    {
                        var transition = inputPort.ParentElement as GrafcetTransitionNodeViewModel;
                        if (transition != null)
                        {
                            var stepFrom = _grafcetActions.FindElementsFrom<GrafcetStepNodeViewModel>(transition, GrafcetElementType.Step).FirstOrDefault();
                            if ((stepFrom != null) && !(transition.GrafcetElement.From is GrafcetNodeStep))
                            {
                                var grafcetNodeElement = _grafcetActions.GetViewModel(transition.GrafcetElement.From);
                                if (grafcetNodeElement != null)
                                {
                                    var orForkViewModel = grafcetNodeElement as GrafcetOrForkNodeViewModel;
                                    if (orForkViewModel != null)
                                    {
                                        // A transition coming from an OR fork is aligned with this
                                        // junction's output column, not with the fork.
                                        _grafcetActions.UpdateTransitionLocation(transition.GrafcetElement, transition.GrafcetElement.Row, GrafcetOutputPortViewModel.Column);
                                    }

                                    var andJunctionViewModel = grafcetNodeElement as GrafcetAndJunctionNodeViewModel;
                                    if (andJunctionViewModel != null)
                                    {
                                        _grafcetActions.UpdateTransitionLocation(transition.GrafcetElement, transition.GrafcetElement.Row, andJunctionViewModel.GrafcetOutputPortViewModel.Column);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After the base reset, each transition input is requested again at its predecessor's
        /// output column, or at -1 when the predecessor is not a multiple-input single-output node.
        /// </summary>
        protected override void ResetPortColumn()
        {
            base.ResetPortColumn();
            foreach (var portViewModel in GrafcetInputPortViewModel)
            {
                var transition = portViewModel.ParentElement as GrafcetTransitionNodeViewModel;
                if (transition != null)
                {
                    var multipleInputSimpleOutput = _grafcetActions.GetViewModel(transition.GrafcetElement.From) as GrafcetMultipleInputSingleOutput;
                    if (multipleInputSimpleOutput != null)
                    {
                        GetInputPortViewModel(portViewModel.ParentElement, multipleInputSimpleOutput.GrafcetOutputPortViewModel.Column, false);
                    }
                    else
                    {
                        GetInputPortViewModel(portViewModel.ParentElement, -1, false);
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same port selection as UpdateTransitionColumn. A multi-output source gets both
        /// this input and its own output set to this node's output column. A transition preceded by
        /// a step keeps its own column, and so does a transition after another element, but only
        /// when that element has a view model.
        /// </summary>
        protected override void UpdatePortColumn(PortPriorityEnum priority)
        {
            var portViewModels = new List<GrafcetPortViewModel>();

            if ((priority & PortPriorityEnum.NoLoopPort) == PortPriorityEnum.NoLoopPort)
            {
                portViewModels.AddRange(GrafcetInputPortViewModel.Where(p => (p.ParentElement != null) &&
                                        (p.ParentElement.Row <= Row))
                                        .OrderByDescending(p => p.ParentElement.Row).ThenBy(p => p.ParentElement.Column));
            }
            else if ((priority & PortPriorityEnum.LoopPort) == PortPriorityEnum.LoopPort)
            {
                portViewModels.AddRange(GrafcetInputPortViewModel.Where(p => (p.ParentElement != null) &&
                                            (p.ParentElement.Row > Row))
                                            .OrderBy(p => p.ParentElement.Row).ThenBy(p => p.ParentElement.Column));
            }
            
            foreach (var inputPort in portViewModels)
            {
                var multiPortMultiple = inputPort.ParentElement as GrafcetSingleInputMultipleOutput;
                if (multiPortMultiple != null)
                {
                    this.GetInputPortViewModel(inputPort.ParentElement, GrafcetOutputPortViewModel.Column, false);
                    multiPortMultiple.GetOutputPortViewModel(this, GrafcetOutputPortViewModel.Column, false);
                }
                else
                {
                    var transition = inputPort.ParentElement as GrafcetTransitionNodeViewModel;
                    if (transition != null)
                    {
                        var stepFrom = _grafcetActions.FindElementsFrom<GrafcetStepNodeViewModel>(transition, GrafcetElementType.Step).FirstOrDefault();
                        if (stepFrom != null)
                        {
                            if (transition.GrafcetElement.From is GrafcetNodeStep)
                            {
                                this.GetInputPortViewModel(inputPort.ParentElement, inputPort.ParentElement.Column, false);
                            }
                            else
                            {
                                var grafcetNodeElement = _grafcetActions.GetViewModel(transition.GrafcetElement.From);
                                if (grafcetNodeElement != null)
                                {
                                    this.GetInputPortViewModel(inputPort.ParentElement, inputPort.ParentElement.Column, false);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The base unsubscribes first, and then both element handlers are detached so the element
        /// no longer calls into this view model.
        /// </summary>
        public override void UnsubscribeEvent()
        {
            base.UnsubscribeEvent();
            GrafcetElement.PropertyChanged -= OnGrafcetElementPropertyChanged;
            GrafcetElement.From.CollectionChanged -= OnGrafcetElementFromCollectionChanged;
        }
    }
}
