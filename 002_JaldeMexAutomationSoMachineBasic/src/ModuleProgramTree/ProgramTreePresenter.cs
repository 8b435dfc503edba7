/*
 * Keeps the program tree's selection in step with the program workspace controller. Assigning
 * SelectedApplicationItem moves the PropertyChanged subscription from the old node to the new one,
 * switches the workspace's selected POU controller and rung to match the node, scrolls the view to
 * it, publishes a selection event and refreshes clipboard types. The fields hold the tree and
 * toolbox collections, the fixed tree nodes, the backing fields for the tree's commands, and
 * collections for multi-selected rungs, POUs and watch lists. State shared across the partial
 * class includes _programController and _lockPublishTreeSelection, which suppresses exactly one
 * selection publish.
 */
#region

using System;
using System.Collections.ObjectModel;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService.ICopyService
    {
        /// <summary>
        /// Holds the handlers for text-box edition mode changes that this class exposes as an
        /// ITextBoxEditionMode.
        /// </summary>
        private EventHandler<TextBoxEditionModeEventArgs> _textBoxEditionModeChanged;

        #region Node fields

        /// <summary>
        /// Readonly, so the collection bound through ApplicationItemsList is never replaced; only
        /// its contents change.
        /// </summary>
        private readonly ObservableCollection<ITreeNodeViewModel> _applicationItemsList;

        #endregion

        #region Toolbox nodes fields

        /// <summary>
        /// Readonly like the application list; exposed through ToolboxItemsList.
        /// </summary>
        private readonly ObservableCollection<ITreeNodeViewModel> _toolboxItemsList;

        private ITreeNodeViewModel _selectedToolboxItem;

        #endregion

        /// <summary>
        /// The selection setter reads TabItemType and publishes a selection event only when it is
        /// Ide.
        /// </summary>
        private TabItemTypeEnum _tabItemType;

        #region ApplicationItemsList

        public ObservableCollection<ITreeNodeViewModel> ApplicationItemsList
        {
            get { return _applicationItemsList; }
        }
        #endregion

        #region SelectedApplicationItem

        private ITreeNodeViewModel _selectedApplicationItem;

        public ITreeNodeViewModel SelectedApplicationItem
        {
            get { return _selectedApplicationItem; }
            set
            {
                // Reference inequality gates only the switching work; when the same node is
                // assigned again, the publishing and clipboard refresh below still run.
                if (_selectedApplicationItem != value)
                {
                    if (_selectedApplicationItem != null)
                    {
                        // These types must match the list used when subscribing below, so every +=
                        // on a node is paired with a -= when it is deselected.
                        if (_selectedApplicationItem.Type == ProgramTreeItemType.IecApplication ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.MastTask ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.FastTask ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.EventTask ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.Rung ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.StaticRung ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.Pou ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.StaticPou)
                        {
                            _selectedApplicationItem.PropertyChanged -= OnSelectedItemPropertyChanged;
                        }
                        // When moving to another node while a POU controller is selected, this
                        // works out whether the selected POU has to change.
                        if (_programController.SelectedPouController != null && value != null)
                        {
                            // Stays null for nodes that are neither POU nor rung nodes, and the
                            // current POU controller is then left selected.
                            Guid? selectedIlPouId = null;

                            var pouNode = value as PouTreeItemViewModel;
                            if (pouNode != null)
                            {
                                selectedIlPouId = pouNode.Id;
                            }
                            // A rung node contributes its parent POU's id; for example, clicking a
                            // rung of POU B while POU A is selected gives B's id, which differs
                            // from A and so triggers the switch.
                            var ladderPouNode = value as RungTreeItemViewModel;
                            if (ladderPouNode != null && ladderPouNode.IlLadderPou != null)
                            {
                                selectedIlPouId = ladderPouNode.IlLadderPou.Id;
                            }

                            // The controller is cleared only when the target POU differs from the
                            // one already selected.
                            if (_programController.SelectedPouController != null && selectedIlPouId != null && _programController.SelectedPouController.Pou.Id != selectedIlPouId)
                            {
                                // Before leaving the POU, its selected rung is cleared, and the
                                // code checks whether that clearing took effect.
                                var rungController = _programController.GetSelectedRungController();
                                if (rungController != null)
                                {
                                    ((IlLadderController)_programController.SelectedPouController).SelectedRung = null;
                                    // If the IL/Ladder controller kept its rung, the setter
                                    // returns early: the selection stays unchanged, and no event
                                    // or clipboard refresh follows.
                                    if (((IlLadderController) _programController.SelectedPouController).SelectedRung !=
                                        null)
                                    {
                                        return;
                                    }
                                }
                                // Cleared here so the POU controller is chosen afresh by the type
                                // checks further down.
                                _programController.SelectedPouController = null;
                            }
                        }
                    }

                    _selectedApplicationItem = value;
                    RaisePropertyChanged(() => SelectedApplicationItem);
                    // DisplayAssignFreePou depends on the selected node, so it is re-raised with
                    // every change.
                    RaisePropertyChanged(() => DisplayAssignFreePou);

                    if (_selectedApplicationItem != null)
                    {
                        if (_selectedApplicationItem.Type == ProgramTreeItemType.IecApplication ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.MastTask ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.FastTask ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.EventTask ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.Rung ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.StaticRung ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.Pou ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.StaticPou)
                        {
                            _selectedApplicationItem.PropertyChanged += OnSelectedItemPropertyChanged;
                        }
                        // Selecting a node outside the program types clears any previously
                        // selected data-configuration item.
                        if (!IsProgramType(_selectedApplicationItem.Type))
                        {
                            UnselectPreviousDataConfigItem();
                        }
                        // This list is broader than the subscription list: Grafcet, Step and user
                        // function nodes also select a POU controller, but only when the node is a
                        // PouTreeItemViewModel with a non-null Pou.
                        if (_selectedApplicationItem.Type == ProgramTreeItemType.IecApplication ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.MastTask ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.FastTask ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.EventTask ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.Pou ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.StaticPou ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.Grafcet ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.Step ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.UserFunctionPouItem ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.UserFunctionBlockPouItem)
                        {
                            var pouNode = _selectedApplicationItem as PouTreeItemViewModel;
                            if (pouNode != null && pouNode.Pou != null)
                            {
                                _programController.SelectedPouController = _programController.GetPouController(pouNode.Id);
                            }
                        }
                        // GrafcetTransitionRung is included here, though not in the subscription
                        // list, so transition rungs also select their parent POU and the rung.
                        if (_selectedApplicationItem.Type == ProgramTreeItemType.Rung ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.StaticRung ||
                            _selectedApplicationItem.Type == ProgramTreeItemType.GrafcetTransitionRung)
                        {
                            var rungNode = _selectedApplicationItem as RungTreeItemViewModel;
                            if (rungNode != null && rungNode.IlLadderPou != null)
                            {
                                // The parent POU's controller is selected first, because the rung
                                // controller is looked up inside it.
                                _programController.SelectedPouController = _programController.GetPouController(rungNode.IlLadderPou.Id);
                                // For controllers that are not IL/Ladder, the as-cast yields null
                                // and rung selection is skipped.
                                var ilLadderController = _programController.SelectedPouController as IlLadderController;
                                if (ilLadderController != null)
                                {
                                    ilLadderController.SelectedRung = ilLadderController.GetRungController(rungNode.Id);
                                }
                            }
                        }

                        // Scrolls the view only when the selection actually changed to a non-null
                        // node.
                        AttachedView.BringTreeItemIntoView(_selectedApplicationItem);
                    }
                }

                // Runs whether or not the value changed; a null selection publishes nothing.
                if (_selectedApplicationItem != null)
                {
                    var eventArgs = new ProgramTreeSelectionChangeEventArgs
                                    {
                                        ProgramTreeItemType = _selectedApplicationItem.Type,
                                        TreeItemName = _selectedApplicationItem.Name,
                                        SectionId = _selectedApplicationItem.HelpSection
                                    };

                    // Only IL/Ladder rungs get ParentName; GrafcetTransitionRung nodes leave it
                    // unset.
                    if (_selectedApplicationItem.Type == ProgramTreeItemType.Rung ||
                        _selectedApplicationItem.Type == ProgramTreeItemType.StaticRung)
                    {
                        var rungNode = _selectedApplicationItem as RungTreeItemViewModel;
                        if (rungNode != null && rungNode.IlLadderPou != null)
                        {
                            eventArgs.ParentName = rungNode.IlLadderPou.Name;
                        }
                    }

                    // The lock swallows one publish and then resets itself, so the next selection
                    // publishes again.
                    if (_lockPublishTreeSelection)
                    {
                        _lockPublishTreeSelection = false;
                    }
                    else
                    {
                        // Selections made on tabs other than Ide are not published.
                        if (TabItemType == TabItemTypeEnum.Ide)
                            PresenterHelper.Publish<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(
                                eventArgs);
                    }
                }

                // Always runs, also for a null selection and for reassigning the same node, so
                // clipboard types follow the current node.
                RefreshClipboardTypes();
            }
        }

        #endregion

        #region ToolboxItemsList

        public ObservableCollection<ITreeNodeViewModel> ToolboxItemsList
        {
            get { return _toolboxItemsList; }
        }
        #endregion

        #region Node fields

        /// <summary>
        /// Readonly references to the fixed nodes of the tree; the language forbids reassigning
        /// them after construction.
        /// </summary>
        private readonly ITreeNodeViewModel _cpuBehavior;
        // Specialized Tasks
        private readonly ITreeNodeViewModel _taskMast;
        private readonly ITreeNodeViewModel _taskFast;
        private readonly ITreeNodeViewModel _taskEvent;
        private readonly ITreeNodeViewModel _taskFree;
        // Programs and Functions
        private readonly ITreeNodeViewModel _taskUserFunctionPous;
        private readonly ITreeNodeViewModel _taskUserFunctionBlockPous;
        // Tools
        private readonly ITreeNodeViewModel _toolsUserFunctionBlockPous;
        private readonly ITreeNodeViewModel _watchListsNode;
        private readonly ITreeNodeViewModel _simpleObjects;
        private readonly ITreeNodeViewModel _functionBlocks;
        private readonly ITreeNodeViewModel _ptoObjects;
        private readonly ITreeNodeViewModel _driveObjects;
        private readonly ITreeNodeViewModel _comObjects;
        private readonly ITreeNodeViewModel _inputOutputObjects;
        private readonly ITreeNodeViewModel _networkObjects;
        private readonly ITreeNodeViewModel _crossReferences;
        private readonly ITreeNodeViewModel _symbols;
        private readonly ITreeNodeViewModel _memoryConsumption;
        private readonly ITreeNodeViewModel _systemObjects;

        /// <summary>
        /// The workspace controller whose SelectedPouController, and through it the selected rung,
        /// the selection setter reads and rewrites.
        /// </summary>
        private readonly IProgramWorkspaceController _programController;

        #region Toolbox commands fields

        /// <summary>
        /// Backing fields for the commands that the tree and toolbox bind to.
        /// </summary>
        private ICommand _addNewPouCommand;
        private ICommand _addPouToTaskMastCommand;
        private ICommand _addPouToTaskFreeCommand;
        private ICommand _addPouToEventOrFastCommand;
        private ICommand _insertPouCommand;
        private ICommand _renamePouCommand;
        private ICommand _deleteSelectedPousCommand;
        private ICommand _copySelectedPousCommand;
        private ICommand _pastePousToMastCommand;
        private ICommand _pastePousToEventOrFastCommand;
        private ICommand _pasteFreePousCommand;
        private ICommand _pastePousToUdfCommand;
        private ICommand _pastePousToUdfbCommand;
        private ICommand _pastePousAboveSelectedPouCommand;
        private ICommand _cutSelectedPousCommand;
        private ICommand _assignFreePouCommand;
        private ICommand _unassignFreePouCommand;
        private ICommand _addGrafcetPouCommand;
        private ICommand _insertGrafcetCommand;
        private ICommand _addNewRungCommand;
        private ICommand _insertRungCommand;
        private ICommand _renameRungCommand;
        private ICommand _deleteSelectedRungsCommand;
        private ICommand _copySelectedRungsCommand;
        private ICommand _pasteRungsCommand;
        private ICommand _pasteRungsAboveSelectedRungCommand;
        private ICommand _cutSelectedRungsCommand;

        /// <summary>
        /// Backing fields for POU export and import commands, for both the selected POUs and all
        /// POUs.
        /// </summary>
        private ICommand _exportSelectedPousCommand;
        private ICommand _exportAllPousCommand;
        private ICommand _importSelectedPousCommand;
        private ICommand _importAllPousCommand;

        /// <summary>
        /// Backing fields for reordering the selected items.
        /// </summary>
        private ICommand _moveSelectedItemsUpCommand;
        private ICommand _moveSelectedItemsDownCommand;

        /// <summary>
        /// Backing fields for expanding or collapsing a node together with its sub-nodes.
        /// </summary>
        private ICommand _showCurrentAndSubNodesCommand;
        private ICommand _collapseCurrentAndSubNodesCommand;

        /// <summary>
        /// Backing fields for the watch-list commands, including copy, paste and cut.
        /// </summary>
        private ICommand _addNewWatchListCommand;
        private ICommand _renameWatchListCommand;
        private ICommand _deleteSelectedWatchListCommand;
        private ICommand _exportSelectedWatchListsCommand;
        private ICommand _exportAllWatchListsCommand;
        private ICommand _importSelectedWatchListsCommand;
        private ICommand _importAllWatchListsCommand;
        private ICommand _copySelectedWatchListsCommand;
        private ICommand _pasteWatchListsCommand;
        private ICommand _cutSelectedWatchListsCommand;
        private ICommand _extractWatchListViewCommand;
        private ICommand _closeAllWatchListViewsCommand;
        private ICommand _addRungObjectsToWatchList;

        /// <summary>
        /// Backing fields for creating and pasting user functions and user function blocks.
        /// </summary>
        private ICommand _addNewUserFunctionPouCommand;
        private ICommand _pasteUserFunctionPouCommand;
        private ICommand _addNewUserFunctionPouInTaskCommand;
        private ICommand _addNewUserFunctionBlockCommand;
        private ICommand _pasteUserFunctionBlockCommand;
        private ICommand _addNewUserFunctionBlockInTaskCommand;


        #endregion

        /// <summary>
        /// When true, the next selection change skips publishing its event and clears this flag.
        /// </summary>
        private bool _lockPublishTreeSelection = false;

        #endregion

        #region SelectedRung

        /// <summary>
        /// The single focused rung, kept apart from the collection of sub-selected rungs.
        /// </summary>
        private RungController _selectedRung;
        /// <summary>
        /// Readonly, so the sub-selection collection is emptied or refilled rather than replaced.
        /// </summary>
        private readonly ObservableCollection<RungController> _subSelectedRungs;

        #endregion

        #region SelectedPou

        /// <summary>
        /// The focused POU, kept apart from the collection of sub-selected POUs.
        /// </summary>
        private PouController _selectedPou;
        private readonly ObservableCollection<PouController> _subSelectedPous;

        #endregion

        #region WatchList

        /// <summary>
        /// The focused watch list and, below it, the collection of watch lists selected alongside
        /// it.
        /// </summary>
        private WatchListViewModel _selectedWatchListViewModel;
        private readonly ObservableCollection<WatchListViewModel> _subSelectedWatchLists;

        #endregion
    }
}
