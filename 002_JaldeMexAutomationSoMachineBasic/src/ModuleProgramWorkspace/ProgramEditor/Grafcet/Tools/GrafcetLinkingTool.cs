/*
 * Draws Grafcet links interactively and decides which element pairs may be joined. While the
 * pointer is over a valid target, a temporary ghost of the link is shown. DoStart creates a
 * LinkCreationGhost for the presenter, and DoMouseMove validates the current port pair and adds
 * the ghost's nodes and links to the presenter. DoMouseUp removes the ghost and DoDeactivate
 * disposes it. Two cached element Ids keep the ghost from being rebuilt on every pointer move over
 * the same pair. Ghost changes are made while the transaction manager is switched off and program
 * validation is disabled.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism;
using Microsoft.Practices.ServiceLocation;
using Northwoods.GoXam;
using Northwoods.GoXam.Tool;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Features;
using static Northwoods.GoXam.PartManager;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Tools
{
    public class GrafcetLinkingTool : LinkingTool
    {
        #region Memebers

        /// <summary>
        /// The last valid start port
        /// </summary>
        private Guid? _lastValidStartPort;

        /// <summary>
        /// The last valid end port
        /// </summary>
        private Guid? _lastValidEndPort;

        /// <summary>
        /// The link creation ghost
        /// </summary>
        private LinkCreationGhost _linkCreationGhost;

        /// <summary>
        /// Gets presenter
        /// </summary>
        private GrafcetPresenter Presenter
        {
            get
            {
                // Read from the diagram model on each access; the as-cast gives null when the
                // model is not a GrafcetPresenter.
                return Diagram.Model as GrafcetPresenter;
            }
        }

        #endregion Memebers

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetLinkingTool"/> class
        /// </summary>
        public GrafcetLinkingTool()
            : base()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Activate tool
        /// </summary>
        public override void DoStart()
        {
            // The ghost must exist before any DoMouseMove or DoMouseUp of this operation, because
            // they use it without a null check.
            _linkCreationGhost = new LinkCreationGhost(Presenter);
            base.DoStart();
        }

        /// <summary>
        /// Deactivate tool
        /// </summary>
        public override void DoDeactivate()
        {
            base.DoDeactivate();

            ((FrameworkElement)Diagram).Cursor = null;
            // Disposal follows base deactivation, and the field is cleared so the next DoStart
            // builds a fresh ghost.
            _linkCreationGhost.Dispose();
            _linkCreationGhost = null;
        }

        /// <summary>
        /// Perform the mouse up event
        /// </summary>
        public override void DoMouseUp()
        {
            // Saves IsEnable so the prior value can be put back once the ghost is removed.
            // Validation is disabled here and set back to enabled afterwards.
            bool isTransactionManagerEnabled = ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable;
            ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable = false;
            ServiceLocator.Current.GetInstance<IProgramValidationService>().DisableValidation = true;

            // The ghost is removed before base.DoMouseUp finishes the gesture.
            _linkCreationGhost.ResetPreviousAddition();

            ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable = isTransactionManagerEnabled;
            ServiceLocator.Current.GetInstance<IProgramValidationService>().DisableValidation = false;

            // Clearing the cached pair makes the next operation build its ghost from scratch.
            _lastValidStartPort = null;
            _lastValidEndPort = null;

            Diagram.Panel.StopAutoScroll();
            base.DoMouseUp();
        }

        /// <summary>
        /// Perform the mouse move event
        /// </summary>
        public override void DoMouseMove()
        {
            // Base handling runs first so that StartPort and TargetPort reflect the current
            // pointer position.
            base.DoMouseMove();

            // somethingValidated decides the tail of the method: false removes any ghost and
            // starts auto-scroll, while true stops scrolling.
            bool somethingValidated = false;
            bool isTransactionManagerEnabled = ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable;
            ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable = false;
            ServiceLocator.Current.GetInstance<IProgramValidationService>().DisableValidation = true;

            if (StartPort != null && TargetPort != null)
            {
                // Each port reaches its node through a PartBinding data context; if either port
                // lacks one, no ghost is shown.
                PartBinding start = StartPort.DataContext as PartBinding;
                PartBinding end = TargetPort.DataContext as PartBinding;

                if (start != null && end != null)
                {
                    GrafcetNodeViewModel startNodeViewModel;
                    GrafcetNodeViewModel endNodeViewModel;

                    bool isValidLink;

                    // When the user draws backwards, the target node becomes the link's origin.
                    // The pair is swapped so the checks and the ghost always see start-to-end
                    // order.
                    if (Forwards)
                    {
                        startNodeViewModel = start.Node.Data as GrafcetNodeViewModel;
                        endNodeViewModel = end.Node.Data as GrafcetNodeViewModel;
                        // Ports are passed as null because IsValidLink only inspects nodes.
                        isValidLink = IsValidLink(start.Node, null, end.Node, null);
                    }
                    else
                    {
                        startNodeViewModel = end.Node.Data as GrafcetNodeViewModel;
                        endNodeViewModel = start.Node.Data as GrafcetNodeViewModel;
                        isValidLink = IsValidLink(end.Node, null, start.Node, null);
                    }

                    // Both elements must also be present, matched by Id, in the controller's POU.
                    if (isValidLink
                        && startNodeViewModel != null
                        && Presenter.GrafcetController.Pou.Elements.Any(e => e.Id == startNodeViewModel.GrafcetElement.Id)
                        && endNodeViewModel != null
                        && Presenter.GrafcetController.Pou.Elements.Any(e => e.Id == endNodeViewModel.GrafcetElement.Id))
                    {
                        // This is true only when both Ids match the cached pair, meaning the ghost
                        // for this pair is already shown. Example: on the first valid hover the
                        // cache is null, so the else branch builds the ghost; the next move over
                        // the same pair lands here.
                        if (!(_lastValidStartPort != startNodeViewModel.GrafcetElement.Id || _lastValidEndPort != endNodeViewModel.GrafcetElement.Id))
                        {
                            somethingValidated = true;
                        }
                        else
                        {
                            _lastValidStartPort = startNodeViewModel.GrafcetElement.Id;
                            _lastValidEndPort = endNodeViewModel.GrafcetElement.Id;
                            // VirtualizeAddition returns a pair: Item1 holds the ghost nodes and
                            // Item2 the ghost links. Both are added to the presenter so the
                            // diagram shows them.
                            var newElements = _linkCreationGhost.VirtualizeAddition(startNodeViewModel, endNodeViewModel);
                            // Add newly created nodes and links.
                            Presenter.Nodes.AddRange(newElements.Item1);
                            Presenter.Links.AddRange(newElements.Item2);
                            somethingValidated = true;
                        }
                    }
                }
            }

            if (!somethingValidated)
            {
                _lastValidStartPort = null;
                _lastValidEndPort = null;
                // Moving off a valid pair drops the cached Ids and the ghost, so returning to the
                // same pair builds the ghost again.
                _linkCreationGhost.ResetPreviousAddition();
                
                // activate auto scroll
                Diagram.Panel.DoAutoScroll(Diagram.LastMousePointInModel);

            }
            else
            {
                // stop auto scroll
                Diagram.Panel.StopAutoScroll();
            }

            // Puts back the saved IsEnable on every path through the method and switches
            // validation on again.
            ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable = isTransactionManagerEnabled;
            ServiceLocator.Current.GetInstance<IProgramValidationService>().DisableValidation = false;
        }


        /// <summary>
        /// Check if a creation of a link is authorized in a specific context
        /// </summary>
        /// <param name="fromnode">First node</param>
        /// <param name="fromport">Source of the link</param>
        /// <param name="tonode">Second node</param>
        /// <param name="toport">Destination of the link</param>
        /// <returns>True if the creation of the link is authorized, False if the creation of the link is not authorized</returns>
        public override bool IsValidLink(Node fromnode, FrameworkElement fromport, Node tonode, FrameworkElement toport)
        {
            // Null nodes are refused; the port arguments are never read.
            if (fromnode == null || tonode == null)
            {
                return false;
            }

            GrafcetNodeViewModel startViewModel = fromnode.Data as GrafcetNodeViewModel;
            GrafcetNodeViewModel endViewModel = tonode.Data as GrafcetNodeViewModel;

            // If either node lacks a Grafcet view model, the switch is skipped and the final
            // return accepts the link.
            if (startViewModel != null && endViewModel != null)
            {
                switch (startViewModel.GrafcetElementType)
                {
                    // From a transition, the end may be a step, transition, AND convergence or OR
                    // convergence. Only steps and AND convergences get a row check, and that check
                    // accepts the same row. Example: transition row 4 to step row 3 is refused,
                    // while step row 4 is accepted.
                    case GrafcetElementType.Transition:

                        //We can connect only transition -- step -- convergence_and -- convergence_or
                        if (endViewModel.GrafcetElementType != GrafcetElementType.Step && endViewModel.GrafcetElementType != GrafcetElementType.Transition && (endViewModel.GrafcetElementType != GrafcetElementType.ConvergenceAnd && endViewModel.GrafcetElementType != GrafcetElementType.ConvergenceOr))
                        {
                            return false;
                        }


                        //In case that we connect step (after) or convergence_and (after) with transition (before). We need to verify that the transition rank is not after the target rank
                        if (endViewModel.GrafcetElementType == GrafcetElementType.Step || endViewModel.GrafcetElementType == GrafcetElementType.ConvergenceAnd)
                        {
                            if (endViewModel.Row < startViewModel.Row)
                            {
                                return false;
                            }
                        }

                    break;
                    // From a step, only a transition on a strictly greater row is accepted.
                    // Example: step row 2 to transition row 2 is refused, while row 3 is accepted.
                    case GrafcetElementType.Step:

                        //We can connect only step -- transition
                        if (endViewModel.GrafcetElementType != GrafcetElementType.Transition)
                        {
                            return false;
                        }

						//In case that step (before) and transition (after). We need to verify if step rank before than transition rank					
				        if (endViewModel.GrafcetElementType == GrafcetElementType.Transition && endViewModel.Row <= startViewModel.Row)
	                    {
		                    return false;
	                    }

                        break;
                    
                    // Links may not start at a convergence of either kind.
                    case GrafcetElementType.ConvergenceAnd:
                    case GrafcetElementType.ConvergenceOr:
                        
                        //It's not necessary to compute line that start from convergence
                        return false;
                    
                    // A stop element may link only to a transition, with no row check.
                    case GrafcetElementType.Stop:
                        
                        return endViewModel.GrafcetElementType == GrafcetElementType.Transition;
                    
                    case GrafcetElementType.Divergence:
                        
                        // A divergence needs a transition on a strictly greater row.
                        return endViewModel.GrafcetElementType == GrafcetElementType.Transition && endViewModel.Row > startViewModel.Row;
                    
                    // Any other element type is accepted without checks.
                    default:
                        return true;
                }
            }

            return true;
        }
        #endregion
    }
}
