/*
 * Finds nodes in the presenter's program tree and brings a found node into view. The POU and rung
 * lookups build one lazy sequence from the task nodes' children and the children of Grafcet POUs
 * in the master task, then match on an entity Id. Watch lists are matched among the watch-list
 * node's children. The toolbox and application lookups scan a root list by item type, and
 * optionally by name, checking each root before its descendants. Each lookup returns null when
 * nothing matches, and its result can be passed to SelectNodeAndEnsureVisible.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        #region Methods

        private ProgramTreeView.ITreeNodeViewModel GetSelectedPouNodeByPouId(Guid pouId)
        {
            // Only the master task's children are filtered to POU items here; the other task lists
            // are appended as they are. The sequence stays lazy until the search below enumerates
            // it.
            var allPouTreeItems =
                _taskMast.Children.OfType<PouTreeItemViewModel>().Concat(
                    _taskFast.Children.Concat(_taskEvent.Children.Concat(_taskFree.Children.Concat(
                        _taskUserFunctionPous.Children.Concat(_taskUserFunctionBlockPous.Children)))));
            // Grafcet POUs in the master task carry nested POU items, so their children are
            // appended one level deep, once for each Grafcet POU. Grafcet items in other tasks are
            // not expanded.
            var grafcetTreeItems = _taskMast.Children.OfType<PouTreeItemViewModel>().Where(e => e.PouController is GrafcetController)
                .Aggregate(allPouTreeItems, (current, grafcetTreeItem) => current.Concat(grafcetTreeItem.Children));
            // The second test does not depend on the node: it only requires some IL/Ladder or
            // Grafcet controller of the program to own a POU with this Id. If none does, the
            // result is null even when a tree node matches.
            return grafcetTreeItems.OfType<PouTreeItemViewModel>().FirstOrDefault(
                pouNode => pouNode.Pou != null && pouNode.Pou.Id == pouId
                    && _programController.IlLadderControllers.Cast<PouController>().Concat(_programController.GrafcetControllers)
                    .Any(controller => controller.Pou != null && controller.Pou.Id == pouId));
        }

        /// <summary>
        /// Returns the first rung item, taken in task order, whose rung entity has the given Id.
        /// Only direct children of each POU item in the sequence are searched.
        /// </summary>
        private ProgramTreeView.ITreeNodeViewModel GetSelectedRungNodeByRungId(Guid rungId)
        {
            var allPouTreeItems =
                _taskMast.Children.OfType<PouTreeItemViewModel>().Concat(
                    _taskFast.Children.Concat(_taskEvent.Children.Concat(_taskFree.Children.Concat(
                        _taskUserFunctionPous.Children)))).Concat(_taskUserFunctionBlockPous.Children);

            var grafcetTreeItems = _taskMast.Children.OfType<PouTreeItemViewModel>().Where(e => e.PouController is GrafcetController)
                .Aggregate(allPouTreeItems, (current, grafcetTreeItem) => current.Concat(grafcetTreeItem.Children));

            foreach (var treeItem in grafcetTreeItems)
            {
                // Each item's children are checked in turn. Returning on the first hit stops the
                // lazy sequence, so later tasks are never enumerated.
                var rungControllerTreeItem = treeItem.Children.OfType<RungTreeItemViewModel>().FirstOrDefault(
                rungNode => rungNode.RungEntity != null && rungNode.RungEntity.Id == rungId);
                if (rungControllerTreeItem != null)
                {
                    return rungControllerTreeItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Watch lists are only looked for among the direct children of the watch-list node; a node
        /// without a watch list never matches.
        /// </summary>
        private ProgramTreeView.ITreeNodeViewModel GetSelectedWatchListNodeById(Guid watchListId)
        {
            var watchListTreeItems = _watchListsNode.Children.OfType<WatchListTreeItemViewModel>();
            return watchListTreeItems.FirstOrDefault(
                pouNode => pouNode.WatchList != null && pouNode.WatchList.Id == watchListId);
        }

        /// <summary>
        /// A matching root wins before its own descendants are searched. SingleOrDefault allows at
        /// most one matching descendant per root; two of the same type under one root throw
        /// InvalidOperationException.
        /// </summary>
        private ProgramTreeView.ITreeNodeViewModel FindNodeInToolsWithType(ProgramTreeItemType programTreeNodeType)
        {
            ProgramTreeView.ITreeNodeViewModel nodeFound = null;
            foreach (var node in _toolboxItemsList)
            {
                if (node.Type == programTreeNodeType)
                {
                    nodeFound = node;
                    break;
                }
                var childrenNodeFound = node.GetAllChildren().SingleOrDefault(item => item.Type == programTreeNodeType);
                if (childrenNodeFound != null)
                {
                    nodeFound = childrenNodeFound;
                    break;
                }
            }

            return nodeFound;
        }


        /// <summary>
        /// Searches the toolbox roots.
        /// </summary>
        private ProgramTreeView.ITreeNodeViewModel FindNodeInToolsWithTypeAndName(ProgramTreeItemType programTreeNodeType, string treeItemName)
        {
            return FindNodeWithTypeAndName(_toolboxItemsList, programTreeNodeType, treeItemName);
        }


        /// <summary>
        /// Searches the application (task) roots, matching on both type and name.
        /// </summary>
        private ProgramTreeView.ITreeNodeViewModel FindNodeInTasksWithType(ProgramTreeItemType programTreeNodeType, string treeItemName)
        {
            return FindNodeWithTypeAndName(_applicationItemsList, programTreeNodeType, treeItemName);
        }

        /// <summary>
        /// Both type and name must match, and the name test is an exact, case-sensitive string
        /// equality. As in the type-only search, more than one matching descendant under a single
        /// root throws, and roots are visited in list order.
        /// </summary>
        private static ProgramTreeView.ITreeNodeViewModel FindNodeWithTypeAndName(IEnumerable<ProgramTreeView.ITreeNodeViewModel> treeNodes, ProgramTreeItemType programTreeNodeType, string treeItemName)
        {
            ProgramTreeView.ITreeNodeViewModel nodeFound = null;
            foreach (var node in treeNodes)
            {
                if (node.Type == programTreeNodeType && node.Name == treeItemName)
                {
                    nodeFound = node;
                    break;
                }
                var childrenNodeFound = node.GetAllChildren().SingleOrDefault(item => item.Type == programTreeNodeType && item.Name == treeItemName);
                if (childrenNodeFound != null)
                {
                    nodeFound = childrenNodeFound;
                    break;
                }
            }

            return nodeFound;
        }

        #endregion // Methods

        #region utilities

        /// <summary>
        /// Selects and ensures visible the node
        /// </summary>
        private void SelectNodeAndEnsureVisible(ProgramTreeView.ITreeNodeViewModel nodeToSelect)
        {
            if (nodeToSelect == null)
            {
                return;
            }

            // Ancestors are expanded from the nearest parent up to the root, so the node sits
            // inside an open branch before it is selected.
            var parentNode = nodeToSelect.Parent;
            while (parentNode != null)
            {
                parentNode.IsExpanded = true;
                parentNode = parentNode.Parent;
            }
            // The node itself is also expanded, which shows its own children.
            nodeToSelect.IsSelected = true;
            nodeToSelect.IsExpanded = true;
        }
        #endregion //utilities
    }
}
