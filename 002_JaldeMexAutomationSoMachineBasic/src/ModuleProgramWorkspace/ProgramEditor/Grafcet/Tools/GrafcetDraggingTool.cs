/*
 * Drags Grafcet steps on the diagram grid and commits their new grid cells to the controller on
 * drop. A drag starts only when editing is allowed and the selection holds a step, and copying is
 * refused. During the drag, links attached to the selected nodes are collected once into
 * _movingLinks and drawn straight. DoStop restores their routing and empties the list, so the next
 * drag collects them again. On drop, the selected nodes are ordered by drag direction, and their
 * grid cells are computed from where they were left. Only steps whose cell changed are passed to
 * GrafcetController.MoveSteps and then refreshed.
 */
using System.Linq;
using System.Windows;
using Microsoft.Practices.ServiceLocation;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Tools
{
    public class GrafcetDraggingTool : DraggingTool
    {
        #region attributes
        /// <summary>
        /// Links that linked to moving nodes
        /// </summary>
        private readonly List<Northwoods.GoXam.Link> _movingLinks;
        #endregion

        #region Constructor

        /// <summary>
        /// GrafcetDraggingTool constructor
        /// </summary>
        public GrafcetDraggingTool()
        {
            _movingLinks = new List<Northwoods.GoXam.Link>();
        }

        #endregion

        /// <summary>
        /// On deactivate method
        /// </summary>
        public override void DoDeactivate()
        {
            base.DoDeactivate();
        }

        /// <summary>
        /// Method to disable copying of the selected parts while dragging
        /// </summary>
        protected override bool MayCopy()
        {
            // Returning false keeps every drag a move, so the selection is never duplicated by
            // dragging.
            return false;
        }

        /// <summary>
        /// Check if the grafcet element could be moved
        /// </summary>
        /// <returns>true if there are Grafcet steps selected</returns>
        public override bool CanStart()
        {
            // Check if program can be modified
            GrafcetPresenter theGrafcetPresenter = (GrafcetPresenter)DataContext;
            // The DataContext cast expects a GrafcetPresenter. The drag is refused when the base
            // tool refuses or when the configuration cannot be edited.
            if (base.CanStart() && theGrafcetPresenter.GrafcetController.ApplicationContext.CanEditConfiguration)
            {
                // At least one selected node must carry a step view model; other selected nodes
                // may still come along in the drag.
                return Diagram.SelectedParts.OfType<Node>().Any(e => e.Data is GrafcetStepNodeViewModel);
            }
            return false;
        }

        /// <summary>
        /// Method to change the link routing and draw to the moving node links
        /// </summary>
        protected override void DragOver(Point pt, bool moving, bool copying)
        {
            base.DragOver(pt, moving, copying);

            // activate auto scroll
            Diagram.Panel.DoAutoScroll(pt);

            // Got details from selected nodes
            if (_movingLinks.Count == 0)
            {
                // An empty list marks the first DragOver of this drag, and later calls skip this
                // setup. If no selected node has links, the list stays empty and the setup simply
                // repeats on the next call.
                List<Node> nodes = Diagram.SelectedParts.OfType<Node>().ToList();

                foreach (Node n in nodes)
                {
                    _movingLinks.AddRange(n.LinksConnected);
                    foreach (Northwoods.GoXam.Link l in n.LinksConnected)
                    {
                        // Links are drawn as plain Normal routes without curves while their nodes
                        // move; DoStop puts back AvoidsNodes routing with Bezier curves.
                        l.Route.Routing = LinkRouting.Normal;
                        l.Route.Curve = LinkCurve.None;
                        GrafcetLinkViewModel theGrafcetLinkViewModel = (GrafcetLinkViewModel)l.Data;
                        // The cast expects every link connected to a selected node to carry a
                        // GrafcetLinkViewModel.
                        theGrafcetLinkViewModel.IsMoving = true;
                    }
                }
            }
         }

        /// <summary>
        /// Method to restore the link routing and draw
        /// </summary>
        public override void DoStop()
        {
            base.DoStop();

            // stop auto scroll
            Diagram.Panel.StopAutoScroll();

            // Get links that connected to the selected nodes
            foreach (Northwoods.GoXam.Link l in _movingLinks.Where(l => l.Data != null))
            {
                // The filter above skips links whose Data became null during the drag, so only
                // links still bound to a view model are restored.
                l.Route.Routing = LinkRouting.AvoidsNodes;
                l.Route.Curve = LinkCurve.Bezier;
                GrafcetLinkViewModel theGrafcetLinkViewModel = (GrafcetLinkViewModel)l.Data;
                theGrafcetLinkViewModel.IsMoving = false;
            }
            // Clearing the list is what lets the first DragOver of the next drag collect links
            // again.
            _movingLinks.Clear();
        }

        /// <summary>
        /// On drop on method to compute delta move on a skeleton or multiple elements and move them
        /// </summary>
        /// <param name="position">dropped location</param>
        protected override void DropOnto(Point position)
        {
            // The drag has already placed the selected nodes at their dropped locations, and those
            // locations are read below.
            List<Node> nodes = Diagram.SelectedParts.OfType<Node>().ToList();

            if (nodes.Count > 0)
            {
                GrafcetPresenter grafcetPresenter = (GrafcetPresenter)DataContext;

                #region Sort List

                if (nodes.Count > 1)
                {
                    // The grid cells of the press point and the drop point decide the ordering.
                    // The flags follow the comparisons as written, so goRight is set when the drop
                    // column is smaller than the start column.
                    int startColumn = GrafcetHelper.GetGrafcetColumn(StartPoint);
                    int startRow = GrafcetHelper.GetGrafcetRow(StartPoint);
                    int endColumn = GrafcetHelper.GetGrafcetColumn(position);
                    int endRow = GrafcetHelper.GetGrafcetRow(position);
                    bool goRight = startColumn > endColumn;
                    bool goLeft = startColumn < endColumn;
                    bool goBottom = startRow > endRow;
                    bool goTop = startRow < endRow;

                    // A row change takes priority over a column change, and the selection order is
                    // kept when neither changes. Example: start row 5 and drop row 3 set goBottom,
                    // so nodes go in ascending Y order; a drop at row 7 gives descending Y.
                    if (goBottom || goTop)
                    {
                        // Sort elements by Y coordinate
                        nodes = goBottom ? nodes.OrderBy(e => e.Location.Y).ToList() : nodes.OrderByDescending(e => e.Location.Y).ToList();
                    }
                    else if (goRight || goLeft)
                    {
                        // Sort elements by X coordinate
                        nodes = goRight ? nodes.OrderBy(e => e.Location.X).ToList() : nodes.OrderByDescending(e => e.Location.X).ToList();
                    }
                }

                #endregion

                // The three lists are parallel: index i in each refers to the same node. The
                // sorted order carries through to the controller call.
                List<GrafcetNodeViewModel> grafcetViewModelsToMove = new List<GrafcetNodeViewModel>();
                List<IGrafcetElement> elementsToMove = new List<IGrafcetElement>();
                List<System.Drawing.Point> modelCoordinates = new List<System.Drawing.Point>();

                #region Get Elements Info

                foreach (Node n in nodes)
                {
                    // The cell comes from where the drag left the node, compared below with the
                    // row and column stored on the model.
                    int delayedColumn = GrafcetHelper.GetGrafcetColumn(n.Location);
                    int delayedRow = GrafcetHelper.GetGrafcetRow(n.Location);

                    GrafcetNodeViewModel currentViewModel = (GrafcetNodeViewModel)n.Data;
                    // Only steps are considered; any other selected element is left out of the
                    // move.
                    GrafcetNodeStep tempStep = currentViewModel.GrafcetElement as GrafcetNodeStep;
                    if (tempStep != null)
                    {
                        // Only move if changed

                        if (tempStep.Row != delayedRow || tempStep.Column != delayedColumn)
                        {
                            elementsToMove.Add(tempStep);
                            // The point stores the row in X and the column in Y, and it is passed
                            // to MoveSteps in that form.
                            modelCoordinates.Add(new System.Drawing.Point(delayedRow, delayedColumn));
                            grafcetViewModelsToMove.Add(currentViewModel);
                        }
                        else
                        {
                            // An unchanged step still requests a layout update, so its visual is
                            // laid out again at its existing cell after being dragged.
                            currentViewModel.OnUpdateLayoutRequested();
                        }
                    }
                }

                #endregion

                if (elementsToMove.Count > 0)
                {
                    #region Move Elements

                    if (elementsToMove.Any(e => e is GrafcetNodeStep))
                    {
                        // Only GrafcetNodeStep elements are queued above, so the cast holds. The
                        // steps and their coordinates reach the controller in the sorted order.
                        grafcetPresenter.GrafcetController.MoveSteps(elementsToMove.Cast<GrafcetNodeStep>().ToList(), modelCoordinates);
                    }
                    else if (elementsToMove.Any(e => e is GrafcetTransition))
                    {
                        grafcetPresenter.GrafcetController.MoveTransitions(elementsToMove.Cast<GrafcetTransition>().ToList(), modelCoordinates);
                    }

                    #endregion

                    #region Update Elements

                    // For each moved step only, the presenter refresh comes first and the layout
                    // request follows.
                    foreach (GrafcetNodeViewModel grafcetViewModelToMove in grafcetViewModelsToMove)
                    {
                        // Update ViewModel
                        grafcetPresenter.RequestUpdate(grafcetViewModelToMove);

                        // Update GoUpdateLayout
                        grafcetViewModelToMove.OnUpdateLayoutRequested();
                    }
                    #endregion
                }
            }
        }
    }
}
