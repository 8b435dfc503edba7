/*
 * Keeps the program tree in step with the rest of the editor by mirroring workspace watch list
 * subselection and POU selection onto tree nodes. It also attaches or detaches a listener on an
 * IL/Ladder controller's selected rungs, and refreshes node editability when the application
 * context changes. It rebuilds the event POU tree whenever digital inputs, high-speed counters or
 * their thresholds change. Each Subscribe method has an Unsubscribe counterpart walking the same
 * collections, and the collection-changed handlers move per-item subscriptions from removed items
 * to added ones. Project loading detaches handlers and clears every tree; project loaded resets
 * selection, builds every tree again and reattaches project handlers.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        #region WatchList specific
        /// <summary>
        /// Old watch lists are cleared before new ones are marked, so a watch list present in both
        /// sets ends up subselected. A node is matched when its Id equals the watch list entity's
        /// Id. A watch list with no node under _watchListsNode is skipped, and a null set on either
        /// side means there is nothing to clear or mark.
        /// </summary>
        private void OnWatchListSubSelectionChanged(IEnumerable<WatchListViewModel> oldWatchlists, IEnumerable<WatchListViewModel> newWatchlists)
        {
            if (oldWatchlists != null)
            {
                foreach (WatchListViewModel oldWatchlist in oldWatchlists)
                {
                    // The entity is cast to EntityId, so an entity of another type throws
                    // InvalidCastException here rather than being skipped.
                    ITreeNodeViewModel oldWatchlistNode = _watchListsNode.Children.FirstOrDefault(w => w.Id == ((EntityId)oldWatchlist.Entity).Id);
                    if (oldWatchlistNode != null)
                    {
                        oldWatchlistNode.IsSubselected = false;
                    }
                }
            }
            if (newWatchlists != null)
            {
                foreach (WatchListViewModel newWatchlist in newWatchlists)
                {
                    ITreeNodeViewModel newWatchlistNode = _watchListsNode.Children.FirstOrDefault(w => w.Id == ((EntityId)newWatchlist.Entity).Id);
                    if (newWatchlistNode != null)
                    {
                        newWatchlistNode.IsSubselected = true;
                    }
                }
            }
        }
        #endregion WatchList specific

        #region Pou specific
        /// <summary>
        /// A node is first looked up by POU id; only if none is found does the lookup by controller
        /// apply, and that result counts only when it is a Grafcet transition node. For a
        /// transition POU that has rungs, the first rung's node is toggled along with the
        /// transition.
        /// </summary>
        private void OnPouSelectionChanged(PouController oldPouController, PouController newPouController)
        {
            if (oldPouController != null)
            {
                ITreeNodeViewModel oldPouNode = GetSelectedPouNodeByPouId(oldPouController.Pou.Id);
                if (oldPouNode != null)
                {
                    oldPouNode.IsSelected = false;
                }
                else
                {
                    ITreeNodeViewModel oldTransitionNode = GetSelectedPouNodeByPouController(oldPouController);
                    if (oldTransitionNode != null && oldTransitionNode.Type == ProgramTreeItemType.GrafcetTransition)
                    {
                        oldTransitionNode.IsSelected = false;
                        if (oldPouController is TransitionPouController && ((TransitionPouController)oldPouController).Pou.RungEntities.Any())
                        {
                            // Only the first rung entity is looked up, so this method deselects at
                            // most one rung node per transition.
                            ITreeNodeViewModel rungNode = GetSelectedRungNodeByRungId(((TransitionPouController)oldPouController).Pou.RungEntities.First().Id);
                            if (rungNode != null)
                            {
                                rungNode.IsSelected = false;
                            }
                        }
                    }
                }
            }

            if (newPouController != null)
            {
                ITreeNodeViewModel newPouNode = GetSelectedPouNodeByPouId(newPouController.Pou.Id);
                if (newPouNode != null)
                {
                    // SelectedApplicationItem is set to the POU node before its flag is raised,
                    // and the return skips the transition lookup entirely.
                    SelectedApplicationItem = newPouNode;
                    newPouNode.IsSelected = true;
                    return;
                }
                ITreeNodeViewModel newTransitionNode = GetSelectedPouNodeByPouController(newPouController);
                if (newTransitionNode != null && newTransitionNode.Type == ProgramTreeItemType.GrafcetTransition)
                {
                    // The transition is expanded before selection so that its rung child, selected
                    // below, sits in an open branch.
                    newTransitionNode.IsExpanded = true;
                    newTransitionNode.IsSelected = true;
                    if (newPouController is TransitionPouController && ((TransitionPouController)newPouController).Pou.RungEntities.Any())
                    {
                        ITreeNodeViewModel rungNode = GetSelectedRungNodeByRungId(((TransitionPouController)newPouController).Pou.RungEntities.First().Id);
                        if (rungNode != null)
                        {
                            // For a transition, SelectedApplicationItem becomes the rung node, not
                            // the transition node; if the transition has no rungs or the rung has
                            // no node, the transition is selected but SelectedApplicationItem
                            // keeps its previous value.
                            SelectedApplicationItem = rungNode;
                            rungNode.IsSelected = true;
                        }
                    }
                }
            }
        }
        #endregion Pou specific

        #region Shift selection
        /// <summary>
        /// Nothing happens unless the event describes a rung collection and carries a controller.
        /// Each call without RemoveCollectionChanged adds the handler once more, so attach and
        /// detach calls have to stay paired to avoid duplicate notifications.
        /// </summary>
        private void OnShiftSelectionEventTriggered(ProgramTreeShiftSelectionEventArgs obj)
        {
            // Deal with rung collection
            if (obj.IsRungsCollection && obj.IlLadderController != null)
            {
                if (obj.RemoveCollectionChanged)
                {
                    obj.IlLadderController.SelectedRungs.CollectionChanged -= OnIlLadderControllerSelectedRungsCollectionChanged;
                }
                else
                {
                    obj.IlLadderController.SelectedRungs.CollectionChanged += OnIlLadderControllerSelectedRungsCollectionChanged;
                }
            }
        }
        #endregion Shift selection
        #region Misc things

        /// <summary>
        /// Only a change of CanEditMetadataObject triggers the walk over the six task roots; a
        /// change notified under any other property name, including CanEditConfiguration, leaves
        /// editability as it is.
        /// </summary>
        private void ApplicationContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CanEditMetadataObject")
            {
                UpdatePouEditableStatus(_taskMast.Children);
                UpdatePouEditableStatus(_taskFast.Children);
                UpdatePouEditableStatus(_taskFree.Children);
                UpdatePouEditableStatus(_taskEvent.Children);
                UpdatePouEditableStatus(_taskUserFunctionPous.Children);
                UpdatePouEditableStatus(_taskUserFunctionBlockPous.Children);
            }
        }

        /// <summary>
        /// Editability is set on three levels: the node, its direct children and their children. A
        /// node that is not a PouTreeItemViewModel, or whose Pou is null, is skipped together with
        /// all its descendants.
        /// </summary>
        private void UpdatePouEditableStatus(IEnumerable<ITreeNodeViewModel> pousVm)
        {
            foreach (var pouVm in pousVm)
            {
                var pouVmTest = pouVm as PouTreeItemViewModel;

                if (pouVmTest != null && pouVmTest.Pou != null)
                {
                    // Config and Variables nodes follow CanEditConfiguration, while every other
                    // POU node follows CanEditMetadataObject.
                    if (pouVm.Type == ProgramTreeItemType.Config ||
                        pouVm.Type == ProgramTreeItemType.Variables)
                    {
                        pouVm.IsEditable = ApplicationContext.CanEditConfiguration;
                    }
                    else
                    {
                        pouVm.IsEditable = ApplicationContext.CanEditMetadataObject;
                    }

                    
                    foreach (var childVm in pouVm.Children)
                    {
                        // A direct child takes the metadata flag only if it is a rung item or an
                        // IL/Ladder POU item; any other child keeps its current value.
                        if (childVm is IlLadderRungTreeItemViewModel || childVm is IlLadderPouTreeItemViewModel)
                        {
                            childVm.IsEditable = ApplicationContext.CanEditMetadataObject;
                        }
                        // The grandchild loop runs for every child regardless of the child's type,
                        // so grandchildren always follow CanEditMetadataObject.
                        foreach (var childOfChildsVm in childVm.Children)
                        {
                            childOfChildsVm.IsEditable = ApplicationContext.CanEditMetadataObject;
                        }
                    }
                }
            }
        }

        #region Private methods
        /// <summary>
        /// Per-input handlers are removed first and the collection handler last, walking the same
        /// collection that SubscribeToDigitalInputHandlers walks.
        /// </summary>
        private void UnsubscribeToDigitalInputHandlers()
        {
            foreach (DiscretInput discretInput in CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs)
            {
                discretInput.PropertyChanged -= OnDiscretInputPropertyChanged;
            }
            CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs.CollectionChanged -= OnDigitalInputsCollectionChanged;
        }

        /// <summary>
        /// The collection handler is attached before the existing inputs; inputs added later get
        /// their per-item handler through OnDigitalInputsCollectionChanged.
        /// </summary>
        private void SubscribeToDigitalInputHandlers()
        {
            CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs.CollectionChanged += OnDigitalInputsCollectionChanged;
            foreach (DiscretInput discretInput in CurrentProject.HardwareConfiguration.Plc.Cpu.DigitalInputs)
            {
                discretInput.PropertyChanged += OnDiscretInputPropertyChanged;
            }
        }

        /// <summary>
        /// Detaches at three levels: each threshold's PropertyChanged, each counter's Thresholds
        /// collection, then the counters collection itself.
        /// </summary>
        private void UnsubscribeToHighSpeedCounterHandlers()
        {
            foreach (var hsc in CurrentProject.HardwareConfiguration.Plc.Cpu.HighSpeedCounters)
            {
                foreach (var threshold in hsc.Thresholds)
                {
                    threshold.PropertyChanged -= ThresholdPropertyChanged;
                }
                hsc.Thresholds.CollectionChanged -= ThresholdsCollectionChanged;
            }
            CurrentProject.HardwareConfiguration.Plc.Cpu.HighSpeedCounters.CollectionChanged -= OnHighSpeedCounterCollectionChanged;
        }

        /// <summary>
        /// Mirrors the unsubscribe walk in reverse order, so counters or thresholds added later are
        /// picked up by the collection handlers attached here.
        /// </summary>
        private void SubscribeToHighSpeedCounterHandlers()
        {
            CurrentProject.HardwareConfiguration.Plc.Cpu.HighSpeedCounters.CollectionChanged += OnHighSpeedCounterCollectionChanged;
            foreach (var hsc in CurrentProject.HardwareConfiguration.Plc.Cpu.HighSpeedCounters)
            {
                hsc.Thresholds.CollectionChanged += ThresholdsCollectionChanged;
                foreach (var threshold in hsc.Thresholds)
                {
                    threshold.PropertyChanged += ThresholdPropertyChanged;
                }
            }
        }

        /// <summary>
        /// The event POU tree is refreshed for every action, Reset included, before any per-item
        /// handlers are moved. On Reset the method returns right after refreshing, leaving per-item
        /// subscriptions as they are. For a Replace, the old counter's thresholds are detached and
        /// the new counter's thresholds attached; a Move detaches and reattaches the same counter,
        /// for no net change.
        /// </summary>
        private void OnHighSpeedCounterCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshEventPousTree();
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                return;
            }
            if (e.OldItems != null)
            {
                foreach (HighSpeedCounter hsc in e.OldItems)
                {
                    hsc.Thresholds.CollectionChanged -= ThresholdsCollectionChanged;
                    foreach (var threshold in hsc.Thresholds)
                    {
                        threshold.PropertyChanged -= ThresholdPropertyChanged;
                    }
                }
            }
            if (e.NewItems != null)
            {
                foreach (HighSpeedCounter hsc in e.NewItems)
                {
                    // A newly added counter gets both its Thresholds collection handler and a
                    // handler on every threshold it already holds, matching what
                    // SubscribeToHighSpeedCounterHandlers does at load.
                    hsc.Thresholds.CollectionChanged += ThresholdsCollectionChanged;
                    foreach (var threshold in hsc.Thresholds)
                    {
                        threshold.PropertyChanged += ThresholdPropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern one level down: the sender is one counter's Thresholds collection, and only
        /// threshold PropertyChanged handlers are moved.
        /// </summary>
        private void ThresholdsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshEventPousTree();
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                return;
            }
            if (e.OldItems != null)
            {
                foreach (Threshold threshold in e.OldItems)
                {
                    threshold.PropertyChanged -= ThresholdPropertyChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (Threshold threshold in e.NewItems)
                {
                    threshold.PropertyChanged += ThresholdPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Any property change on a threshold refreshes the event tree, unlike digital inputs,
        /// which filter by property name.
        /// </summary>
        private void ThresholdPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RefreshEventPousTree();
        }

        /// <summary>
        /// Refreshes on every action, then moves the per-input PropertyChanged handler from removed
        /// inputs to added ones; a Reset returns right after the refresh.
        /// </summary>
        private void OnDigitalInputsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshEventPousTree();
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                return;
            }
            // Change tracker listening
            if (e.OldItems != null)
            {
                foreach (DiscretInput di in e.OldItems)
                {
                    di.PropertyChanged -= OnDiscretInputPropertyChanged;
                }
            }
            if (e.NewItems != null)
            {
                foreach (DiscretInput di in e.NewItems)
                {
                    di.PropertyChanged += OnDiscretInputPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Changes to any other property of an input are ignored, so they never rebuild the event
        /// tree.
        /// </summary>
        private void OnDiscretInputPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Although the switch is strong the parameters used are strong to. So if the parameters name of the controller switch change
            // it's possible that this method is not notified.
            if (e.PropertyName == "SubroutineNumber" || e.PropertyName == "Address" || e.PropertyName == "Deactivation")
            {
                RefreshEventPousTree();
            }
        }

        /// <summary>
        /// The base handler runs first. A selected node is kept only when it is a Config,
        /// Variables, DataUnit or Watchlist node; any other selected node, and any selected toolbox
        /// item, is deselected.
        /// </summary>
        protected override void OnCurrentProjectLoaded(object sender, ProjectLoadedEventArgs args)
        {
            base.OnCurrentProjectLoaded(sender, args);
            // Deselect selected node item when open new project or close current project
            if (_selectedApplicationItem != null && (_selectedApplicationItem.Type != ProgramTreeItemType.Config &&
                _selectedApplicationItem.Type != ProgramTreeItemType.Variables &&
                _selectedApplicationItem.Type != ProgramTreeItemType.DataUnit &&
                _selectedApplicationItem.Type != ProgramTreeItemType.Watchlist))
            {
                // The node's own flag is cleared as well as the presenter's reference, so the old
                // node does not stay marked as selected.
                _selectedApplicationItem.IsSelected = false;
                SelectedApplicationItem = null;
            }

            if (_selectedToolboxItem != null)
            {
                _selectedToolboxItem.IsSelected = false;
                SelectedToolboxItem = null;
            }

			// Every tree is built before SubscribeToProjectHandlers runs, so project handlers are
			// attached only once the trees they refresh exist.
			BuildMastPousTree();
            BuildFastPouTree();
            BuildEventPousTree();
            BuildFreePousTree();
            BuildUserFunctionPousTree();
            BuildUserFunctionBlockPousTree();
            BuildWatchListTree();
            SubscribeToProjectHandlers();
        }

        /// <summary>
        /// Mirrors OnCurrentProjectLoaded: watch list views are closed only when a view is attached
        /// and it reports that they can be closed.
        /// </summary>
        protected override void OnCurrentProjectLoading(object sender, ProjectLoadedEventArgs args)
        {
            base.OnCurrentProjectLoading(sender, args);

			if (AttachedView != null && AttachedView.CanCloseAllWatchListViews())
			{
				AttachedView.CloseAllWatchListViews();
			}

            // Project handlers are detached before the trees are cleared, so changes during
            // teardown do not refresh trees that are being emptied.
            UnsubscribeToProjectHandlers();
            ClearMastPousTree();
            ClearFastPouTree();
            ClearEventPousTree();
            ClearFreePousTree();
            ClearUserFunctionPousTree();
            ClearUserFunctionBlockPousTree();
            ClearWatchListTree();
		}

        #region Implementation of ITextBoxEditionMode

        /// <summary>
        /// Forwards a tree item's RenamingMode change as RenamingModeChanged, with
        /// SuspendReason.ModuleProgramView and the item's current RenamingMode. Other property
        /// names, senders that are not ProgramTreeItemViewModel, and the case where no one listens
        /// are all ignored.
        /// </summary>
        private void OnSelectedItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("RenamingMode"))
            {
                var programTreeItemViewModel = sender as ProgramTreeItemViewModel;
                if (programTreeItemViewModel != null)
                {
                    if (RenamingModeChanged != null)
                    {
                        RenamingModeChanged(this, new TextBoxEditionModeEventArgs(programTreeItemViewModel.RenamingMode, SuspendReason.ModuleProgramView));
                    }
                }
            }
        }

        #endregion
        #endregion
        #endregion
        /// <summary>
        /// Publishes the key event through PresenterHelper as a ProgramEditorKeyEvent without
        /// inspecting or filtering it.
        /// </summary>
        public void PublishProgramEditorKeyEvent(ProgramKeyEventArgs keyEventArgs)
        {
            PresenterHelper.Publish<ProgramEditorKeyEvent, ProgramKeyEventArgs>(keyEventArgs);
        }

    }
}
