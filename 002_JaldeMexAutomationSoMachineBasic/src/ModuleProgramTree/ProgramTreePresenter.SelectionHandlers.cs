/*
 * Keeps the program tree's node order, selection and sub-selection flags in step with the program
 * controller, its IL/Ladder POU controller and the watch list controller. Each handler first
 * snapshots the previous state from the cached fields (_selectedPou, _selectedRung,
 * _selectedWatchListViewModel and the _subSelected collections). It then copies in the new state
 * and passes old and new to a helper. The helper clears flags on the old nodes and sets them on
 * the new ones. When the selected POU changes, handlers on the previous IL/Ladder controller are
 * detached before the new controller is attached, so rung events come only from the current POU.
 * Sub-selection changes end by refreshing the clipboard types.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
  public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
  {
    #region watch lists manage
    /// <summary>
    /// Watch list nodes are matched to removed entities by Name, so the first node with that name
    /// is taken. Unsubscribing the node's events before removing it keeps the detached node from
    /// reacting to its entity.
    /// </summary>
    private void OnWatchListsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // remove old watch lists
      if (e.OldItems != null)
      {
        foreach (WatchListEntity oldWatchList in e.OldItems)
        {
          var watchListNode = _watchListsNode.Children.FirstOrDefault(c => c.Name == oldWatchList.Name);

          if (watchListNode != null)
          {
            watchListNode.UnsubscribeEvent();
            _watchListsNode.Children.Remove(watchListNode);
          }
        }
      }

      // add new watch lists
      if (e.NewItems != null)
      {
        foreach (WatchListEntity newWatchList in e.NewItems)
        {
          AddWatchListNode(newWatchList);
          // The parent node is expanded for every added list, so newly created watch lists are
          // visible in the tree.
          _watchListsNode.IsExpanded = true;
        }
      }
    }
    #endregion

    #region selection manage

    /// <summary>
    /// Only a StepNumber change on a GrafcetStepPou re-sorts the tree; other properties and other
    /// senders are ignored.
    /// </summary>
    void OnGrafcetStepPouPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var pou = sender as GrafcetStepPou;
      if (pou != null && e.PropertyName.Equals("StepNumber"))
      {
        OrderGrafcetNodeStep(pou);
      }
    }

    /// <summary>
    /// Finds the step node with the same Id among the Grafcet children of _taskMast, then removes
    /// it and reinserts it so its siblings stay ordered by StepNumber. The break exits only the
    /// inner loop, so a match under a later Grafcet node replaces an earlier one.
    /// </summary>
    private void OrderGrafcetNodeStep(GrafcetStepPou grafcetStepPou)
    {
      IlLadderPouTreeItemViewModel viewModel = null;

      foreach (GrafcetPouTreeItemViewModel child in _taskMast.Children.OfType<GrafcetPouTreeItemViewModel>())
      {
        IEnumerable<IlLadderPouTreeItemViewModel> grafcetStepPouNodes = child.Children.OfType<IlLadderPouTreeItemViewModel>()
          .Where(t => t.ProgramTreeItemType == ProgramTreeItemType.Grafcet);
        foreach (var grafcetStepPouNode in grafcetStepPouNodes.Where(t => t.Id == grafcetStepPou.Id))
        {
          viewModel = grafcetStepPouNode;
          break;
        }
      }

      if (viewModel != null)
      {
        var parent = viewModel.Parent as GrafcetPouTreeItemViewModel;

        if (parent != null)
        {
          parent.Children.Remove(viewModel);

          // Index 0 is used when the moved node was the parent's only child.
          int index = 0;

          if (parent.Children.Any())
          {
            // The default position is after all IL/Ladder children, which covers a step number
            // higher than every sibling.
            index = parent.Children.OfType<IlLadderPouTreeItemViewModel>().Count();

            // Grafcet steps precedent
            var precedentGrafcetNode = parent.Children.OfType<IlLadderPouTreeItemViewModel>().LastOrDefault(s => ((GrafcetStepPou) s.Pou).StepNumber == grafcetStepPou.StepNumber);
            // Placing the node after the last sibling with an equal StepNumber keeps duplicate
            // numbers grouped. The cast throws if a sibling's Pou is not a GrafcetStepPou.
            if (precedentGrafcetNode != null)
            {
              index = parent.Children.IndexOf(precedentGrafcetNode) + 1;
            }

            // Grafcet steps following
            var followingGrafcetNode = parent.Children.OfType<IlLadderPouTreeItemViewModel>().FirstOrDefault(s => ((GrafcetStepPou) s.Pou).StepNumber > grafcetStepPou.StepNumber);
            // A following step overrides the equal-number position. Example: siblings with steps
            // 1, 3, 5 and the node renumbered to 4: no sibling equals 4, and step 5 is found at
            // index 2, so the node is inserted there, giving 1, 3, 4, 5.
            if (followingGrafcetNode != null)
            {
              index = parent.Children.IndexOf(followingGrafcetNode);
            }
          }

          parent.Children.Insert(index, viewModel);
        }
      }
    }

    /// <summary>
    /// The old selection is read from the cached field before InitSelectedWatchlistHandler
    /// overwrites it, so the previous node can still be deselected.
    /// </summary>
    private void WatchListControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName.Equals("SelectedWatchList"))
      {
        WatchListViewModel oldWatchList = _selectedWatchListViewModel;
        WatchListViewModel newWatchList = _programController.WatchListController.SelectedWatchList;

        InitSelectedWatchlistHandler();

        OnWatchListSelectionChanged(oldWatchList, newWatchList);
      }
    }

    void InitSelectedWatchlistHandler()
    {
      _selectedWatchListViewModel = _programController.WatchListController.SelectedWatchList;
    }

    /// <summary>
    /// Caches the selected POU. When it is an IlLadderController, the method subscribes to its rung
    /// selection events and caches its current rung. These subscriptions are undone in
    /// ProgramControllerPropertyChanged before this method runs again, which keeps one set of
    /// handlers per controller.
    /// </summary>
    void InitSelectedPouHandler()
    {
      if (_programController.SelectedPouController != null)
      {
        _selectedPou = _programController.SelectedPouController;

        var ilLadderController = _selectedPou as IlLadderController;

        if (ilLadderController != null)
        {
          ilLadderController.PropertyChanged += OnIlLadderControllerPropertyChanged;
          ilLadderController.SelectedRungs.CollectionChanged += OnIlLadderControllerSelectedRungsCollectionChanged;

          _selectedRung = ilLadderController.SelectedRung;
        }
      }
    }

    private void OnIlLadderControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "SelectedRung")
      {
        RungController oldRung = _selectedRung;
        // The cast holds because this handler is only attached to IlLadderController instances in
        // InitSelectedPouHandler.
        RungController newRung = ((IlLadderController) sender).SelectedRung;
        _selectedRung = newRung;
        OnRungSelectionChanged(oldRung, newRung);
      }
    }

    private void OnSelectedWatchListsCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
    {
      // Both snapshots are new collections, so the old one survives the Clear below and later
      // changes to the controller's list do not alter the new one.
      var oldSelectedWatchLists = new ObservableCollection<WatchListViewModel>(_subSelectedWatchLists);
      var newSelectedWatchLists = new ObservableCollection<WatchListViewModel>(_programController.WatchListController.SelectedWatchLists);

      _subSelectedWatchLists.Clear();
      foreach (var newSubSelectedWatchList in newSelectedWatchLists)
      {
        _subSelectedWatchLists.Add(newSubSelectedWatchList);
      }

      OnWatchListSubSelectionChanged(oldSelectedWatchLists, newSelectedWatchLists);
    }

    private void OnIlLadderControllerSelectedRungsCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
    {
      // Rung sub-selection is tracked only while the current POU is an IL/Ladder controller;
      // otherwise the event is ignored.
      var programPouController = _selectedPou as IlLadderController;

      if (programPouController != null)
      {
        var oldSelectedRungs = new ObservableCollection<RungController>(_subSelectedRungs);
        var newSelectedRungs = new ObservableCollection<RungController>(programPouController.SelectedRungs);

        _subSelectedRungs.Clear();
        foreach (var newSubSelectedRung in newSelectedRungs)
        {
          _subSelectedRungs.Add(newSubSelectedRung);
        }

        OnRungsSubselectionChanged(oldSelectedRungs, newSelectedRungs);
      }
    }

    private void OnProgramControllerSelectedPousCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
    {
      var oldSelectedPous = new ObservableCollection<PouController>(_subSelectedPous);
      // The POU sub-selection is copied the same way as the rung and watch list sub-selections:
      // snapshot the old set, replace the cached set, then update the node flags.
      var newSelectedPous = new ObservableCollection<PouController>(_programController.SelectedPouControllers);

      _subSelectedPous.Clear();
      foreach (var newSelectedPou in newSelectedPous)
      {
        _subSelectedPous.Add(newSelectedPou);
      }

      OnPousSubselectionChanged(oldSelectedPous, newSelectedPous);

      // ability to update tree view due to enable or not the add fb instance menu
      RaisePropertyChanged("HasUserFunctionBlocksUsed");
    }

    private void ProgramControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Order matters: the handlers are detached from the old controller, then the rung state is
      // reset, and only then is the new controller attached. When newPou is null, _selectedPou
      // stays null and the rung selection is cleared to null.
      if (e.PropertyName == "SelectedPouController")
      {
        PouController oldPou = _selectedPou;
        PouController newPou = _programController.SelectedPouController;
        RungController oldRung = _selectedRung;
        RungController newRung = null;

        var oldIlLadderController = _selectedPou as IlLadderController;

        if (oldIlLadderController != null)
        {
          oldIlLadderController.PropertyChanged -= OnIlLadderControllerPropertyChanged;
          oldIlLadderController.SelectedRungs.CollectionChanged -= OnIlLadderControllerSelectedRungsCollectionChanged;
        }

        _subSelectedRungs.Clear();
        _selectedRung = null;
        _selectedPou = null;

        if (newPou != null)
        {
          var newIlLadderController = newPou as IlLadderController;
          if (newIlLadderController != null)
          {
            // The new rung is read before InitSelectedPouHandler also caches it, so it can be
            // passed explicitly to OnRungSelectionChanged below.
            newRung = newIlLadderController.SelectedRung;
          }

          InitSelectedPouHandler();
        }

        // The POU selection is updated before the rung selection, so the rung node ends up as the
        // selected application item.
        OnPouSelectionChanged(oldPou, newPou);
        OnRungSelectionChanged(oldRung, newRung);
      }
    }

    /// <summary>
    /// Deselects the old rung's node. For the new rung, it expands the owning POU node, or the rung
    /// node's parent when no POU node is found, so the rung is visible. Then it makes the rung node
    /// the selected item. Nothing happens for a rung whose node is not found.
    /// </summary>
    private void OnRungSelectionChanged(RungController oldRung, RungController newRung)
    {
      if (oldRung != null)
      {
        var oldNode = GetSelectedRungNodeByRungId(oldRung.Entity.Id);

        if (oldNode != null)
        {
          oldNode.IsSelected = false;
        }
      }

      if (newRung != null)
      {
        var newNode = GetSelectedRungNodeByRungId(newRung.Entity.Id);

        if (newNode != null)
        {
          var newPouNode = GetSelectedPouNodeByPouId(newRung.PouController.Pou.Id);
          if (newPouNode != null)
          {
            newPouNode.IsExpanded = true;
          }
          else
          {
            newNode.Parent.IsExpanded = true;
          }

          SelectedApplicationItem = newNode;
          newNode.IsSelected = true;
        }
      }
    }

    /// <summary>
    /// Works like OnRungSelectionChanged for watch lists, but sets SelectedToolboxItem and expands
    /// nothing.
    /// </summary>
    private void OnWatchListSelectionChanged(WatchListViewModel oldWatchList, WatchListViewModel newWatchList)
    {
      if (oldWatchList != null)
      {
        var oldWatchListNodeId = GetSelectedWatchListNodeById(oldWatchList.Entity.Id);

        if (oldWatchListNodeId != null)
        {
          oldWatchListNodeId.IsSelected = false;
        }
      }

      if (newWatchList != null)
      {
        var newWatchListNodeId = GetSelectedWatchListNodeById(newWatchList.Entity.Id);

        if (newWatchListNodeId != null)
        {
          SelectedToolboxItem = newWatchListNodeId;
          newWatchListNodeId.IsSelected = true;
        }
      }
    }

    /// <summary>
    /// Old flags are cleared before new ones are set, so a rung present in both sets stays
    /// sub-selected. Null entries and rungs without a node are skipped.
    /// </summary>
    private void OnRungsSubselectionChanged(ObservableCollection<RungController> oldRungs, ObservableCollection<RungController> newRungs)
    {
      if (oldRungs != null)
      {
        foreach (RungController rung in oldRungs)
        {
          if (rung != null)
          {
            var rungNode = GetSelectedRungNodeByRungId(rung.Entity.Id);
            if (rungNode != null)
            {
              rungNode.IsSubselected = false;
            }
          }
        }
      }

      if (newRungs != null)
      {
        foreach (RungController rung in newRungs)
        {
          if (rung != null)
          {
            var rungNode = GetSelectedRungNodeByRungId(rung.Entity.Id);
            if (rungNode != null)
            {
              rungNode.IsSubselected = true;
            }
          }
        }
      }
      // Clipboard types are refreshed after the flags change, so copy options follow the new rung
      // sub-selection.
      RefreshClipboardTypes();
    }

    /// <summary>
    /// Mirrors OnRungsSubselectionChanged for POU nodes: clear old flags, set new ones, then
    /// refresh the clipboard types.
    /// </summary>
    private void OnPousSubselectionChanged(ObservableCollection<PouController> oldPous, ObservableCollection<PouController> newPous)
    {
      if (oldPous != null)
      {
        foreach (PouController pou in oldPous)
        {
          if (pou != null)
          {
            var pouNode = GetSelectedPouNodeByPouId(pou.Pou.Id);
            if (pouNode != null)
            {
              pouNode.IsSubselected = false;
            }
          }
        }
      }

      if (newPous != null)
      {
        foreach (PouController pou in newPous)
        {
          if (pou != null)
          {
            var pouNode = GetSelectedPouNodeByPouId(pou.Pou.Id);
            if (pouNode != null)
            {
              pouNode.IsSubselected = true;
            }
          }
        }
      }
      RefreshClipboardTypes();
    }
    #endregion
  }
}
