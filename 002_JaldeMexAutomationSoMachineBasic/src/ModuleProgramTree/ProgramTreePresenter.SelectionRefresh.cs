/*
 * Handles selection in the program tree presenter: multi-selecting watch lists in the toolbox
 * tree, moving focus and selection between the application and toolbox tabs, and notifying
 * bindings about clipboard state. Shift-click adds a contiguous range of sibling watch lists to
 * the watch list controller's SelectedWatchLists collection, and a plain click toggles one.
 * OnViewChanged switches the tab, then finds the requested node and makes it the selected item for
 * that tab. RefreshSelectedTreeItem focuses the active tree and can publish a
 * ProgramTreeSelectionChangeEvent carrying the item's type, name and help section.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.Converters;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree {
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService {
        /// <summary>
        /// Multiselect watchlists in watchlist folder in tooltree
        /// </summary>
        public void MultiselectItem(WatchListTreeItemViewModel item, bool isShiftSelect) {
            // Only watch list nodes are handled; clicks on any other item type do nothing here.
            if (item.Type == ProgramTreeItemType.Watchlist) {
                // Multi-selection needs an anchor: a current toolbox item that is the same parent
                // instance and the same type as the clicked item. Without one, the clicked item
                // simply becomes the selection.
                if (_selectedToolboxItem != null
                    && ReferenceEquals(_selectedToolboxItem.Parent, item.Parent)
                    && _selectedToolboxItem.Type == item.Type) {

                    var selectedItem = _selectedToolboxItem as WatchListTreeItemViewModel;

                    if (selectedItem != null && selectedItem.WatchList != null) {
                        // Shift-click selects a range between the anchor and the clicked item; a
                        // plain click toggles only the clicked watch list.
                        if (isShiftSelect) {
                            int selectedWatchListIndex = selectedItem.Parent.Children.IndexOf(selectedItem);
                            int newPouIndex = item.Parent.Children.IndexOf(item);

                            WatchListViewModel newWatchList = _programController.WatchListController.GetWatchListViewModel(
                                item.WatchList.Id);
                            // The handler is detached while the range is added, so
                            // OnSelectedWatchListsCollectionChanged does not run for these
                            // additions. It is reattached before SelectWatchList runs.
                            _programController.WatchListController.SelectedWatchLists.CollectionChanged -= OnSelectedWatchListsCollectionChanged;

                            // Forward range: from the anchor index up to, but not including, the
                            // clicked index. Example: anchor 1 and click 4 add indices 1, 2 and 3,
                            // and index 4 is selected by SelectWatchList below. Entries already in
                            // SelectedWatchLists are skipped.
                            if (selectedWatchListIndex < newPouIndex) {
                                var newSelectedTreeItems = from p in selectedItem.Parent.Children.Cast<WatchListTreeItemViewModel>()
                                                           where
                                                               selectedItem.Parent.Children.IndexOf(p) >=
                                                               selectedWatchListIndex &&
                                                               selectedItem.Parent.Children.IndexOf(p) < newPouIndex &&
                                                               _programController.WatchListController.SelectedWatchLists.All(
                                                                   vm => vm.Entity.Id != p.WatchList.Id)
                                                           orderby selectedItem.Parent.Children.IndexOf(p)
                                                           select p;

                                // Tree items are mapped to controller view models by watch list
                                // entity id. These LINQ queries are deferred and are evaluated
                                // only when AddRange enumerates them, so view models are added in
                                // the order of the WatchLists collection.
                                var watchListEntitiyIds = from p in newSelectedTreeItems
                                                          select p.WatchList.Id;

                                var newWatchlistVMsInView = from vm in _programController.WatchListController.WatchLists
                                                            where watchListEntitiyIds.Contains(vm.Entity.Id)
                                                            select vm;

                                _programController.WatchListController.SelectedWatchLists.AddRange(newWatchlistVMsInView);
                            } else {
                                // Backward range: indices above the clicked one, up to and
                                // including the anchor. Example: anchor 4 and click 1 add 2, 3 and
                                // 4. If the anchor itself is clicked, both bounds use the same
                                // index and the range is empty.
                                var newSelectedTreeItems = from p in selectedItem.Parent.Children.Select(c => c as WatchListTreeItemViewModel)
                                                           where
                                                               selectedItem.Parent.Children.IndexOf(p) <=
                                                               selectedWatchListIndex &&
                                                               selectedItem.Parent.Children.IndexOf(p) > newPouIndex &&
                                                               _programController.WatchListController.SelectedWatchLists.All(
                                                                   vm => vm.Entity.Id != p.WatchList.Id)
                                                           orderby selectedItem.Parent.Children.IndexOf(p) descending
                                                           select p;

                                var watchListEntitiyIds = from p in newSelectedTreeItems
                                                          select p.WatchList.Id;

                                var newWatchlistVMsInView = from vm in _programController.WatchListController.WatchLists
                                                            where watchListEntitiyIds.Contains(vm.Entity.Id)
                                                            select vm;

                                _programController.WatchListController.SelectedWatchLists.AddRange(newWatchlistVMsInView);
                            }

                            _programController.WatchListController.SelectedWatchLists.CollectionChanged += OnSelectedWatchListsCollectionChanged;
                            // The clicked watch list is selected separately, with true as the
                            // second argument, after the range has been added.
                            _programController.SelectWatchList(newWatchList, true);
                        } else {
                            // Matches by entity id. SingleOrDefault yields null when no view model
                            // matches and throws when more than one has the same id.
                            var watchListVM = _programController.WatchListController.WatchLists.SingleOrDefault(
                                vm => vm.Entity.Id == item.WatchList.Id);
                            _programController.ToggleSelectionOnWatchList(watchListVM);
                        }
                    } else {
                        // The anchor is not a watch list node with a watch list, so no range can
                        // be built and the clicked item replaces the selection.
                        SelectedToolboxItem = item;
                    }
                } else {
                    SelectedToolboxItem = item;
                }
            }
        }

        #region Copy methods

        /// <summary>
        /// Notify clipboard types changes
        /// </summary>
        public void RefreshClipboardTypes() {
            // Raises change notifications for each clipboard-related property so bound menu and
            // command states re-read them after the clipboard contents change.
            RaisePropertyChanged(() => GetHighestCopyType);
            RaisePropertyChanged(() => GetHighestCutType);
            RaisePropertyChanged(() => GetHighestPasteType);
            RaisePropertyChanged(() => GrafcetPouInClipboard);
        }
        #endregion

        /// <summary>
        /// Updates the selected item in tree view
        /// </summary>
        private void RefreshSelectedTreeItem(bool raiseEvent) {
            // Update selection of application tree
            if (TabItemType == TabItemTypeEnum.Application && _selectedApplicationItem != null) {
                // Selection can only be refreshed when the active tab has a selected item;
                // otherwise neither tree is focused and no event is published.
                AttachedView.SetFocusInApplicationTreeView();

                if (raiseEvent) {
                    // The event carries the item's help section, letting subscribers show content
                    // for that node.
                    var programTreeSelectionChangeEventArgs = new ProgramTreeSelectionChangeEventArgs {
                        ProgramTreeItemType = _selectedApplicationItem.Type,
                        TreeItemName = _selectedApplicationItem.Name,
                        SectionId = _selectedApplicationItem.HelpSection
                    };

                    PresenterHelper.Publish<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(
                        programTreeSelectionChangeEventArgs);
                }
                // Update selection of toolbox tree
            } else if (TabItemType == TabItemTypeEnum.Toolbox && _selectedToolboxItem != null) {
                // Same as the application branch, but for the toolbox tree and its selected item.
                AttachedView.SetFocusInToolTreeView();

                if (raiseEvent) {
                    var programTreeSelectionChangeEventArgs = new ProgramTreeSelectionChangeEventArgs {
                        ProgramTreeItemType = _selectedToolboxItem.Type,
                        TreeItemName = _selectedToolboxItem.Name,
                        SectionId = _selectedToolboxItem.HelpSection
                    };

                    PresenterHelper.Publish<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(
                        programTreeSelectionChangeEventArgs);
                }
            }
        }


        /// <summary>
        /// Changes the selected tab view (application or toolbox)
        /// </summary>
        private void OnViewChanged(ProgramTreeSelectionChangeEventArgs eventArgs) {
            // Writes the backing field and then raises the notification itself, so the TabItemType
            // setter's logic is bypassed.
            _tabItemType = ProgramTreeItemTypeToTabItemType.ProgramTreeItemToTabItem(eventArgs.ProgramTreeItemType);
            RaisePropertyChanged(() => TabItemType);

            // Focuses the tree of the new tab using its previously selected item, without
            // publishing an event. This runs before the new node is looked up.
            RefreshSelectedTreeItem(false);

            if (_tabItemType == TabItemTypeEnum.Application) {
                // Application nodes are looked up by type and name among the tasks. A null result
                // is still assigned below, which clears the application selection.
                ITreeNodeViewModel treeItem = FindNodeInTasksWithType(eventArgs.ProgramTreeItemType, eventArgs.TreeItemName);

                if (treeItem != null) {
                    SelectNodeAndEnsureVisible(treeItem);
                }

                SelectedApplicationItem = treeItem;
            } else if (_tabItemType == TabItemTypeEnum.Toolbox) {
                ITreeNodeViewModel nodeToSelect;

                // With no name, the first toolbox node of the type is used; with a name, both type
                // and name must match.
                if (string.IsNullOrEmpty(eventArgs.TreeItemName)) {
                    nodeToSelect = FindNodeInToolsWithType(eventArgs.ProgramTreeItemType);
                } else {
                    nodeToSelect = FindNodeInToolsWithTypeAndName(eventArgs.ProgramTreeItemType, eventArgs.TreeItemName);
                }

                if (nodeToSelect != null) {
                    // Only child nodes set the lock flag, and it is set before the node is
                    // selected. It takes the event's OpenAssistant value.
                    if (nodeToSelect.Parent != null) {
                        // Open Assistant panel again with the same content
                        _lockPublishTreeSelection = eventArgs.OpenAssistant;
                    }

                    SelectNodeAndEnsureVisible(nodeToSelect);
                }

                // Assigned even when no node was found, which clears the toolbox selection.
                SelectedToolboxItem = nodeToSelect;
            } else {
                // Any tab type other than Application or Toolbox is rejected.
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Applicative area item selected by pouController
        /// </summary>
        private ITreeNodeViewModel GetSelectedPouNodeByPouController(PouController pouController) {
            // A transition has no tree node of its own, so it is resolved through the node of its
            // owning grafcet POU.
            var transitionPouController = pouController as TransitionPouController;

            if (transitionPouController != null) {
                var nodeVM =
                    GetSelectedPouNodeByPouId(transitionPouController.GrafcetController.Pou.Id);

                // When the grafcet node exists, its first Step child is returned, which may be
                // null. There is no fallback to the transition's own POU in that case.
                if (nodeVM != null) {
                    return
                        nodeVM.Children.FirstOrDefault(
                            c => c.Type == ProgramTreeItemType.Step);
                }
            }

            // Reached for non-transition controllers, and for transitions whose grafcet node was
            // not found; the lookup then uses the controller's own POU id.
            return GetSelectedPouNodeByPouId(pouController.Pou.Id);
        }
    }
}
