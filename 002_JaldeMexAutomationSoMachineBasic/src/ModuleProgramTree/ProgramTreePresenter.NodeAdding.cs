/*
 * Creates and maintains the program tree's view-model nodes for watch lists, ladder POUs, user
 * functions, user function blocks and Grafcet steps, and decides where a new POU may be inserted.
 * Most Add methods build a tree item for a controller and insert it at the slot given by the POU's
 * one-based PouIndex. They then add one child node per rung through AddIlLadderRungNode and
 * subscribe to the rung collection, so later edits reach OnRungsCollectionChanged. AddGrafcetNode
 * nests this: it adds a transitions section, then a step or transition node for each element
 * controller. The remaining helpers clear stale selections and route move commands to the POU or
 * rung move handlers based on the selected item's type.
 */
using System;
using System.Linq;

using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunctionBlock;


using MenuItemString = JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;

using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        /// <summary>
        /// Returns true when a POU of pouToInsertType may be placed above item. The item must be a
        /// program or Grafcet POU under the program list, a user function block under its list, or
        /// a user function under its list. The item's own POU is checked first: a matching kind
        /// allows insertion. A Grafcet is also allowed anywhere when no Grafcet exists yet in
        /// MastPous. If that fails, the previous sibling is checked, so a POU can sit just below a
        /// block of its own kind. Example: inserting a Grafcet above a ladder POU that follows an
        /// existing Grafcet fails the first test, finds a Grafcet as the previous sibling and
        /// returns true.
        /// </summary>
        private bool PouCanBeInsertedAboveItem(Type pouToInsertType, ITreeNodeViewModel item)
        {
            // A parentless or null item can never take an insertion, so it falls through to false.
            if (item != null && item.Parent != null)
            {
                // && binds tighter than ||, so each item type is paired with its own list type.
                if ((item.Type == ProgramTreeItemType.PouIlLadderProgram ||
                    item.Type == ProgramTreeItemType.PouGrafcetProgram)
                    && item.Parent.Type == ProgramTreeItemType.PouProgramListIlLadderProgram
                    ||
                    (item.Type == ProgramTreeItemType.TaskUserFunctionBlockPou &&
                    item.Parent.Type == ProgramTreeItemType.TaskUserFunctionBlockPouList
                    ||
                    item.Type == ProgramTreeItemType.UserFunctionPou &&
                    item.Parent.Type == ProgramTreeItemType.UserFunctionPouList))
                {

                    var parent = item as PouTreeItemViewModel;
                    if (parent != null)
                    {
                        if (pouToInsertType == typeof(GrafcetPou))
                        {
                            var grafcetPou = parent.Pou as GrafcetPou;

                            // A Grafcet goes above another Grafcet, or anywhere while the MAST
                            // task holds no Grafcet yet.
                            if (grafcetPou != null ||
                                !CurrentProject.SoftwareConfiguration.MastPous.Any(p => p is GrafcetPou))
                            {
                                return true;
                            }
                        }

                        else if (pouToInsertType == typeof(UserFunctionBlockPou))
                        {
                            var udfbPou = parent.Pou as UserFunctionBlockPou;

                            if (udfbPou != null)
                            {
                                return true;
                            }
                        }

                        else if (pouToInsertType == typeof(UserFunctionPou))
                        {
                            var udfPou = parent.Pou as UserFunctionPou;

                            if (udfPou != null)
                            {
                                return true;
                            }
                        }

                        else if (pouToInsertType == typeof(IlLadderPou))
                        {
                            var pouToInsert = parent.Pou as IlLadderPou;

                            if (pouToInsert != null)
                            {
                                // Ladder insertion is refused whenever any selected ladder
                                // controller has a rung flagged IsInitTemplateFunctionBlocks. This
                                // check returns false outright and skips the previous-sibling
                                // check below.
                                if (_programController.SelectedPouControllers.OfType<IlLadderController>().Any(
                                    controller =>
                                    controller.Rungs.Any(r => r.IsInitTemplateFunctionBlocks)))
                                {
                                    return false;
                                }

                                return true;
                            }
                        }
                    }

                    // IndexOf yields -1 when item is not among its parent's children, and then
                    // neither branch applies and the result is false.
                    var index = item.Parent.Children.IndexOf(item);

                    if (index > 0)
                    {
                        var previousPou = item.Parent.Children[index - 1] as PouTreeItemViewModel;

                        if (previousPou != null)
                        {
                            if (pouToInsertType == typeof(GrafcetPou))
                            {
                                var grafcetPou = previousPou.Pou as GrafcetPou;

                                if (grafcetPou != null)
                                {
                                    return true;
                                }
                            }

                            else if (pouToInsertType == typeof(UserFunctionBlockPou))
                            {
                                var udfbPou = previousPou.Pou as UserFunctionBlockPou;

                                if (udfbPou != null)
                                {
                                    return true;
                                }
                            }

                            else if (pouToInsertType == typeof(UserFunctionPou))
                            {
                                var udfPou = previousPou.Pou as UserFunctionPou;

                                if (udfPou != null)
                                {
                                    return true;
                                }
                            }

                            else if (pouToInsertType == typeof(IlLadderPou))
                            {
                                var pouToInsert = previousPou.Pou as IlLadderPou;

                                if (pouToInsert != null)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                    else if (index == 0 && pouToInsertType == typeof(IlLadderPou))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Clears IsSelected on every toolbox item and its descendants except _selectedToolboxItem.
        /// In the application list it does the same but leaves program-type items selected, so a
        /// selection of POUs or rungs survives.
        /// </summary>
        private void UnselectPreviousDataConfigItem()
        {
            foreach (var item in _toolboxItemsList)
            {
                if (item != _selectedToolboxItem && item.IsSelected)
                {
                    item.IsSelected = false;
                }

                foreach (var childItem in item.GetAllChildren())
                {
                    if (childItem != _selectedToolboxItem && childItem.IsSelected)
                    {
                        childItem.IsSelected = false;
                    }
                }
            }

            foreach (var item in _applicationItemsList)
            {
                if (item!= _selectedApplicationItem && item.IsSelected && !IsProgramType(item.Type))
                {
                    item.IsSelected = false;
                }

                foreach (var childItem in item.GetAllChildren())
                {
                    if (childItem != _selectedApplicationItem && childItem.IsSelected && !IsProgramType(childItem.Type))
                    {
                        childItem.IsSelected = false;
                    }
                }
            }
        }

        /// <summary>
        /// True for the application node, POUs, subroutines, rungs, Grafcet steps and transitions,
        /// and user function and function block POUs. These are the types whose selection
        /// UnselectPreviousDataConfigItem keeps.
        /// </summary>
        static bool IsProgramType(ProgramTreeItemType treeItemType)
        {
            switch (treeItemType)
            {
                case ProgramTreeItemType.Application:
                case ProgramTreeItemType.PouIlLadderProgram:
                case ProgramTreeItemType.SubroutineIlLadderProgram:
                case ProgramTreeItemType.RungIlLadderProgram:
                case ProgramTreeItemType.PouGrafcetProgram:
                case ProgramTreeItemType.StepIlLadderProgram:
                case ProgramTreeItemType.TransIlLadderProgram:
                case ProgramTreeItemType.TaskUserFunctionBlockPou:
                case ProgramTreeItemType.UserFunctionPou:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Repeats the CanExecute test so a direct call cannot bypass it, then routes by the
        /// selected item's type. Types without a case do nothing.
        /// </summary>
        void MoveSelectedItemsCommandExecute(int deltaIndex)
        {
            if (this.MoveSelectedItemsCommandCanExecute(deltaIndex))
            {
                switch (_selectedApplicationItem.Type)
                {
                    case ProgramTreeItemType.PouGrafcetProgram:
                    case ProgramTreeItemType.PouIlLadderProgram:
                        this.MoveSelectedPousCommandExecute(deltaIndex);
                        break;

                    case ProgramTreeItemType.RungIlLadderProgram:
                        this.MoveSelectedRungsCommandExecute(deltaIndex);
                        break;
                }
            }
        }

        bool MoveSelectedItemsCommandCanExecute(int deltaIndex)
        {
            // Moving needs a selected item and a context that allows configuration edits.
            if (_selectedApplicationItem==null || !ApplicationContext.CanEditConfiguration)
            {
                return false;
            }

            switch (_selectedApplicationItem.Type)
            {
                case ProgramTreeItemType.PouGrafcetProgram:
                case ProgramTreeItemType.PouIlLadderProgram:
                    return this.MoveSelectedPousCommandCanExecute(deltaIndex);

                case ProgramTreeItemType.RungIlLadderProgram:
                    return this.MoveSelectedRungsCommandCanExecute(deltaIndex);
                default:
                    return false;
            }
        }

        void AddWatchListNode(WatchListEntity watchListEntity)
        {
            // The node's position mirrors the entity's position in the project's watch list
            // collection. An entity that is not found there (-1) is appended at the end.
            var insertIndex = CurrentProject.SoftwareConfiguration.WatchLists.IndexOf(watchListEntity);
            var watchlistNode = new WatchListTreeItemViewModel(_watchListsNode, watchListEntity);

            if (insertIndex >= 0)
            {
                _watchListsNode.Children.Insert(insertIndex, watchlistNode);
            }
            else
            {
                _watchListsNode.Children.Add(watchlistNode);
            }
        }

        /// <summary>
        /// Builds a ladder POU node together with its rung children and keeps those children synced
        /// with the controller's rung collection.
        /// </summary>
        void AddIlLadderPouNode(IlLadderController ilLadderPouController, ITreeNodeViewModel parentNode)
        {
            var currentPouNode = new IlLadderPouTreeItemViewModel(
                    parentNode,
                    ilLadderPouController, this.ApplicationContext.CanEditMetadataObject);

            // Subroutines are appended. Other POUs go to the zero-based slot PouIndex - 1, so
            // PouIndex 3 lands at position 2.
            if (ilLadderPouController.Pou is Subroutine)
            {
                parentNode.Children.Add(currentPouNode);
            }
            else
            {
                parentNode.Children.Insert(((ProgramOrganizationUnits)ilLadderPouController.Pou).PouIndex - 1, currentPouNode);
            }

            // Rungs are added in collection order, each with its zero-based position.
            int rungIndex = 0;
            foreach (RungController rungController in ilLadderPouController.Rungs)
            {
                AddIlLadderRungNode(currentPouNode, rungController, rungIndex);
                rungIndex++;
            }

            // The subscription is made after the initial rungs are added, so the handler only sees
            // later changes.
            ilLadderPouController.Rungs.CollectionChanged += OnRungsCollectionChanged;
        }

        /// <summary>
        /// A user function is shown as a ladder node, so its controller is cast to
        /// IlLadderController to reach its rungs.
        /// </summary>
        void AddUserFunctionPouNode(UserFunctionPouController userFunctionPouController, ITreeNodeViewModel parentNode)
        {
            var newNode = new IlLadderPouTreeItemViewModel(parentNode, userFunctionPouController, this.ApplicationContext.CanEditMetadataObject);
            parentNode.Children.Insert(((ProgramOrganizationUnits)userFunctionPouController.Pou).PouIndex - 1, newNode);

            int rungIndex = 0;

            foreach (RungController rungController in ((IlLadderController)userFunctionPouController).Rungs)
            {
                AddIlLadderRungNode(newNode, rungController, rungIndex);
                rungIndex++;
            }

            ((IlLadderController)userFunctionPouController).Rungs.CollectionChanged += OnRungsCollectionChanged;
        }

        /// <summary>
        /// The parent is always the task user function block list node, and the slot comes from
        /// PouIndex - 1.
        /// </summary>
        void AddTaskUserFunctionBlockPouNode(UserFunctionBlockPouController userFunctionBlockController)
        {
            var newNode = new IlLadderPouTreeItemViewModel(_taskUserFunctionBlockPous, userFunctionBlockController, this.ApplicationContext.CanEditMetadataObject);
            _taskUserFunctionBlockPous.Children.Insert(((ProgramOrganizationUnits)userFunctionBlockController.Pou).PouIndex - 1, newNode);

            int rungIndex = 0;
            foreach (RungController rungController in  ((IlLadderController)userFunctionBlockController).Rungs)
            {
                AddIlLadderRungNode(newNode, rungController, rungIndex);
                rungIndex++;
            }

            ((IlLadderController)userFunctionBlockController).Rungs.CollectionChanged += OnRungsCollectionChanged;
        }

        /// <summary>
        /// Tools function blocks get a plain node with no rung children and no collection
        /// subscription.
        /// </summary>
        void AddToolsUserFunctionBlockNode(ProgramOrganizationUnits pou)
        {
            var newNode = new ProgramTreeItemViewModel(_toolsUserFunctionBlockPous, pou, ProgramTreeItemType.ToolsUdfb, "ToolsUdfb", this.ApplicationContext.CanEditMetadataObject);
            _toolsUserFunctionBlockPous.Children.Insert(pou.PouIndex - 1, newNode);
        }

        /// <summary>
        /// Places a Grafcet step node among its siblings by PouIndex rather than by PouIndex - 1.
        /// It adds its rungs and listens both for rung changes and for property changes on the step
        /// POU.
        /// </summary>
        void AddGrafcetStepPouNode(StepPouController stepPouController, ITreeNodeViewModel parentNode)
        {
            var currentPouNode = new IlLadderPouTreeItemViewModel(
                    parentNode,
                    stepPouController, this.ApplicationContext.CanEditMetadataObject);

            // The existing POU children are sorted by PouIndex so the scan below can stop at the
            // first one with a higher index.
            var currentStepPouChildren = parentNode.Children.OfType<PouTreeItemViewModel>().OrderBy(c => c.Pou.PouIndex).ToArray();

            var stepPouIndex = ((ProgramOrganizationUnits)((IlLadderController)stepPouController).Pou).PouIndex;

            int insertIndex = 0;

            // Advances past every sorted POU child whose PouIndex is at most the step's index. A
            // step index of 0 or less runs to the end and appends. Example: children with indexes
            // 1, 2 and 4 and a step with index 3 give insertIndex 2.
            for (; insertIndex < currentStepPouChildren.Count() && (currentStepPouChildren[insertIndex].Pou.PouIndex <= stepPouIndex || stepPouIndex <= 0); insertIndex++) ;

            parentNode.Children.Insert(insertIndex, currentPouNode);

            int rungIndex = 0;

            foreach (RungController rungController in ((IlLadderController)stepPouController).Rungs)
            {
                AddIlLadderRungNode(currentPouNode, rungController, rungIndex);
                rungIndex++;
            }

            ((IlLadderController)stepPouController).Rungs.CollectionChanged += OnRungsCollectionChanged;
            ((BaseEntity)((IlLadderController)stepPouController).Pou).PropertyChanged += OnGrafcetStepPouPropertyChanged;
        }

        /// <summary>
        /// Builds a Grafcet POU node, adds its transitions section and its element nodes, and then
        /// subscribes to element collection changes.
        /// </summary>
        void AddGrafcetNode(GrafcetController grafcetPouController, ITreeNodeViewModel parentNode)
        {
            var result = new GrafcetPouTreeItemViewModel(parentNode, grafcetPouController, this.ApplicationContext.CanEditMetadataObject);

            // The Grafcet node goes to the slot PouIndex - 1, like ladder POUs.
            parentNode.Children.Insert(((ProgramOrganizationUnits)result.Pou).PouIndex - 1, result);

            // The transitions section is added before any element node, so it is the Grafcet
            // node's first child when the loop starts.
            result.Children.Add(
                new ProgramTreeItemViewModel(
                    result,
                    MenuItemString.TransitionNodeName,
                    ProgramTreeItemType.TransitionsSectionGrafcetProgram,
                    "GrafcetTransitionsSection",
                    false));

            // Cast<StepPouController> requires every element controller to be a StepPouController
            // and throws InvalidCastException otherwise. IsTransitionPou then splits steps from
            // transitions.
            foreach (StepPouController stepPouController in grafcetPouController.GrafcetElementControllers.Cast<StepPouController>())
            {
                if (!stepPouController.IsTransitionPou)
                {
                    AddGrafcetStepPouNode(stepPouController, result);
                    // The step order is updated after each step is inserted.
                    OrderGrafcetNodeStep(((GrafcetStepPou)((IlLadderController)stepPouController).Pou));
                }
                else
                {
                    // A transition controller is reached by casting through object, because it is
                    // typed here as a StepPouController.
                    AddGrafcetTransition((TransitionPouController)(object)stepPouController, result, true);
                }
            }

            // The subscription comes after the initial elements are added, so
            // OnGrafcetElementControllersCollectionChanged handles only later changes.
            grafcetPouController.GrafcetElementControllers.CollectionChanged += OnGrafcetElementControllersCollectionChanged;
        }
    }
}
