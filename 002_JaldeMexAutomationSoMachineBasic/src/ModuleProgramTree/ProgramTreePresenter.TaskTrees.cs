/*
 * Builds and tears down the program tree's task branches (MAST, FAST, event, free, user function
 * and user function block POUs) from the current project's software and hardware configuration.
 * Each Build method walks the project, asks _programController for the controller of each POU and
 * adds a tree node for it. Each Clear method first detaches the presenter's handlers from the
 * controllers that its Build or Add methods subscribed to, then empties the branch. The Refresh
 * methods run Clear and then Build, keeping the expanded or collapsed state of nodes across the
 * rebuild. Rung nodes under POU and event nodes stay in sync afterwards through
 * OnRungsCollectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    /// <summary>
    /// Class ProgramTreePresenter
    /// </summary>
    public partial class ProgramTreePresenter
        : ProgramTreeController
        , ITextBoxEditionMode
        , ICopyService
    {

        #region Helpers

        private void AddGrafcetTransition(TransitionPouController transitionPouController, ITreeNodeViewModel parentNode, bool registerRung)
        {
            // Single throws unless parentNode has exactly one child of type Lad.
            var appNode = parentNode.Children.Single(n => n.Type == ProgramTreeItemType.Lad);

            foreach (var rungController in transitionPouController.Rungs)
            {
                var nbChild = 0;
                var foundPosition = false;

                // The loop raises nbChild until it is at least the rung count of every transition
                // rung node already under appNode. With no such nodes, All is true on the empty
                // set and the loop stops at nbChild 0. With transition nodes holding 2 and 3
                // rungs, it runs for 0, 1 and 2 and stops at 3.
                while (!foundPosition)
                {
                    if (appNode.Children.OfType<TransitionRungTreeItemViewModel>().All(n => n.PouController.Rungs.Count <= nbChild))
                    {
                        // Once nbChild is found, it chooses between inserting at the rung's own
                        // RungIndex and appending. Example: with nbChild 3 and 5 children the rung
                        // is inserted at RungIndex; with nbChild 3 and 2 children it is appended.
                        if (nbChild < appNode.Children.Count)
                        {
                            appNode.Children.Insert(
                                rungController.Entity.RungIndex,
                                new TransitionRungTreeItemViewModel(appNode, rungController, transitionPouController,
                                                                    ApplicationContext.CanEditMetadataObject));
                        }
                        else
                        {
                            appNode.Children.Add(new TransitionRungTreeItemViewModel(appNode, rungController,
                                                                                     transitionPouController,
                                                                                     ApplicationContext.CanEditMetadataObject));
                        }

                        foundPosition = true;
                    }
                    nbChild++;
                }
            }
            // The handler is attached once per call, after all current rungs have nodes, so later
            // rung changes reach the tree. Callers that pass false must not expect the tree to
            // follow this controller's rungs.
            if (registerRung)
            {
                transitionPouController.Rungs.CollectionChanged += OnRungsCollectionChanged;
            }

        }

        private void AddEventNode(DiscretInput diEvent, ITreeNodeViewModel parentNode)
        {
            // With no matching subroutine, the event node is still shown, but it has no controller
            // and gets no rung children or rung subscription.
            var subroutine = SubroutineHelper.FindSubroutineByName(diEvent.SubroutineNumber, null);
            EventNodeTreeItemViewModel node;
            IlLadderController pouController = null;
            if (subroutine == null)
            {
                node = new EventNodeTreeItemViewModel(parentNode, null, diEvent);
            }
            else
            {
                // The as cast passes null to GetPouController when the subroutine is not an
                // IlLadderPou.
                pouController = _programController.GetPouController(subroutine as IlLadderPou);
                node = new EventNodeTreeItemViewModel(parentNode, pouController, diEvent);
            }

            // The node is added to the tree before its rungs, so the rung nodes are attached under
            // a node that is already in the tree.
            parentNode.Children.Add(node);
            if (pouController != null)
            {
                int index = 0;
                // index follows the rung's position in the controller. If the node starts with no
                // children, index equals Children.Count each time, so every rung is appended in
                // controller order.
                foreach (var rungController in pouController.Rungs)
                {
                    AddIlLadderRungNode(node, rungController, index);
                    index++;
                }
                // The handler is detached again in ClearEventPousTree, which relies on the node's
                // PouController being this controller.
                pouController.Rungs.CollectionChanged += OnRungsCollectionChanged;
            }
        }

        private void AddEventNode(Threshold threshold, HighSpeedCounter hsc, ITreeNodeViewModel parentNode)
        {
            // This overload mirrors the digital input one for a high speed counter threshold. The
            // counter is passed along so the node knows both the threshold and its counter.
            var subroutine = SubroutineHelper.FindSubroutineByName(threshold.SubroutineNumber, null);
            EventNodeTreeItemViewModel node;
            IlLadderController pouController = null;
            if (subroutine == null)
            {
                node = new EventNodeTreeItemViewModel(parentNode, null, threshold, hsc);
            }
            else
            {
                pouController = _programController.GetPouController(subroutine as IlLadderPou);
                node = new EventNodeTreeItemViewModel(parentNode, pouController, threshold, hsc);
            }

            parentNode.Children.Add(node);
            // Checking subroutine here is equivalent to checking pouController only when
            // GetPouController returns non-null for a found subroutine.
            if (subroutine != null)
            {
                int index = 0;
                foreach (var rungController in pouController.Rungs)
                {
                    AddIlLadderRungNode(node, rungController, index);
                    index++;
                }

                pouController.Rungs.CollectionChanged += OnRungsCollectionChanged;
            }
        }

        private void AddIlLadderRungNode(EventNodeTreeItemViewModel pouNode, RungController rungController, int index)
        {
            IlLadderRungTreeItemViewModel rungNode = new IlLadderRungTreeItemViewModel(pouNode, rungController, pouNode.PouController, ApplicationContext.CanEditMetadataObject);
            // An index inside [0, Count) inserts at that position. A negative index or one at or
            // past the end appends. Example: with 3 children, index 1 inserts at 1, and index 3 or
            // -1 appends.
            if (index >= 0 && index < pouNode.Children.Count)
            {
                pouNode.Children.Insert(index, rungNode);
            }
            else
            {
                pouNode.Children.Add(rungNode);
            }
        }

        /// <summary>
        /// Same insert-or-append rule as the event node overload, for a rung under an ordinary IL
        /// or Ladder POU node.
        /// </summary>
        private void AddIlLadderRungNode(IlLadderPouTreeItemViewModel pouNode, RungController rungController, int index)
        {
            IlLadderRungTreeItemViewModel rungNode = new IlLadderRungTreeItemViewModel(pouNode, rungController, pouNode.PouController, ApplicationContext.CanEditMetadataObject);
            if (index >= 0 && index < pouNode.Children.Count)
            {
                pouNode.Children.Insert(index, rungNode);
            }
            else
            {
                pouNode.Children.Add(rungNode);
            }
        }


        #endregion

        #region Pou Tree Management

        #region MAST Pous

        private void ClearMastPousTree()
        {
            // Handlers are removed before ClearAllChildren so discarded nodes' controllers no
            // longer call into this presenter. Children that are not PouTreeItemViewModel are
            // skipped here but are still cleared.
            foreach (var t in _taskMast.Children)
            {
                var item = t as PouTreeItemViewModel;
                if (item != null)
                {
                    var ladderController = item.PouController as IlLadderController;

                    if (ladderController != null)
                    {
                        ladderController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                        // A step POU controller is also an IlLadderController, so it is tested
                        // inside the ladder branch. Its POU property handler must be detached as
                        // well.
                        var step = item.PouController as StepPouController;
                        if (step != null)
                        {
                            step.Pou.PropertyChanged -= OnGrafcetStepPouPropertyChanged;
                        }
                    }
                    else
                    {
                        // Grafcet controllers carry no rungs; their element collection
                        // subscription is the one to remove.
                        var grafcet= item.PouController as GrafcetController;
                        if (grafcet != null)
                        {
                            grafcet.GrafcetElementControllers.CollectionChanged -= OnGrafcetElementControllersCollectionChanged;
                        }
                    }

                    item.UnsubscribeEvent();
                }
            }
            _taskMast.ClearAllChildren();
        }

        private void BuildMastPousTree()
        {
            foreach (var pou in CurrentProject.SoftwareConfiguration.MastPous)
            {
                // A POU matching neither type gets no node. The two checks are independent, so a
                // POU matching both would get two nodes.
                var ilLadderPou = pou as IlLadderPou;
                if (ilLadderPou != null)
                {
                    AddIlLadderPouNode(_programController.GetPouController(ilLadderPou), _taskMast);
                }

                var grafcetPou = pou as GrafcetPou;
                if (grafcetPou != null)
                {
                    AddGrafcetNode(_programController.GetPouController(grafcetPou), _taskMast);
                }
            }
            // Editable status is set once, after every MAST node exists.
            UpdatePouEditableStatus(_taskMast.Children);
        }
        #endregion MAST Pous

        #region FAST Pous

        private void ClearFastPouTree()
        {
            foreach (var t in _taskFast.Children)
            {
                var item = t as PouTreeItemViewModel;
                if (item != null)
                {
                    // FAST nodes are only subscribed through rungs, so only the rung handler is
                    // detached before each node drops its own subscriptions.
                    var ladderController = item.PouController as IlLadderController;

                    if (ladderController != null)
                    {
                        ladderController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                    }

                    item.UnsubscribeEvent();
                }
            }
            _taskFast.ClearAllChildren();
        }

        private void BuildFastPouTree()
        {
            // Only the first periodic POU is shown under FAST; any others get no node. With none,
            // the branch stays empty but its editable status is still updated.
            var periodicPou = CurrentProject.SoftwareConfiguration.PeriodicPous.FirstOrDefault();
            if (periodicPou != null)
            {
                AddIlLadderPouNode(_programController.GetPouController(periodicPou), _taskFast);
            }
            UpdatePouEditableStatus(_taskFast.Children);
        }
        #endregion FAST Pous

        #region Event Pous

        private void RefreshEventPousTree()
        {
            // Expansion is only recorded for nodes with children. Ids must be distinct among the
            // children, because Dictionary.Add throws on a repeated key.
            var childrenExpansion = new Dictionary<Guid, bool>();
            foreach (var node in _taskEvent.Children)
            {
                if (node.HasChildren)
                {
                    childrenExpansion.Add(node.Id, node.IsExpanded);
                }
            }
            ClearEventPousTree();
            BuildEventPousTree();
            // State is restored by matching Id, so it carries over only when rebuilt nodes keep
            // the same Id. Nodes that no longer exist are skipped.
            foreach (var keyValuePair in childrenExpansion)
            {
                var key = keyValuePair.Key;
                var childNode = _taskEvent.Children.FirstOrDefault(t => t.Id == key);
                if (childNode != null)
                {
                    childNode.IsExpanded = keyValuePair.Value;
                }
            }
        }

        private void ClearEventPousTree()
        {
            foreach (var t in _taskEvent.Children)
            {
                var item = t as PouTreeItemViewModel;
                if (item != null)
                {
                    // Event nodes can hold a null controller when their subroutine was not found,
                    // so the controller is checked before detaching.
                    if (item.PouController != null)
                    {
                        var ladderController = item.PouController as IlLadderController;
                        if (ladderController != null)
                        {
                            ladderController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                        }
                    }
                    item.UnsubscribeEvent();
                }
            }
            _taskEvent.ClearAllChildren();
        }

        private void BuildEventPousTree()
        {
            // Threshold nodes for every high speed counter come first, followed by digital input
            // nodes. Only entries whose trigger type is not None get a node.
            foreach (var fb in CurrentProject.HardwareConfiguration.Plc.Cpu.HighSpeedCounters)
            {
                foreach (var threshold in fb.Thresholds)
                {
                    if (threshold.ThresholdType != TriggerEventTypeEnum.None)
                    {
                        AddEventNode(threshold, fb, _taskEvent);
                    }
                }
            }

            foreach (var di in CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs)
            {
                if (di.Deactivation != TriggerEventTypeEnum.None)
                {
                    AddEventNode(di, _taskEvent);
                }
            }

            UpdatePouEditableStatus(_taskEvent.Children);
        }
        #endregion Event Pous

        #region Free Pous
        private void RefreshFreePousTree()
        {
            // Same snapshot, rebuild and restore sequence as RefreshEventPousTree, applied to the
            // free POU branch.
            var childrenExpansion = new Dictionary<Guid, bool>();
            foreach (var node in _taskFree.Children)
            {
                if (node.HasChildren)
                {
                    childrenExpansion.Add(node.Id, node.IsExpanded);
                }
            }
            ClearFreePousTree();
            BuildFreePousTree();

            foreach (var keyValuePair in childrenExpansion)
            {
                var key = keyValuePair.Key;
                var childNode = _taskFree.Children.FirstOrDefault(t => t.Id == key);
                if (childNode != null)
                {
                    childNode.IsExpanded = keyValuePair.Value;
                }
            }
        }

        private void ClearFreePousTree()
        {
            foreach (var t in _taskFree.Children)
            {
                var item = t as PouTreeItemViewModel;
                if (item != null)
                {
                    // Only the rung handler is detached for free POU nodes, matching what
                    // AddIlLadderPouNode's callers in this branch subscribe.
                    var ladderController = item.PouController as IlLadderController;

                    if (ladderController != null)
                    {
                        ladderController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                    }

                    item.UnsubscribeEvent();
                }
            }
            _taskFree.ClearAllChildren();
        }

        private void BuildFreePousTree()
        {
            // Each free POU is shown as an IL or Ladder node, in the order held by the
            // configuration.
            foreach (var pou in CurrentProject.SoftwareConfiguration.FreePous)
            {
                AddIlLadderPouNode(_programController.GetPouController(pou), _taskFree);
            }
            UpdatePouEditableStatus(_taskFree.Children);
        }
        #endregion Free Pous

        #region User Function Pous

        private void ClearUserFunctionPousTree()
        {
            foreach (var t in _taskUserFunctionPous.Children)
            {
                var item = t as PouTreeItemViewModel;
                if (item != null)
                {
                    // User function nodes get the same rung handler removal as the other IL or
                    // Ladder branches before the branch is emptied.
                    var ladderController = item.PouController as IlLadderController;

                    if (ladderController != null)
                    {
                        ladderController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                    }

                    item.UnsubscribeEvent();
                }
            }
            _taskUserFunctionPous.ClearAllChildren();
        }

        private void BuildUserFunctionPousTree()
        {
            // User function POUs go through AddUserFunctionPouNode, not AddIlLadderPouNode.
            foreach (var pou in CurrentProject.SoftwareConfiguration.UserFunctionPous)
            {
                AddUserFunctionPouNode(_programController.GetPouController(pou), _taskUserFunctionPous);
            }
            UpdatePouEditableStatus(_taskUserFunctionPous.Children);
        }
        #endregion User Function Pous

        #region User Function Block Pous

        private void ClearUserFunctionBlockPousTree()
        {
            foreach (var t in _taskUserFunctionBlockPous.Children)
            {
              
                var item = t as PouTreeItemViewModel;
                if (item != null)
                {
                    var ladderController = item.PouController as IlLadderController;
                    if (ladderController != null)
                    {
                        ladderController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                    }
                    
                    item.UnsubscribeEvent();
                }
            }
            // Both the task branch and the tools branch of user function blocks are emptied. Only
            // the task branch children have their handlers detached first.
            _taskUserFunctionBlockPous.ClearAllChildren();
            _toolsUserFunctionBlockPous.ClearAllChildren();
        }

        #endregion User Function Block Pous

        #endregion
    }
}
