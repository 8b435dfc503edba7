/*
 * Implements copy, cut and paste for the program tree presenter, and keeps its tree nodes in step
 * with the underlying controller collections. Each public operation first decides which kind of
 * content applies, then runs the matching command object: rung commands, then POU commands, then
 * watch-list commands, and the first kind that qualifies wins. The Can* checks combine the view's
 * focus for that kind, the current tab type and the commands' own CanExecute results. The rebuild
 * helpers repopulate the user function block and watch-list branches from the current project's
 * software configuration. The collection-changed handlers mirror moves, removals, additions and
 * resets of rung and grafcet controllers onto the matching tree nodes, detaching event
 * subscriptions from any node they drop.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
    using Entities.Program.Pou.Grafcet;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;

    /// <summary>
    /// Presenter for the ProgramTreeView
    /// </summary>
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        #region IsActive
        /// <summary>
        /// Gets or sets a value indicating whether this instance is active.
        /// </summary>
        public bool IsActive { get; set; }
        #endregion IsActive

        #region Copy
        /// <summary>
        /// Copies the selected item.
        /// </summary>
        public void Copy()
        {
            // The order of the checks sets the priority. If the rung copy command is available,
            // POU and watch-list copies are never tried, even when they could also run. The
            // PousOrUserFunctionsOrUserFunctionBlocks type is the one that drives the rung
            // commands.
            if (CanCopy(CopyType.PousOrUserFunctionsOrUserFunctionBlocks))
            {
                this.CopySelectedRungsCommand.Execute(null);
            }
            else if (CanCopy(CopyType.PousOnly))
            {
                this.CopySelectedPousCommand.Execute(null);
            }
            else if (CanCopy(CopyType.WatchPoint))
            {
                this.CopySelectedWatchListsCommand.Execute(null);
            }
        }

        /// <summary>
        /// Determines whether this instance can copy.
        /// </summary>
        public bool CanCopy()
        {
            // Only this public overload checks IsActive and the project password lock; Copy()
            // itself consults only the per-type overload. The && short-circuits, so when the
            // presenter is inactive, CurrentProject is never read.
            return this.IsActive && !this.CurrentProject.IsPasswordLocked && (CanCopy(CopyType.PousOnly)
                || CanCopy(CopyType.PousOrUserFunctionsOrUserFunctionBlocks)
                || CanCopy(CopyType.WatchPoint));
        }

        /// <summary>
        /// Determines whether this instance can copy.
        /// </summary>
        private bool CanCopy(CopyType type)
        {
            var canCopy = false;
            // Focus is checked before anything else. If the view does not report focus for the
            // requested type, the result is false no matter what state the commands are in.
            if (this.AttachedView.HasFocus(type))
            {
                switch (type)
                {
                    case CopyType.PousOrUserFunctionsOrUserFunctionBlocks:
                        // The rung and POU copies both require the PouEditor tab, while watch-list
                        // copy requires the ProgramTree tab. The same TabItemType value therefore
                        // decides which of these groups can ever be true at once.
                        canCopy = TabItemType == TabItemTypeEnum.PouEditor && this.CopySelectedRungsCommand.CanExecute(null);
                        break;
                    case CopyType.PousOnly:
                        canCopy = TabItemType == TabItemTypeEnum.PouEditor && this.CopySelectedPousCommand.CanExecute(null);
                        break;
                    case CopyType.WatchPoint:
                        canCopy = TabItemType == TabItemTypeEnum.ProgramTree && this.CopySelectedWatchListsCommand.CanExecute(null);
                        break;
                }
            }

            // This stays false for any type the switch does not list.
            return canCopy;
        }
        #endregion Copy

        #region Cut
        /// <summary>
        /// Cuts the selected object.
        /// </summary>
        public void Cut()
        {
            // Cut uses the same priority order as Copy, so rungs take precedence over POUs, and
            // POUs over watch lists.
            if (CanCut(CopyType.PousOrUserFunctionsOrUserFunctionBlocks))
            {
                this.CutSelectedRungsCommand.Execute(null);
            }
            else if (CanCut(CopyType.PousOnly))
            {
                this.CutSelectedPousCommand.Execute(null);
            }
            else if (CanCut(CopyType.WatchPoint))
            {
                this.CutSelectedWatchListsCommand.Execute(null);
            }
        }

        /// <summary>
        /// Determines whether this instance can cut.
        /// </summary>
        public bool CanCut()
        {
            // This applies the same active and password-lock gating as CanCopy, with the type
            // checks in a different order. Because the result is a plain OR, that order does not
            // change the outcome.
            return this.IsActive && !this.CurrentProject.IsPasswordLocked && (CanCut(CopyType.PousOrUserFunctionsOrUserFunctionBlocks)
                || CanCut(CopyType.PousOnly)
                || CanCut(CopyType.WatchPoint));
        }

        /// <summary>
        /// Determines whether this instance can cut.
        /// </summary>
        private bool CanCut(CopyType type)
        {
            var canCut = false;
            if (this.AttachedView.HasFocus(type))
            {
                switch (type)
                {
                    case CopyType.PousOrUserFunctionsOrUserFunctionBlocks:
                        // Cut is allowed only when the copy of the same type is allowed and the
                        // matching delete command can execute, because a cut is a copy plus a
                        // delete. CanCopy checks HasFocus again, which gives the same answer as
                        // the check just above.
                        canCut = CanCopy(type) && this.DeleteSelectedRungsCommand.CanExecute(null);
                        break;
                    case CopyType.PousOnly:
                        canCut = CanCopy(type) && this.DeleteSelectedPousCommand.CanExecute(null);
                        break;
                    case CopyType.WatchPoint:
                        canCut = CanCopy(type) && this.DeleteSelectedWatchListCommand.CanExecute(null);
                        break;
                }
            }

            return canCut;
        }
        #endregion Cut

        #region Paste
        /// <summary>
        /// Pastes the selected object.
        /// </summary>
        public void Paste()
        {
            // The command that runs depends on the selected application item. If the rung paste is
            // possible but the selection is some other node type, nothing happens, and the POU
            // branch is not tried either.
            if (CanPaste(CopyType.PousOrUserFunctionsOrUserFunctionBlocks))
            {
                // Program and file nodes receive the rungs through PasteRungsCommand, while a
                // selected rung node takes them in above itself.
                if (this._selectedApplicationItem.Type == ProgramTreeItemType.LadderProgram || this._selectedApplicationItem.Type == ProgramTreeItemType.GrafcetProgram
                    || this._selectedApplicationItem.Type == ProgramTreeItemType.ProgramFile || this._selectedApplicationItem.Type == ProgramTreeItemType.FunctionFile
                    || this._selectedApplicationItem.Type == ProgramTreeItemType.FunctionBlockFile)
                {
                    this.PasteRungsCommand.Execute(null);
                }
                else if (this._selectedApplicationItem.Type == ProgramTreeItemType.Rung)
                {
                    this.PasteRungsAboveSelectedRungCommand.Execute(null);
                }
            }
            else if (CanPaste(CopyType.PousOnly))
            {
                // These four node types receive POUs above the selected POU. Any other selection
                // falls through to the task-specific commands, tried in a fixed order where the
                // first whose CanExecute is true runs. For example, if both the MAST and FREE
                // commands can execute, only the MAST command runs.
                if (this._selectedApplicationItem.Type == ProgramTreeItemType.LadderProgram || this._selectedApplicationItem.Type == ProgramTreeItemType.FunctionFile
                    || this._selectedApplicationItem.Type == ProgramTreeItemType.FunctionBlockFile || this._selectedApplicationItem.Type == ProgramTreeItemType.GrafcetListProgram)
                {
                    this.PastePousAboveSelectedPouCommand.Execute(null);
                }
                else if (this.PastePousToTaskMastCommand.CanExecute(null))
                {
                    this.PastePousToTaskMastCommand.Execute(null);
                }
                else if (this.PastePousToTaskFreeCommand.CanExecute(null))
                {
                    this.PastePousToTaskFreeCommand.Execute(null);
                }
                else if (this.PastePousToEventOrFastCommand.CanExecute(null))
                {
                    this.PastePousToEventOrFastCommand.Execute(null);
                }
                else if (this.PastePousToTaskUdfCommand.CanExecute(null))
                {
                    this.PastePousToTaskUdfCommand.Execute(null);
                }
                else if (this.PastePousToTaskUdfbCommand.CanExecute(null))
                {
                    this.PastePousToTaskUdfbCommand.Execute(null);
                }
            }
            else if (CanPaste(CopyType.WatchPoint) && this._selectedToolboxItem != null)
            {
                // Only the two refresh-variables list types accept a pasted watch list; any other
                // toolbox item type does nothing.
                if (this._selectedToolboxItem.Type == ProgramTreeItemType.RefreshVariablesList
                    || this._selectedToolboxItem.Type == ProgramTreeItemType.RefreshVariablesListWithForce)
                {
                    this.PasteWatchListCommand.Execute(null);
                }
            }
        }

        /// <summary>
        /// Determines whether this instance can paste.
        /// </summary>
        public bool CanPaste()
        {
            // The active and password-lock gates apply here as well. The per-type checks below add
            // no focus or tab conditions.
            return this.IsActive && !this.CurrentProject.IsPasswordLocked && (CanPaste(CopyType.PousOrUserFunctionsOrUserFunctionBlocks)
                || CanPaste(CopyType.PousOnly)
                || CanPaste(CopyType.WatchPoint));
        }

        /// <summary>
        /// Determines whether this instance can paste.
        /// </summary>
        private bool CanPaste(CopyType type)
        {
            // Unlike CanCopy and CanCut, this overload does not check view focus or the tab type.
            // It depends only on whether the paste commands can execute.
            var canPaste = false;
            switch (type)
            {
                case CopyType.PousOrUserFunctionsOrUserFunctionBlocks:
                    canPaste = this.PasteRungsCommand.CanExecute(null) || this.PasteRungsAboveSelectedRungCommand.CanExecute(null);
                    break;
                case CopyType.PousOnly:
                    // This is true if any one of the six POU paste targets can execute, which
                    // matches the set of commands Paste tries in its POU branch.
                    canPaste = this.PastePousToTaskMastCommand.CanExecute(null)
                        || this.PastePousToTaskFreeCommand.CanExecute(null)
                        || this.PastePousToEventOrFastCommand.CanExecute(null)
                        || this.PastePousToTaskUdfCommand.CanExecute(null)
                        || this.PastePousToTaskUdfbCommand.CanExecute(null)
                        || this.PastePousAboveSelectedPouCommand.CanExecute(null);
                    break;
                case CopyType.WatchPoint:
                    canPaste = this.PasteWatchListCommand.CanExecute(null);
                    break;
            }

            return canPaste;
        }
        #endregion Paste

        #region Private Methods

        /// <summary>
        /// Builds the UX userFunctionBlock pous tree.
        /// </summary>
        private void BuildUserFunctionBlockPousTree()
        {
            // For each user function block POU, a controller is fetched from the program
            // controller, and it feeds both the task branch node and the tools node.
            foreach (var userFunctionBlockPou in this.CurrentProject.SoftwareConfiguration.UserFunctionBlockPous)
            {
                var userFunctionBlockPouController = this._programController.GetPouController(userFunctionBlockPou);
                AddTaskUserFunctionBlockPouNode(userFunctionBlockPouController);
                AddToolsUserFunctionBlockNode(userFunctionBlockPouController.Pou);
            }

            // The editable status is applied once, after every node is added, so that it covers
            // the complete set of children.
            UpdatePouEditableStatus(this._taskUserFunctionBlockPous.Children);
        }

        /// <summary>
        /// Clears the watch list tree.
        /// </summary>
        private void ClearWatchListTree()
        {
            // Each child unsubscribes before the list is cleared, so removed nodes stop reacting
            // to model events.
            foreach (var childNode in this._watchListsNode.Children)
            {
                childNode.UnsubscribeEvent();
            }

            // This runs only after every child has unsubscribed.
            this._watchListsNode.ClearAllChildren();
        }

        /// <summary>
        /// Builds the UX watch list tree.
        /// </summary>
        private void BuildWatchListTree()
        {
            // Each watch list in the current project becomes one child node. Editable status is
            // then applied to the whole set of children.
            foreach (var watchList in this.CurrentProject.SoftwareConfiguration.WatchLists)
            {
                AddWatchListNode(watchList);
            }

            UpdatePouEditableStatus(this._watchListsNode.Children);
        }

        /// <summary>
        /// This gets executed when on the rungs collection is changed. When rungs are deleted, updates the UX.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnRungsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            ITreeNodeViewModel node = null;
            // A Move is handled on its own and returns early, so the item lists in its event
            // arguments are not also processed as a removal followed by an addition.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Move)
            {
                var rungControllers = sender as ObservableCollection<RungController>;
                if (rungControllers != null)
                {
                    if (this._programController.SelectedPouController != null)
                    {
                        // The target node is found from the currently selected POU controller, not
                        // from the sender. Its children are moved as they stand.
                        node = GetSelectedPouNodeByPouController(this._programController.SelectedPouController);
                    }
                }

                if (node != null)
                {
                    // Moving by the same indices relies on the node's children keeping the same
                    // order as the rung collection. For example, a move from 0 to 2 shifts the
                    // first rung node to third place.
                    node.Children.Move(e.OldStartingIndex, e.NewStartingIndex);
                }

                return;
            }

            // Each removed rung is located under the node of its own POU controller and matched by
            // its entity Id, then unsubscribed and detached.
            if (e.OldItems != null)
            {
                foreach (RungController rungController in e.OldItems)
                {
                    node = GetSelectedPouNodeByPouController(rungController.PouController);
                    var oldRung = rungController.Entity;
                    var rungNode = node.Children.OfType<RungTreeItemViewModel>().FirstOrDefault(n => n.RungEntity.Id == oldRung.Id);
                    if (rungNode != null)
                    {
                        rungNode.UnsubscribeEvent();
                        node.Children.Remove(rungNode);
                    }
                }
            }

            if (e.NewItems == null)
            {
                return;
            }

            foreach (RungController rungController in e.NewItems)
            {
                node = GetSelectedPouNodeByPouController(rungController.PouController);
                var newRung = rungController.Entity;
                // This stays -1 when the new rung is not in the POU's RungEntities. Otherwise it
                // is that rung's position in the list; for example, the third rung gives 2.
                var setIndexForNewRungNode = -1;
                var ilLadderPou = rungController.PouController.Pou;

                if (ilLadderPou != null)
                {
                    if (ilLadderPou.RungEntities.Any(r => r.Id == newRung.Id))
                    {
                        setIndexForNewRungNode = ilLadderPou.RungEntities.IndexOf(newRung);
                    }
                }

                // The owning node can be one of three kinds, and each kind is tested
                // independently. IL/Ladder nodes and event nodes get a rung child, while a
                // NewTransition node gets a grafcet transition under its parent.
                var ilLadderNode = node as IlLadderPouTreeItemViewModel;
                if (ilLadderNode != null)
                {
                    AddIlLadderRungNode(ilLadderNode, rungController, setIndexForNewRungNode);
                }

                var eventNode = node as EventNodeTreeItemViewModel;
                if (eventNode != null)
                {
                    AddIlLadderRungNode(eventNode, rungController, setIndexForNewRungNode);
                }

                var programTreeItemViewModel = node as ProgramTreeItemViewModel;
                if (programTreeItemViewModel != null && programTreeItemViewModel.Type == ProgramTreeItemType.NewTransition)
                {
                    AddGrafcetTransition(rungController.PouController as TransitionPouController, programTreeItemViewModel.Parent, false);
                }

                // The owning node is expanded so the added rung or transition is visible.
                node.IsExpanded = true;
            }
        }

        /// <summary>
        /// This gets executed when a grafcet element (such as a step or transition) is added or removed. When this happens, this updates the UX so that new/missing elements are appropriately updated.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Collections.Specialized.NotifyCollectionChangedEventArgs"/> instance containing the event data.</param>
        private void OnGrafcetElementControllersCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Grafcet moves are mirrored by index, like rung moves, but the node is looked up by
            // the selected POU's Id.
            if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Move)
            {
                ITreeNodeViewModel node = null;
                if (this._programController.SelectedPouController != null)
                {
                    node = GetSelectedPouNodeByPouId(this._programController.SelectedPouController.Pou.Id);
                }

                if (node != null)
                {
                    node.Children.Move(e.OldStartingIndex, e.NewStartingIndex);
                }
            }
            else if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Reset)
            {
                // A Reset carries no OldItems, so all step POU nodes and transition nodes under
                // the grafcet node are removed explicitly. When the selected controller is a
                // StepPouController, the node is found through its GrafcetController's POU Id
                // instead of its own.
                ITreeNodeViewModel node = null;
                if (this._programController.SelectedPouController != null)
                {
                    var grafcetPouController = this._programController.SelectedPouController as StepPouController;
                    node = GetSelectedPouNodeByPouId(grafcetPouController != null ? grafcetPouController.GrafcetController.Pou.Id : this._programController.SelectedPouController.Pou.Id);
                }

                if (node != null)
                {
                    // The children are copied with ToList first, because removing items from the
                    // ObservableCollection while enumerating it directly would throw.
                    foreach (PouTreeItemViewModel pouNode in node.Children.OfType<PouTreeItemViewModel>().ToList())
                    {
                        pouNode.UnsubscribeEvent();
                        node.Children.Remove(pouNode);
                    }

                    // Transitions are not direct children of the grafcet node; they sit under its
                    // NewTransition child, which is cleared separately.
                    var transitionsNode = node.Children.FirstOrDefault(n => n.Type == ProgramTreeItemType.NewTransition);

                    // Remove any transitions that may be in the grafcet.
                    if (transitionsNode != null)
                    {
                        foreach (var transitionRungNode in transitionsNode.Children.ToList())
                        {
                            transitionRungNode.UnsubscribeEvent();
                            transitionsNode.Children.Remove(transitionRungNode);
                        }
                    }
                }
            }
            else
            {
                if (e.OldItems != null)
                {
                    // Only StepPouController items are processed. Their rung-collection and POU
                    // property handlers are detached first, so the removed controller stops
                    // updating the tree.
                    foreach (PouController pouController in e.OldItems)
                    {
                        var oldGrafcetPouController = pouController as StepPouController;
                        if (oldGrafcetPouController != null)
                        {
                            oldGrafcetPouController.Rungs.CollectionChanged -= this.OnRungsCollectionChanged;
                            oldGrafcetPouController.Pou.PropertyChanged -= this.OnGrafcetStepPouPropertyChanged;
                            var grafcetNode = GetSelectedPouNodeByPouId(oldGrafcetPouController.GrafcetController.Pou.Id);
                            // A match among the step POU nodes means a step. No match means the
                            // controller is a transition, which is looked up under the
                            // NewTransition node instead.
                            var stepPouNode =
                                grafcetNode.Children.OfType<PouTreeItemViewModel>()
                                           .FirstOrDefault(n => n.Pou.Id == oldGrafcetPouController.Pou.Id);
                            if (stepPouNode != null)
                            {
                                stepPouNode.UnsubscribeEvent();
                                grafcetNode.Children.Remove(stepPouNode);
                            }
                            else
                            {
                                // This is a transition pou controller. So remove it from the transition node
                                var transitionNode = grafcetNode.Children.Single(n => n.Type == ProgramTreeItemType.NewTransition);
                                // Single here requires the grafcet node to have exactly one
                                // NewTransition child; otherwise it throws. The transition is
                                // matched by its IL/Ladder POU Id.
                                var transitionRungNode = transitionNode.Children.OfType<TransitionRungTreeItemViewModel>().FirstOrDefault(n => n.IlLadderPou.Id == oldGrafcetPouController.Pou.Id);
                                if (transitionRungNode != null)
                                {
                                    transitionRungNode.UnsubscribeEvent();
                                    transitionNode.Children.Remove(transitionRungNode);
                                }
                            }
                        }
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (PouController pouController in e.NewItems)
                    {
                        var grafcetPouController = pouController as StepPouController;
                        if (grafcetPouController != null)
                        {
                            var grafcetNode = GetSelectedPouNodeByPouId(grafcetPouController.GrafcetController.Pou.Id);
                            // Steps get a POU node and are then reordered within the grafcet node.
                            // Transitions are cast to TransitionPouController and added with the
                            // flag set to true, where the rung handler passes false.
                            if (!grafcetPouController.IsTransitionPou)
                            {
                                AddGrafcetStepPouNode(grafcetPouController, grafcetNode);
                                OrderGrafcetNodeStep((GrafcetStepPou)grafcetPouController.Pou);
                            }
                            else
                            {
                                // This is a transition pou controller. So add it to the transition node
                                AddGrafcetTransition((TransitionPouController)grafcetPouController, grafcetNode, true);
                            }

                            // The grafcet node is expanded so the added step or transition is
                            // visible.
                            grafcetNode.IsExpanded = true;
                        }
                    }
                }
            }
        }

        #endregion Private Methods
    }
}
