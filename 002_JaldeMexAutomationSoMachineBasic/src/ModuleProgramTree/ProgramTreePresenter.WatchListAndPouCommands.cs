/*
 * Builds the program tree's selection handling and the context-menu commands for watch lists and
 * POUs. Assigning SelectedToolboxItem raises change notification, keeps the watch list
 * controller's selection in step, and publishes a tree selection event, but only on the data
 * configuration tab and only when the one-shot publish lock is not set. Changing TabItemType calls
 * RefreshSelectedTreeItem(true). Every command is a lazily built RelayCommand whose can-execute
 * test combines the type of the selected node with a helper check. Watch list commands test
 * _selectedToolboxItem, and POU commands test _selectedApplicationItem. The insert commands are
 * also refused while any selected IL/Ladder controller has a rung that is initializing template
 * function blocks.
 */
using System;
using System.Linq;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using RelayCommand = JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand;
using ManagementLevel = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        #region selected item stuff

        /// <summary>
        /// Tree node currently selected in the toolbox tree. The setter stores and notifies only
        /// when a different reference is assigned, but the watch list resync and event publishing
        /// further down run on every non-null assignment, even when the same node is assigned
        /// again.
        /// </summary>
        public ProgramTreeView.ITreeNodeViewModel SelectedToolboxItem
        {
            get
            {
                return _selectedToolboxItem;
            }
            set
            {
                // Reference comparison, so assigning the same node skips notification and the
                // data-config unselect. Assigning null still stores it and raises notification,
                // but skips UnselectPreviousDataConfigItem because of the null check.
                if (!ReferenceEquals(_selectedToolboxItem, value))
                {
                    _selectedToolboxItem = value;
                    RaisePropertyChanged("SelectedToolboxItem");

                    // Program-type nodes keep the previous data configuration selection; any other
                    // node type clears it.
                    if (_selectedToolboxItem != null && !IsProgramType(_selectedToolboxItem.Type))
                    {
                        UnselectPreviousDataConfigItem();
                    }
                }

                // This block sits outside the change check on purpose. Reassigning the node that
                // is already selected must still reselect its watch list and may republish the
                // selection event.
                if (_selectedToolboxItem != null)
                {
                    // ID 148 - In the watch list node, the history element has been deleted in the information panel, the history editor is shown again.
                    // we have to select again the watch list
                    if (_selectedToolboxItem.Type == ProgramTreeItemType.WatchList)
                    {
                        // Nodes typed WatchList that are not WatchListTreeItemViewModel instances
                        // are skipped, so the controller's selection stays as it was.
                        WatchListTreeItemViewModel watchListTreeItemViewModel = _selectedToolboxItem as WatchListTreeItemViewModel;
                        if (watchListTreeItemViewModel != null)
                        {
                            // The controller's selection is looked up by the watch list Id, so it
                            // follows the watch list entity rather than the tree node object.
                            _programController.WatchListController.SelectedWatchList = _programController.WatchListController.GetWatchListViewModel(watchListTreeItemViewModel.WatchList.Id);
                        }
                    }

                    // The event arguments copy the node type, its name and its help section, so
                    // subscribers never need a reference to the tree node.
                    var selectionChangeEventArgs = new ProgramTreeSelectionChangeEventArgs
                    {
                        ProgramTreeItemType = _selectedToolboxItem.Type,
                        TreeItemName = _selectedToolboxItem.Name,
                        SectionId = _selectedToolboxItem.HelpSection
                    };

                    // The lock covers exactly one non-null assignment and is cleared as it is
                    // consumed. Assigning null does not consume it, because this branch is only
                    // reached when the item is non-null. The watch list resync above has already
                    // happened when the early return skips publishing.
                    if (_lockPublishTreeSelection)
                    {
                        // _lockPublishTreeSelection allows to modify GrafcetEditorControl.SelectionSfcElements without publishing ProgramTreeSelectionChangeEvent
                        _lockPublishTreeSelection = false;
                        return;
                    }

                    // On other tabs the selection is stored but no ProgramTreeSelectionChangeEvent
                    // is published.
                    if (TabItemType == TabItemTypeEnum.DataConfiguration)
                    {
                        PresenterHelper.Publish<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(selectionChangeEventArgs);
                    }
                }
            }
        }

        #endregion

        #region multi tab properties

        /// <summary>
        /// Which tab the tree serves. It decides whether selection changes are published.
        /// </summary>
        public TabItemTypeEnum TabItemType
        {
            get
            {
                return _tabItemType;
            }
            set
            {
                // An equal value does nothing, so RefreshSelectedTreeItem runs only on a real tab
                // change.
                if (value != _tabItemType)
                {
                    _tabItemType = value;
                    RaisePropertyChanged("TabItemType");
                    RefreshSelectedTreeItem(true);
                }
            }
        }

        #endregion

        #region Boolean Commands for Tree Binding

        /// <summary>
        /// True only when the selected application node is a fast task node or an event
        /// configuration node, the two node types that AddPouToEventOrFastCommand accepts.
        /// </summary>
        public bool DisplayAssignFreePou
        {
            get
            {
                return _selectedApplicationItem != null &&
                       (_selectedApplicationItem.Type == ProgramTreeItemType.PouFastId ||
                        _selectedApplicationItem.Type == ProgramTreeItemType.PouEventConfigTypeId);
            }
        }

        /// <summary>
        /// Calls GrafcetInClipboard on every read, so the value is not cached between reads.
        /// </summary>
        public bool GrafcetPouInClipboard
        {
            get
            {
                return GrafcetInClipboard();
            }
        }

        /// <summary>
        /// Calls UserFunctionInClipboard on every read, in the same way as GrafcetPouInClipboard.
        /// </summary>
        public bool UserFunctionPouInClipboard
        {
            get
            {
                return UserFunctionInClipboard();
            }
        }

        #endregion

        #region Watch List Commands

        /// <summary>
        /// Gets the add new watch list command.
        /// </summary>
        public ICommand AddNewWatchListCommand
        {
            // The first read creates the RelayCommand and stores it in its backing field, and
            // later reads return that same instance. Every command below follows this pattern.
            // This command is enabled only on the watch list root node, and only when
            // AddNewWatchListCommandCanExecute agrees.
            get
            {
                return _addNewWatchListCommand ??
                       (_addNewWatchListCommand = new RelayCommand(AddNewWatchListCommandExecute, () =>
                           _selectedToolboxItem != null &&
                           _selectedToolboxItem.Type == ProgramTreeItemType.WatchListRootNode &&
                           AddNewWatchListCommandCanExecute()));
            }
        }

        /// <summary>
        /// Gets the rename watch list command.
        /// </summary>
        public ICommand RenameWatchListCommand
        {
            get
            {
                // Executing only switches the node into renaming mode; the actual rename happens
                // through the node's edit box. The node must be a watch list, be editable, and the
                // project must pass IsNotProtected. The execute delegate reads
                // _selectedToolboxItem without a null check, so it depends on the can-execute
                // guard having required a selected node.
                return _renameWatchListCommand ??
                   (_renameWatchListCommand = new RelayCommand(() => { _selectedToolboxItem.RenamingMode = true; }, () => _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchList && _selectedToolboxItem.IsEditable && IsNotProtected));
            }
        }

        /// <summary>
        /// Gets the delete watch list command.
        /// </summary>
        public ICommand DeleteSelectedWatchListCommand
        {
            get
            {
                // Enabled on a single watch list node. The node-type test runs before
                // DeleteSelectedWatchListCommandCanExecute, so the helper is evaluated only when a
                // watch list node is selected.
                return _deleteSelectedWatchListCommand ??
                       (_deleteSelectedWatchListCommand = new RelayCommand(DeleteSelectedWatchListCommandExecute, () =>
                           _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchList &&
                           DeleteSelectedWatchListCommandCanExecute()));
            }
        }

        /// <summary>
        /// Gets the copy selected watch lists command.
        /// </summary>
        public ICommand CopySelectedWatchListsCommand
        {
            get
            {
                // Copy and cut use the same guard shape: a watch list node must be selected, and
                // then the respective helper decides.
                return _copySelectedWatchListsCommand ??
                       (_copySelectedWatchListsCommand = new RelayCommand(CopySelectedWatchListsCommandExecute, () =>
                           _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchList &&
                           CopySelectedWatchListsCommandCanExecute()));
            }
        }

        /// <summary>
        /// Gets the cut selected watch lists command.
        /// </summary>
        public ICommand CutSelectedWatchListsCommand
        {
            get
            {
                // Cut mirrors copy. Only the helper, CutSelectedWatchListsCommandCanExecute,
                // differs.
                return _cutSelectedWatchListsCommand ??
                       (_cutSelectedWatchListsCommand = new RelayCommand(CutSelectedWatchListsCommandExecute, () =>
                           _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchList &&
                           CutSelectedWatchListsCommandCanExecute()));
            }
        }

        /// <summary>
        /// Gets the paste watch list command.
        /// </summary>
        public ICommand PasteWatchListCommand
        {
            get
            {
                // Unlike the other watch list commands, this guard has no node-type test. Whether
                // paste is possible, and on which node, is decided entirely by
                // PasteWatchListCanExecute.
                return _pasteWatchListsCommand ??
                       (_pasteWatchListsCommand = new RelayCommand(PasteWatchListExecute, PasteWatchListCanExecute));
            }
        }

        /// <summary>
        /// Gets the export selected watch lists command.
        /// </summary>
        public ICommand ExportSelectedWatchListsCommand
        {
            get
            {
                // Export of the selected list requires a watch list node, while export of all
                // lists requires the root node.
                return _exportSelectedWatchListsCommand ??
                       (_exportSelectedWatchListsCommand = new RelayCommand(ExportSelectedWatchListsExecute, () =>
                           _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchList &&
                           ExportSelectedWatchListsCanExecute()));
            }
        }

        /// <summary>
        /// Gets the export all watch lists command.
        /// </summary>
        public ICommand ExportAllWatchListsCommand
        {
            get
            {
                // The HasChildren test disables export on an empty root, whatever
                // ExportAllWatchListsCommandCanExecute would return.
                return _exportAllWatchListsCommand ??
                       (_exportAllWatchListsCommand = new RelayCommand(ExportAllWatchListsCommandExecute, () =>
                           _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchListRootNode &&
                           _selectedToolboxItem.HasChildren &&
                           ExportAllWatchListsCommandCanExecute()));
            }
        }

        /// <summary>
        /// Gets the import selected watch lists command.
        /// </summary>
        public ICommand ImportSelectedWatchListsCommand
        {
            get
            {
                // Import into the selected list is offered on a watch list node.
                return _importSelectedWatchListsCommand ??
                       (_importSelectedWatchListsCommand = new RelayCommand(ImportSelectedWatchListsExecute, () =>
                           _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchList &&
                           ImportSelectedWatchListsCanExecute()));
            }
        }

        /// <summary>
        /// Gets the import all watch lists command.
        /// </summary>
        public ICommand ImportAllWatchListsCommand
        {
            get
            {
                // Unlike export all, there is no HasChildren test, so importing is allowed on a
                // root with no watch lists yet.
                return _importAllWatchListsCommand ??
                       (_importAllWatchListsCommand = new RelayCommand(ImportAllWatchListsExecute, () =>
                           _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchListRootNode &&
                           ImportAllWatchListsCanExecute()));
            }
        }

        /// <summary>
        /// Gets the extract watch list view command.
        /// </summary>
        public ICommand ExtractWatchListViewCommand
        {
            get
            {
                // Enabled on a single watch list node once
                // ExtractSelectedWatchListCommandCanExecute agrees.
                return _extractWatchListViewCommand ??
                       (_extractWatchListViewCommand = new RelayCommand(ExtractSelectedWatchListCommandExecute, () =>
                           _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchList &&
                           ExtractSelectedWatchListCommandCanExecute()));
            }
        }

        /// <summary>
        /// Gets the close all watch list views command.
        /// </summary>
        public ICommand CloseAllWatchListViewsCommand
        {
            get
            {
                // Both the work and the check are delegated to the attached view. The guard tests
                // AttachedView for null and the execute delegate does not, so execution relies on
                // the guard having passed.
                return _closeAllWatchListViewsCommand ??
                       (_closeAllWatchListViewsCommand = new RelayCommand(() => AttachedView.CloseAllWatchListViews(),
                           () =>
                               _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchListRootNode &&
                               AttachedView != null && AttachedView.CanCloseAllWatchListViews()));
            }
        }

        #endregion

        #region Pou

        /// <summary>
        /// The helper is evaluated first on every query, before the selection is checked, and the
        /// command is enabled only on the user function folder node.
        /// </summary>
        public ICommand AddNewUserFunctionPouInTaskCommand
        {
            get
            {
                return _addNewUserFunctionPouInTaskCommand ??
                       (_addNewUserFunctionPouInTaskCommand = new RelayCommand(AddNewUserFunctionCommandExecute, () =>
                           AddNewUserFunctionCommandCanExecute() && _selectedApplicationItem != null &&
                           _selectedApplicationItem.Type == ProgramTreeItemType.UserFunctionPouFolderId));
            }
        }

        /// <summary>
        /// Same pattern as the user function command, but the folder must be the user function
        /// block folder.
        /// </summary>
        public ICommand AddNewUserFunctionBlockInTaskCommand
        {
            get
            {
                return _addNewUserFunctionBlockInTaskCommand ??
                       (_addNewUserFunctionBlockInTaskCommand = new RelayCommand(AddNewUserFunctionBlockCommandExecute, () =>
                           AddNewUserFunctionBlockCommandCanExecute() && _selectedApplicationItem != null &&
                           _selectedApplicationItem.Type == ProgramTreeItemType.UserFunctionBlockPouFolderId));
            }
        }

        /// <summary>
        /// Gets the add new POU command.
        /// </summary>
        public ICommand AddNewPouCommand
        {
            get
            {
                // This is the only add command enabled with no application node selected at all;
                // otherwise the MAST node must be selected. It shares its execute method with
                // AddPouToTaskMastCommand.
                return _addNewPouCommand ??
                       (_addNewPouCommand = new RelayCommand(AddNewPouCommandExecute, () =>
                           AddNewPouCommandCanExecute() &&
                           (_selectedApplicationItem == null || _selectedApplicationItem.Type == ProgramTreeItemType.PouMastId)));
            }
        }

        /// <summary>
        /// Gets the add new POU to a task MAST command.
        /// </summary>
        public ICommand AddPouToTaskMastCommand
        {
            get
            {
                // Same execute as AddNewPouCommand, but it requires the MAST node to be selected
                // explicitly and checks the selection before calling the helper.
                return _addPouToTaskMastCommand
                       ?? (_addPouToTaskMastCommand =
                           new RelayCommand(AddNewPouCommandExecute,
                               () => _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.PouMastId && AddNewPouCommandCanExecute()));
            }
        }

        /// <summary>
        /// Gets the add new grafcet POU command.
        /// </summary>
        public ICommand AddGrafcetPouCommand
        {
            get
            {
                return _addGrafcetPouCommand
                       ?? (_addGrafcetPouCommand = new RelayCommand(AddNewGrafcetPouCommandExecute,
                           AddGrafcetPouCommandCanExecute));
            }
        }

        /// <summary>
        /// Grafcet POUs are added only under the MAST node, once AddNewGrafcetPouCommandCanExecute
        /// agrees.
        /// </summary>
        private bool AddGrafcetPouCommandCanExecute()
        {
            return _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.PouMastId &&
                AddNewGrafcetPouCommandCanExecute();
        }

        /// <summary>
        /// Gets the add POU to a task in FREE command.
        /// </summary>
        public ICommand AddPouToTaskFreeCommand
        {
            get
            {
                // Enabled only on the FREE main node, with AddNewFreePouCommandCanExecute deciding
                // the rest.
                return _addPouToTaskFreeCommand
                    ?? (_addPouToTaskFreeCommand =
                        new RelayCommand(AddNewFreePouCommandExecute,
                            () => _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.PouFreeMainId && AddNewFreePouCommandCanExecute()));
            }
        }

        /// <summary>
        /// Gets the add POU to an event or fast task command.
        /// </summary>
        public ICommand AddPouToEventOrFastCommand
        {
            get
            {
                // Execute passes the node's event address when the node is an
                // EventNodeTreeItemViewModel, and null otherwise. The second argument is true only
                // for the fast task node. For example, a fast node that is not an
                // EventNodeTreeItemViewModel produces the call (null, true).
                return _addPouToEventOrFastCommand
                    ?? (_addPouToEventOrFastCommand =
                        new RelayCommand(() =>
                            {
                                // The type is tested again here, so invoking the command while
                                // another node type is selected does nothing instead of adding a
                                // POU.
                                if (_selectedApplicationItem.Type == ProgramTreeItemType.PouEventConfigTypeId
                                    || _selectedApplicationItem.Type == ProgramTreeItemType.PouFastId)
                                {
                                    var events = _selectedApplicationItem as EventNodeTreeItemViewModel;
                                    var eventaddress = events != null ? events.EventAddress : null;
                                    AddNewFreePouToEventOrFastCommandExecute(eventaddress, _selectedApplicationItem.Type == ProgramTreeItemType.PouFastId);
                                }
                            },
                                AddNewFreePouToEventOrFastCommandCanExecute));
            }
        }

        /// <summary>
        /// Gets the insert POU command (insert a POU before the item selected)
        /// </summary>
        public ICommand InsertPouCommand
        {
            get
            {
                return _insertPouCommand
                       ?? (_insertPouCommand = new RelayCommand(InsertPouCommandExecute, InsertPouCommandCanExecute));
            }
        }

        /// <summary>
        /// Insertion requires exactly one sub-selected POU and a selected node that is one of four
        /// POU item types. The parent folder of that node decides which add helper governs. For
        /// example, an item under MAST must pass both
        /// PouCanBeInsertedAboveItem(typeof(IlLadderPou), item) and AddNewPouCommandCanExecute,
        /// while an item under FREE or under an event configuration node needs only
        /// AddNewFreePouCommandCanExecute.
        /// </summary>
        private bool InsertPouCommandCanExecute()
        {
            // Do not allow insertion during initialization of template function blocks
            if (_programController.SelectedPouControllers.OfType<IlLadderController>().Any(controller => controller.Rungs.Any(r => r.IsInitTemplateFunctionBlocks)))
            {
                return false;
            }

            // The count test is not "at least one": a multi-selection of POUs disables insertion.
            if (_selectedApplicationItem != null && _subSelectedPous.Count == 1)
            {
                if (_selectedApplicationItem.Type == ProgramTreeItemType.PouItemId
                    || _selectedApplicationItem.Type == ProgramTreeItemType.PouItemFbId
                    || _selectedApplicationItem.Type == ProgramTreeItemType.UserFunctionPouItemId
                    || _selectedApplicationItem.Type == ProgramTreeItemType.UserFunctionBlockPouItemId)
                {
                    // Parent.Type is read without a null check, so each of these item types is
                    // assumed to always have a parent node.
                    if ((_selectedApplicationItem.Parent.Type == ProgramTreeItemType.PouFreeMainId && AddNewFreePouCommandCanExecute())
                        || (_selectedApplicationItem.Parent.Type == ProgramTreeItemType.PouMastId && PouCanBeInsertedAboveItem(typeof(IlLadderPou), _selectedApplicationItem) && AddNewPouCommandCanExecute())
                        || (_selectedApplicationItem.Parent.Type == ProgramTreeItemType.UserFunctionPouFolderId && AddNewUserFunctionCommandCanExecute())
                        || (_selectedApplicationItem.Parent.Type == ProgramTreeItemType.UserFunctionBlockPouFolderId && AddNewUserFunctionBlockCommandCanExecute())
                        || (_selectedApplicationItem.Parent.Type == ProgramTreeItemType.PouEventConfigTypeId && AddNewFreePouCommandCanExecute()))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Adds a new IL/Ladder POU to the list that matches the parent folder. As the index it
        /// passes the position of the POU held by the selected POU controller, not the tree node
        /// itself. For example, if the selected MAST POU sits at position 2 in MastPous,
        /// AddNewMastPou receives 2.
        /// </summary>
        public void InsertPouCommandExecute()
        {
            switch (_selectedApplicationItem.Parent.Type)
            {
                case ProgramTreeItemType.PouMastId:
                    // The MAST branch uses the POU without a cast, while the other branches cast
                    // it with `as` to the type their list holds.
                    var mastPou = _programController.SelectedPouController.Pou;
                    _programController.AddNewMastPou(LanguageType.IlLadder,
                        CurrentProject.SoftwareConfiguration.MastPous.IndexOf(mastPou));
                    break;
                case ProgramTreeItemType.PouFreeMainId:
                    // The same insert-at-position logic applied to FreePous.
                    var freePou = _programController.SelectedPouController.Pou as FreePou;
                    _programController.AddNewFreePou(LanguageType.IlLadder,
                        CurrentProject.SoftwareConfiguration.FreePous.IndexOf(freePou));
                    break;
                case ProgramTreeItemType.UserFunctionPouFolderId:
                    // The same insert-at-position logic applied to UserFunctionPous.
                    var userFunction = _programController.SelectedPouController.Pou as UserFunctionPou;
                    _programController.AddNewUserFunctionPou(LanguageType.IlLadder,
                        CurrentProject.SoftwareConfiguration.UserFunctionPous.IndexOf(userFunction));
                    break;
                case ProgramTreeItemType.UserFunctionBlockPouFolderId:
                    // The same insert-at-position logic applied to UserFunctionBlockPous.
                    var userFunctionBlock = _programController.SelectedPouController.Pou as UserFunctionBlockPou;
                    _programController.AddNewUserFunctionBlockPou(LanguageType.IlLadder,
                        CurrentProject.SoftwareConfiguration.UserFunctionBlockPous.IndexOf(userFunctionBlock));
                    break;
                // Parent types not listed here fall through without adding anything.
                default:
                    break;
            }
        }

        /// <summary>
        /// Grafcet counterpart of InsertPouCommand; both apply the same template function block
        /// check.
        /// </summary>
        public ICommand InsertGrafcetCommand
        {
            get
            {
                return _insertGrafcetCommand
                       ?? (_insertGrafcetCommand = new RelayCommand(InsertGrafcetCommandExecute, InsertGrafcetCommandCanExecute));
            }
        }

        /// <summary>
        /// The guards are stricter than for an IL/Ladder insert. The project's management level
        /// must support Grafcet POUs, and only plain and function block POU items qualify, not user
        /// function items. Placement is checked with typeof(GrafcetPou) instead of
        /// typeof(IlLadderPou). The parent type is never examined here; PouCanBeInsertedAboveItem
        /// and AddNewPouCommandCanExecute decide the rest.
        /// </summary>
        private bool InsertGrafcetCommandCanExecute()
        {
            // Do not allow insertion during initialization of template function blocks
            if (_programController.SelectedPouControllers.OfType<IlLadderController>().Any(controller => controller.Rungs.Any(r => r.IsInitTemplateFunctionBlocks)))
            {
                return false;
            }

            // The cheap management level test comes first, so on levels without Grafcet support
            // the selection is never inspected.
            if (ManagementLevel.Supports.SupportsGrafcetPous(CurrentProject.ManagementLevel)
                && _selectedApplicationItem != null && _subSelectedPous.Count == 1)
            {
                if (_selectedApplicationItem.Type == ProgramTreeItemType.PouItemId
                    || _selectedApplicationItem.Type == ProgramTreeItemType.PouItemFbId)
                {
                    if (PouCanBeInsertedAboveItem(typeof(GrafcetPou), _selectedApplicationItem))
                    {
                        return AddNewPouCommandCanExecute();
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Gets the move selected items up command.
        /// </summary>
        public ICommand MoveSelectedItemsUpCommand
        {
            get
            {
                // The offset -1 moves items up and +1 moves them down. The same value goes to both
                // the execute and the can-execute methods, so each direction can be enabled
                // separately, for example up disabled on the first item while down stays
                // available.
                return _moveSelectedItemsUpCommand ??
                       (_moveSelectedItemsUpCommand = new RelayCommand(() => MoveSelectedItemsCommandExecute(-1), () => MoveSelectedItemsCommandCanExecute(-1)));
            }
        }

        /// <summary>
        /// Gets the move selected items down command.
        /// </summary>
        public ICommand MoveSelectedItemsDownCommand
        {
            get
            {
                return _moveSelectedItemsDownCommand ??
                       (_moveSelectedItemsDownCommand = new RelayCommand(() => MoveSelectedItemsCommandExecute(1), () => MoveSelectedItemsCommandCanExecute(1)));
            }
        }

        #endregion
    }
}
