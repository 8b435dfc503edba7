 /*
  * Keeps the program tree's node view models in step with the POU and watch-list collections of
  * the current project's software configuration. SubscribeToProjectHandlers attaches a
  * collection-changed handler to each of those collections, plus the digital input and high speed
  * counter handlers, and UnsubscribeToProjectHandlers detaches the same set, so the two are meant
  * to be called in pairs. The mast, periodic, user function and user function block handlers
  * remove the nodes whose POU left the collection and add nodes for new POUs. Before a node is
  * dropped, its rung and Grafcet handlers are detached and UnsubscribeEvent is called. Event and
  * free POU changes rebuild their whole subtree, and nodes are always matched to POUs by Id.
  */
 using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        #region Public Methods

        /// <summary>
        /// Forwards the request to the attached view, and does nothing while no view is attached.
        /// </summary>
        public void OpenTraceView()
        {
            if (AttachedView != null)
            {
                AttachedView.OpenTraceView();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Detaches the same handlers SubscribeToProjectHandlers attaches. Because it reads
        /// CurrentProject at call time, it only reaches the collections of the project that is
        /// current at that moment.
        /// </summary>
        private void UnsubscribeToProjectHandlers()
        {
            UnsubscribeToDigitalInputHandlers();
            UnsubscribeToHighSpeedCounterHandlers();
            CurrentProject.SoftwareConfiguration.MastPous.CollectionChanged -= OnMastPousCollectionChanged;
            CurrentProject.SoftwareConfiguration.PeriodicPous.CollectionChanged -= OnPeriodicPousCollectionChanged;
            CurrentProject.SoftwareConfiguration.EventPous.CollectionChanged -= OnEventPousCollectionChanged;
            CurrentProject.SoftwareConfiguration.FreePous.CollectionChanged -= OnFreePousCollectionChanged;
            CurrentProject.SoftwareConfiguration.UserFunctionPous.CollectionChanged -= OnUserFunctionPousCollectionChanged;
            CurrentProject.SoftwareConfiguration.UserFunctionBlockPous.CollectionChanged -= OnUserFunctionBlockPousCollectionChanged;
            CurrentProject.SoftwareConfiguration.WatchLists.CollectionChanged -= OnWatchListsCollectionChanged; 
        }

        /// <summary>
        /// Event += adds a delegate each time it runs, so calling this twice without unsubscribing
        /// in between makes every handler run twice per change.
        /// </summary>
        private void SubscribeToProjectHandlers()
        {
            SubscribeToDigitalInputHandlers();
            SubscribeToHighSpeedCounterHandlers();
            CurrentProject.SoftwareConfiguration.MastPous.CollectionChanged += OnMastPousCollectionChanged;
            CurrentProject.SoftwareConfiguration.PeriodicPous.CollectionChanged += OnPeriodicPousCollectionChanged;
            CurrentProject.SoftwareConfiguration.EventPous.CollectionChanged += OnEventPousCollectionChanged;
            CurrentProject.SoftwareConfiguration.FreePous.CollectionChanged += OnFreePousCollectionChanged;
            CurrentProject.SoftwareConfiguration.UserFunctionPous.CollectionChanged += OnUserFunctionPousCollectionChanged;
            CurrentProject.SoftwareConfiguration.UserFunctionBlockPous.CollectionChanged += OnUserFunctionBlockPousCollectionChanged;
            CurrentProject.SoftwareConfiguration.WatchLists.CollectionChanged += OnWatchListsCollectionChanged; 
        }

        /// <summary>
        /// The mast task can hold both IL/Ladder and Grafcet POUs, so every removed or added item
        /// is checked against both types.
        /// </summary>
        private void OnMastPousCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset carries no OldItems, so every IL/Ladder and Grafcet node under the mast task
            // is cleared; children of other types are left in place.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // ToList takes a snapshot because Remove changes Children inside the loop;
                // enumerating the live collection while removing from it would throw.
                foreach (IlLadderPouTreeItemViewModel item in _taskMast.Children.OfType<IlLadderPouTreeItemViewModel>().ToList())
                {
                    item.PouController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                    // An IL/Ladder node's controller may also be a StepPouController, and then the
                    // handler on its Pou property changes is detached too.
                    var stepController = item.PouController as StepPouController;
                    if (stepController != null)
                    {
                        stepController.Pou.PropertyChanged -= OnGrafcetStepPouPropertyChanged;
                    }
                    item.UnsubscribeEvent();
                    _taskMast.Children.Remove(item);
                }

                foreach (GrafcetPouTreeItemViewModel item in _taskMast.Children.OfType<GrafcetPouTreeItemViewModel>().ToList())
                {
                    // Cast requires every Grafcet element controller to be a StepPouController and
                    // throws otherwise; each step's rung handler is detached so changes to the
                    // dropped POU stop reaching this presenter.
                    foreach (StepPouController stepController in item.PouController.GrafcetElementControllers.Cast<StepPouController>())
                    {
                        stepController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                    }
                    // Once the element collection handler is detached, steps that are later added
                    // to or removed from the dropped Grafcet no longer update the tree.
                    item.PouController.GrafcetElementControllers.CollectionChanged -= OnGrafcetElementControllersCollectionChanged;
                    item.UnsubscribeEvent();
                    _taskMast.Children.Remove(item);
                }
            }
            else
            {
                // A Move only reorders the list, so the tree child at the same index is moved and
                // the method returns before any remove or add. For example, a POU moved from index
                // 0 to 2 moves the first mast child to third place. This relies on the tree
                // children lining up with the collection's indexes.
                if (e.Action == NotifyCollectionChangedAction.Move)
                {
                    // @REM Move Old index, to the New index
                    _taskMast.Children.Move(e.OldStartingIndex, e.NewStartingIndex);
                    return;
                }
                
                // A Replace event carries both OldItems and NewItems, so the old node is removed
                // before the new one is built.
                if (e.OldItems != null)
                {
                    foreach (object oldItem in e.OldItems)
                    {
                        var ilLadderPou = oldItem as IlLadderPou;
                        if (ilLadderPou != null)
                        {
                            // If no node has the POU's Id, the removal is skipped without error.
                            IlLadderPouTreeItemViewModel removedItem = _taskMast.Children.OfType<IlLadderPouTreeItemViewModel>().FirstOrDefault(c => c != null && c.Id == ilLadderPou.Id);
                            if (removedItem != null)
                            {
                                removedItem.PouController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                                var stepController = removedItem.PouController as StepPouController;
                                if (stepController != null)
                                {
                                    stepController.Pou.PropertyChanged -= OnGrafcetStepPouPropertyChanged;
                                }
                                removedItem.UnsubscribeEvent();
                                _taskMast.Children.Remove(removedItem);
                            }
                        }

                        // There is no else branch, so each item is tested against both types, and
                        // an item that matches neither is ignored.
                        var grafcetPou = oldItem as GrafcetPou;
                        if (grafcetPou != null)
                        {
                            GrafcetPouTreeItemViewModel removedItem = _taskMast.Children.OfType<GrafcetPouTreeItemViewModel>().FirstOrDefault(c => c != null && c.Id == grafcetPou.Id);
                            if (removedItem != null)
                            {
                                foreach (StepPouController stepController in removedItem.PouController.GrafcetElementControllers.Cast<StepPouController>())
                                {
                                    stepController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                                }
                                removedItem.PouController.GrafcetElementControllers.CollectionChanged -= OnGrafcetElementControllersCollectionChanged;
                                removedItem.UnsubscribeEvent();
                                _taskMast.Children.Remove(removedItem);
                            }
                        }
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (object newItem in e.NewItems)
                    {
                        var ilLadderPou = newItem as IlLadderPou;
                        if (ilLadderPou != null)
                        {
                            // A node is only built when _programController returns a controller
                            // for the POU; otherwise the POU stays out of the tree.
                            IlLadderController pouController = _programController.GetPouController(ilLadderPou);
                            if (pouController != null)
                            {
                                AddIlLadderPouNode(pouController, _taskMast);
                            }
                        }

                        var grafcetPou = newItem as GrafcetPou;
                        if (grafcetPou != null)
                        {
                            GrafcetController pouController = _programController.GetPouController(grafcetPou);
                            if (pouController != null)
                            {
                                AddGrafcetNode(pouController, _taskMast);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Periodic POUs live under _taskFast and only as IL/Ladder nodes. Move is not
        /// special-cased here: a Move event lists the moved item in both OldItems and NewItems, so
        /// its node is removed and then added again through AddIlLadderPouNode.
        /// </summary>
        private void OnPeriodicPousCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (IlLadderPouTreeItemViewModel item in _taskFast.Children.OfType<IlLadderPouTreeItemViewModel>().ToList())
                {
                    // Unlike the mast handler, this one performs no step controller check.
                    item.PouController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                    item.UnsubscribeEvent();
                    _taskFast.Children.Remove(item);
                }
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (object oldItem in e.OldItems)
                    {
                        var periodicPou = oldItem as PeriodicPou;
                        if (periodicPou != null)
                        {
                            IlLadderPouTreeItemViewModel removedItem = _taskFast.Children.OfType<IlLadderPouTreeItemViewModel>().FirstOrDefault(c => c != null && c.Id == periodicPou.Id);
                            if (removedItem != null)
                            {
                                removedItem.PouController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                                removedItem.UnsubscribeEvent();
                                _taskFast.Children.Remove(removedItem);
                            }
                        }
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (object newItem in e.NewItems)
                    {
                        var periodicPou = newItem as PeriodicPou;
                        if (periodicPou != null)
                        {
                            IlLadderController pouController = _programController.GetPouController(periodicPou);
                            if (pouController != null)
                            {
                                AddIlLadderPouNode(pouController, _taskFast);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every action, including Move and Replace, rebuilds the event POU subtree, so the event
        /// arguments are not read.
        /// </summary>
        private void OnEventPousCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RefreshEventPousTree();
        }

        private void OnFreePousCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Like the event POUs, the free POU subtree is rebuilt on any change.
            RefreshFreePousTree();
        }

        /// <summary>
        /// This follows the same pattern as the periodic handler, but for _taskUserFunctionPous,
        /// and its nodes are built through AddUserFunctionPouNode.
        /// </summary>
        private void OnUserFunctionPousCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                foreach (IlLadderPouTreeItemViewModel item in _taskUserFunctionPous.Children.OfType<IlLadderPouTreeItemViewModel>().ToList())
                {
                    item.PouController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                    item.UnsubscribeEvent();
                    _taskUserFunctionPous.Children.Remove(item);
                }
            }
            else
            {
                if (e.OldItems != null)
                {
                    foreach (object oldItem in e.OldItems)
                    {
                        var userFunctionPou = oldItem as UserFunctionPou;
                        if (userFunctionPou != null)
                        {
                            IlLadderPouTreeItemViewModel removedItem = _taskUserFunctionPous.Children.OfType<IlLadderPouTreeItemViewModel>().FirstOrDefault(c => c != null && c.Id == userFunctionPou.Id);
                            if (removedItem != null)
                            {
                                removedItem.PouController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                                removedItem.UnsubscribeEvent();
                                _taskUserFunctionPous.Children.Remove(removedItem);
                            }
                        }
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (object newItem in e.NewItems)
                    {
                        var userFunctionPou = newItem as UserFunctionPou;
                        if (userFunctionPou != null)
                        {
                            UserFunctionPouController pouController = _programController.GetPouController(userFunctionPou);
                            if (pouController != null)
                            {
                                AddUserFunctionPouNode(pouController, _taskUserFunctionPous);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each user function block POU appears twice, once under the task node and once under the
        /// tools node, and both copies are removed or added together.
        /// </summary>
        private void OnUserFunctionBlockPousCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // @REM Whole collection event can only be a reset
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // @REM Remove (from the UI) all pous that where associated to the collection
                foreach (Guid uid in _taskUserFunctionBlockPous.Children.Select(x => x.Id).ToList())
                {
                    // The Ids are read from the task node's children only, so a tools node whose
                    // Id has no matching task node survives the reset.
                    RemoveTaskUserFunctionBlockChild(uid);
                    RemoveToolsUserFunctionBlockChild(uid);
                }
            }
            else
            {
                if (e.OldItems != null)
                {
                    // OfType skips any old item that is not a UserFunctionBlockPou.
                    foreach (UserFunctionBlockPou oldPou in e.OldItems.OfType<UserFunctionBlockPou>())
                    {
                        RemoveTaskUserFunctionBlockChild(oldPou.Id);
                        RemoveToolsUserFunctionBlockChild(oldPou.Id);
                    }
                }

                if (e.NewItems != null)
                {
                    foreach (object newItem in e.NewItems)
                    {
                        var newPou = newItem as UserFunctionBlockPou;
                        if (newPou != null)
                        {
                            // Two lookups are made, a typed controller for the task node and an
                            // Id-based controller for the tools node. Each node is added
                            // independently, so one can appear without the other.
                            UserFunctionBlockPouController controller = _programController.GetPouController(newPou);
                            if (controller != null)
                            {
                                AddTaskUserFunctionBlockPouNode(controller);
                            }
                            PouController toolsController = _programController.GetPouController(newPou.Id);
                            if (toolsController != null)
                            {
                                AddToolsUserFunctionBlockNode(toolsController.Pou);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Only IL/Ladder nodes are searched. The rung handler is detached before removal, and
        /// nothing happens when no node has the Id.
        /// </summary>
        private void RemoveTaskUserFunctionBlockChild(Guid childUid)
        {
            IlLadderPouTreeItemViewModel itemToRemove = _taskUserFunctionBlockPous.Children.OfType<IlLadderPouTreeItemViewModel>().FirstOrDefault(c => c != null && c.Id == childUid);
            if (itemToRemove != null)
            {
                itemToRemove.PouController.Rungs.CollectionChanged -= OnRungsCollectionChanged;
                itemToRemove.UnsubscribeEvent();
                _taskUserFunctionBlockPous.Children.Remove(itemToRemove);
            }
        }

        private void RemoveToolsUserFunctionBlockChild(Guid childUid)
        {
            // Tools nodes can be any ITreeNodeViewModel and have no rung handler, so only
            // UnsubscribeEvent is called before removal.
            ITreeNodeViewModel itemToRemove = _toolsUserFunctionBlockPous.Children.FirstOrDefault(x => x.Id == childUid);
            if (itemToRemove != null)
            {
                itemToRemove.UnsubscribeEvent();
                _toolsUserFunctionBlockPous.Children.Remove(itemToRemove);
            }
        }

        #endregion
    }
}
