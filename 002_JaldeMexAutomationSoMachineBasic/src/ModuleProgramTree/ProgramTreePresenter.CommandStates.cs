namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
  using System.Windows;


  using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
  using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
  using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
  using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
  using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
  using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
  using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
  using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
  using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
  using JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste;
  using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
  using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
  using ManagementLevel = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

  public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
  {   
    /// <summary>
    /// Picks one copy kind for the whole selection, tried in the order POU, rung, watch list, so a
    /// selection that qualifies for more than one level is copied at the highest one. NoCopyCut
    /// means nothing selected can be copied.
    /// </summary>
    public CopyType GetHighestCopyType
    {
      get
      {
        var type = CopyType.NoCopyCut;
        if (CanCopy(CopyType.Pou))
        {
          // The plural kind covers both several items and an empty sub-selection, because only a
          // count of exactly one maps to the singular kind.
          type = _subSelectedPous.Count == 1 ? CopyType.Pou : CopyType.Pous;
        }
        else if (CanCopy(CopyType.Rung))
        {
          type = _subSelectedRungs.Count == 1 ? CopyType.Rung : CopyType.Rungs;
        }
        else if (CanCopy(CopyType.WatchList))
        {
          type = _subSelectedWatchLists.Count == 1 ? CopyType.WatchList : CopyType.WatchLists;
        }

        return type;
      }
    }

    /// <summary>
    /// Mirrors GetHighestCopyType but asks CanCut, so the two can differ when items can be copied
    /// but not cut.
    /// </summary>
    public CopyType GetHighestCutType
    {
      get
      {
        var type = CopyType.NoCopyCut;
        if (CanCut(CopyType.Pou))
        {
          type = _subSelectedPous.Count == 1 ? CopyType.Pou : CopyType.Pous;
        }
        else if (CanCut(CopyType.Rung))
        {
          type = _subSelectedRungs.Count == 1 ? CopyType.Rung : CopyType.Rungs;
        }
        else if (CanCut(CopyType.WatchList))
        {
          type = _subSelectedWatchLists.Count == 1 ? CopyType.WatchList : CopyType.WatchLists;
        }

        return type;
      }
    }

    /// <summary>
    /// Unlike copy and cut, the singular or plural result comes from what is on the clipboard, not
    /// from the tree selection. Each clipboard type is tried in turn, and if no branch matches, the
    /// result stays NoCopyCut even though CanPaste was true.
    /// </summary>
    public CopyType GetHighestPasteType
    {
      get
      {
        var type = CopyType.NoCopyCut;

        if (CanPaste(CopyType.Pou))
        {
          // The clipboard type is read again in every else-if branch. It is not cached, so each
          // test sees the clipboard as it is at that moment.
          if (ClipboardHelper.GetClipboardType() == typeof(MastIlLadderPouCopyPaste))
          {
            var data = ClipboardHelper.GetXmlDataFromClipboard<MastIlLadderPouCopyPaste>();
            // Data that fails to load as the expected type gives null and leaves the result at
            // NoCopyCut.
            if (data != null)
            {
              // Here the test is more than one item, so zero POUs counts as the singular kind.
              // Copy and cut use the opposite rule, where only a count of one is singular. For
              // example, 2 POUs give Pous and 1 gives Pou.
              type = data.Pous.Count > 1 ? CopyType.Pous : CopyType.Pou;
            }
          }
          else if (ClipboardHelper.GetClipboardType() == typeof(MastGrafcetPouCopyPaste))
          {
            var data = ClipboardHelper.GetXmlDataFromClipboard<MastGrafcetPouCopyPaste>();
            if (data != null)
            {
              type = data.GrafcetPous.Count > 1 ? CopyType.Pous : CopyType.Pou;
            }
          }
          else if (ClipboardHelper.GetClipboardType() == typeof(PeriodicPouCopyPaste))
          {
            var data = ClipboardHelper.GetXmlDataFromClipboard<PeriodicPouCopyPaste>();
            if (data != null)
            {
              type = data.PeriodicPous.Count > 1 ? CopyType.Pous : CopyType.Pou;
            }
          }
          else if (ClipboardHelper.GetClipboardType() == typeof(EventPouCopyPaste))
          {
            var data = ClipboardHelper.GetXmlDataFromClipboard<EventPouCopyPaste>();
            if (data != null)
            {
              type = data.EventPous.Count > 1 ? CopyType.Pous : CopyType.Pou;
            }
          }
          else if (ClipboardHelper.GetClipboardType() == typeof(FreePouCopyPaste))
          {
            var data = ClipboardHelper.GetXmlDataFromClipboard<FreePouCopyPaste>();
            if (data != null)
            {
              type = data.FreePous.Count > 1 ? CopyType.Pous : CopyType.Pou;
            }
          }
          else if (ClipboardHelper.GetClipboardType() == typeof(UserFunctionPouCopyPaste))
          {
            var data = ClipboardHelper.GetXmlDataFromClipboard<UserFunctionPouCopyPaste>();
            if (data != null)
            {
              type = data.UserFunctionPous.Count > 1 ? CopyType.Pous : CopyType.Pou;
            }
          }
          else if (ClipboardHelper.GetClipboardType() == typeof(UserFunctionBlockPouCopyPaste))
          {
            var data = ClipboardHelper.GetXmlDataFromClipboard<UserFunctionBlockPouCopyPaste>();
            if (data != null)
            {
              type = data.UserFunctionBlockPous.Count > 1 ? CopyType.Pous : CopyType.Pou;
            }
          }
        }
        else if (CanPaste(CopyType.Rung))
        {
          // Rung paste is only tried when POU paste is not possible. Watch lists are never
          // reported as a paste kind.
          if (ClipboardHelper.GetClipboardType() == typeof(RungCopyPaste))
          {
            var data = ClipboardHelper.GetXmlDataFromClipboard<RungCopyPaste>();
            if (data != null)
            {
              type = data.Rungs.Count > 1 ? CopyType.Rungs : CopyType.Rung;
            }
          }
        }
        return type;
      }
    }

    /// <summary>
    /// Watch-list commands first check which kind of node is selected. Add and the two "all"
    /// commands need the group node, while the per-item commands need a single watch-list node. The
    /// base CanExecute is only asked when the node kind matches.
    /// </summary>
    private bool AddNewWatchListEnabled()
    {
      return _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchListGroupNode && base.AddNewWatchListCommandCanExecute();
    }

    private bool DeleteWatchListEnabled()
    {
      return _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchList && base.DeleteSelectedWatchListCommandCanExecute();
    }

    private bool CopyWatchListEnabled()
    {
      return _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchList && base.CopySelectedWatchListsCommandCanExecute();
    }

    private bool CutWatchListEnabled()
    {
      return _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchList && base.CutSelectedWatchListsCommandCanExecute();
    }

    private bool ExportWatchListEnabled()
    {
      return _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchList && base.ExportSelectedWatchListsCanExecute();
    }

    private bool ExportAllWatchListEnabled()
    {
      // Export all also needs the group node to have children, so an empty group leaves the
      // command disabled. Import all has no such check.
      return _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchListGroupNode && _selectedToolboxItem.HasChildren && base.ExportAllWatchListsCommandCanExecute();
    }

    private bool ImportWatchListEnabled()
    {
      return _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchList && base.ImportSelectedWatchListsCanExecute();
    }

    private bool ImportAllWatchListEnabled()
    {
      return _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchListGroupNode && base.ImportAllWatchListsCanExecute();
    }

    private bool ExtractWatchListEnabled()
    {
      return _selectedToolboxItem != null && _selectedToolboxItem.Type == ProgramTreeItemType.WatchList && base.ExtractSelectedWatchListCommandCanExecute();
    }

    /// <summary>
    /// Determines whether a user function can be added to the selected item.
    /// </summary>
    /// <returns>
    /// <c>true</c> if a user function can be added; otherwise, <c>false</c>.
    /// </returns>
    private bool AddNewUserFunctionEnabled()
    {
      return base.AddNewUserFunctionCommandCanExecute() && _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.UserFunctionsItem;
    }

    /// <summary>
    /// Determines whether a user function block can be added to the selected item.
    /// </summary>
    /// <returns>
    /// <c>true</c> if a user function block can be added; otherwise, <c>false</c>.
    /// </returns>
    private bool AddNewUserFunctionBlockEnabled()
    {
      return base.AddNewUserFunctionBlockCommandCanExecute() && _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.UserFunctionBlocksNode;
    }

    /// <summary>
    /// Determines whether a POU can be added when nothing or the application item is selected.
    /// </summary>
    /// <returns>
    /// <c>true</c> if a POU can be added; otherwise, <c>false</c>.
    /// </returns>
    private bool AddNewPouEnabled()
    {
      // Unlike AddNewPouEnabledForApplicationItem, this also returns true when nothing is
      // selected. The base check runs first here, so it is asked even when the node kind rules the
      // command out.
      return base.AddNewPouCommandCanExecute() && (_selectedApplicationItem == null || _selectedApplicationItem.Type == ProgramTreeItemType.ApplicationItem);
    }

    /// <summary>
    /// Determines whether a POU can be added to the selected application item.
    /// </summary>
    /// <returns>
    /// <c>true</c> if a POU can be added; otherwise, <c>false</c>.
    /// </returns>
    private bool AddNewPouEnabledForApplicationItem()
    {
      return _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.ApplicationItem && base.AddNewPouCommandCanExecute();
    }

    /// <summary>
    /// Determines whether a free POU can be added to the selected item.
    /// </summary>
    /// <returns>
    /// <c>true</c> if a free POU can be added; otherwise, <c>false</c>.
    /// </returns>
    private bool AddNewFreePouEnabled()
    {
      return _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.FreePousNode && base.AddNewFreePouCommandCanExecute();
    }

    /// <summary>
    /// Determines whether the selected POUs can be deleted.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the selected POUs can be deleted; otherwise, <c>false</c>.
    /// </returns>
    private bool DeletePouEnabled()
    {
      // Delete covers MAST, free, UDF and UDFB POUs only. Other POU node kinds, such as event
      // POUs, fall through to false.
      if (_selectedApplicationItem != null)
      {
        if (_selectedApplicationItem.Type == ProgramTreeItemType.MastPou
            || _selectedApplicationItem.Type == ProgramTreeItemType.FreePou
            || _selectedApplicationItem.Type == ProgramTreeItemType.UDFPou
            || _selectedApplicationItem.Type == ProgramTreeItemType.UDFBPou)
        {
          return base.DeleteSelectedPousCommandCanExecute();
        }
      }

      return false;
    }

    /// <summary>
    /// Determines whether the selected POUs can be copied.
    /// </summary>
    /// <returns>
    /// <c>true</c> if the selected POUs can be copied; otherwise, <c>false</c>.
    /// </returns>
    private bool CopyPouEnabled()
    {
      if (_selectedApplicationItem != null)
      {
        // UDF and UDFB POUs can be copied only when the project's management level supports them.
        // Delete has no such gate, so a POU that cannot be copied may still be deletable.
        if (_selectedApplicationItem.Type == ProgramTreeItemType.MastPou
            || _selectedApplicationItem.Type == ProgramTreeItemType.FreePou
            || (_selectedApplicationItem.Type == ProgramTreeItemType.UDFPou && ManagementLevel.Supports.SupportsUdfPous(base.CurrentProject.ManagementLevel))
            || (_selectedApplicationItem.Type == ProgramTreeItemType.UDFBPou && ManagementLevel.Supports.SupportsUdfbPous(base.CurrentProject.ManagementLevel)))
        {
          return base.CopySelectedPousCommandCanExecute();
        }
      }

      return false;
    }

    /// <summary>
    /// Determines whether paste is enabled when the free POUs container is selected.
    /// </summary>
    /// <returns>
    /// <c>true</c> if paste is enabled for the free POUs container; otherwise, <c>false</c>.
    /// </returns>
    private bool PasteEnabledForFreePous()
    {
      // Grafcet content on the clipboard blocks pasting under the free POUs, user functions and
      // user function blocks nodes, whatever the management level.
      return _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.FreePousNode && base.PastePousCommandCanExecute() && !base.GrafcetInClipboard();
    }

    /// <summary>
    /// Determines whether [is paste enabled] [the specified item].
    /// </summary>
    /// <returns>
    /// <c>true</c> if [is paste enabled] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    private bool PasteEnabled()
    {
      if (_selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.ApplicationItem)
      {
        // On the application item, Grafcet content can be pasted only when the management level
        // supports Grafcet POUs. Any other content goes on to the base check.
        if ((base.GrafcetInClipboard() && ManagementLevel.Supports.SupportsGrafcetPous(base.CurrentProject.ManagementLevel)) || !base.GrafcetInClipboard())
        {
          return base.PastePousCommandCanExecute();
        }
      }

      return false;
    }

    /// <summary>
    /// Determines whether [is paste enabled for function] [the specified item].
    /// </summary>
    /// <returns>
    /// <c>true</c> if [is paste enabled for function] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    private bool PasteEnabledForFunction()
    {
      return _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.UserFunctionsItem && base.PastePousCommandCanExecute() && !base.GrafcetInClipboard();
    }

    /// <summary>
    /// Determines whether [is paste enabled for FB] [the specified item].
    /// </summary>
    /// <returns>
    /// <c>true</c> if [is paste enabled for FB] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    private bool PasteEnabledForFB()
    {
      return _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.UserFunctionBlocksNode && base.PastePousCommandCanExecute() && !base.GrafcetInClipboard();
    }

    #region Add new rung

    /// <summary>
    /// Determines whether [is add enabled for transition] [the specified item].
    /// </summary>
    /// <returns>
    /// <c>true</c> if [is add enabled for transition] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    private bool AddNewRungEnabledForTransition()
    {
      // This applies only to nodes that implement IPouTreeItemViewModel. Any other node, or no
      // selection at all, gives false.
      var item = _selectedApplicationItem as IPouTreeItemViewModel;
      if(item != null)
      switch (item.ProgramTreeItemType)
      {
        // The selectable kinds are MAST, FB transitions, event, UDF and UDFB POUs. Free POUs are
        // not among them.
        case ProgramTreeItemType.MastPou:
        case ProgramTreeItemType.FbTransitions:
        case ProgramTreeItemType.EventPou:
        case ProgramTreeItemType.UDFPou:
        case ProgramTreeItemType.UDFBPou:
          return base.AddNewRungCommandCanExecute();
        default:
          return false;
      }

      return false;
    }

    #endregion

    #region Delete rung

    /// <summary>
    /// Determines whether [is delete enabled for transition rung] [the specified item].
    /// </summary>
    /// <returns>
    /// <c>true</c> if [is delete enabled for transition rung] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    private bool DeleteRungEnabledForTransition()
    {
      // Deleting rungs is tied to a selected Transition node. Any other node disables the command,
      // even if rungs are sub-selected.
      return _selectedApplicationItem != null
      && _selectedApplicationItem.Type == ProgramTreeItemType.Transition
       && base.DeleteSelectedRungsCommandCanExecute();
    }

    #endregion

    #region Insert rung

    /// <summary>
    /// Determines whether [is insert enabled for transition] [the specified item].
    /// </summary>
    /// <returns>
    /// <c>true</c> if [is insert enabled for transition] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    private bool InsertRungEnabledForTransition()
    {
      // Inserting needs a rung view model on a Transition node with exactly one rung sub-selected,
      // because the insert position is taken from that single rung.
      var item = _selectedApplicationItem as IRungTreeItemViewModel;
      return item != null && _subSelectedRungs.Count == 1 && item.ProgramTreeItemType == ProgramTreeItemType.Transition && base.InsertRungCommandCanExecute();
    }

    #endregion

    #region Copy rung

    /// <summary>
    /// Determines whether [is copy enabled for transition rung] [the specified item].
    /// </summary>
    /// <returns>
    /// <c>true</c> if [is copy enabled for transition rung] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    private bool CopyRungEnabledForTransition()
    {
      if (_selectedApplicationItem != null)
      {
        // Copying rungs is allowed from both a Transition node and an FB transition step node.
        // Delete, insert and paste above allow Transition only.
        switch (_selectedApplicationItem.Type)
        {
          case ProgramTreeItemType.Transition:
          case ProgramTreeItemType.FbTransitionStep:
            return base.CopySelectedRungsCommandCanExecute();
          default:
            return false;
        }
      }

      return false;
    }

    #endregion

    #region Paste

    /// <summary>
    /// Determines whether [is paste enabled for transition] [the specified item].
    /// </summary>
    /// <returns>
    /// <c>true</c> if [is paste enabled for transition] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    private bool PasteEnabledForTransition()
    {
      var item = _selectedApplicationItem as IPouTreeItemViewModel;
      // These are the same POU node kinds that allow adding a rung in
      // AddNewRungEnabledForTransition.
      bool canPaste = item != null && (item.ProgramTreeItemType == ProgramTreeItemType.MastPou
                                    || item.ProgramTreeItemType == ProgramTreeItemType.FbTransitions
                                    || item.ProgramTreeItemType == ProgramTreeItemType.EventPou
                                    || item.ProgramTreeItemType == ProgramTreeItemType.UDFPou
                                    || item.ProgramTreeItemType == ProgramTreeItemType.UDFBPou);
      // Exactly one POU must be sub-selected, so the pasted rungs have a single target POU. With
      // zero or several POUs selected, paste is disabled.
      return canPaste && _subSelectedPous.Count == 1 && base.PasteRungsCommandCanExecute();
    }

    /// <summary>
    /// Determines whether [is paste enabled for rung] [the specified item].
    /// </summary>
    /// <returns>
    /// <c>true</c> if [is paste enabled for rung] [the specified item]; otherwise, <c>false</c>.
    /// </returns>
    private bool PasteEnabledForRung()
    {
      var item = _selectedApplicationItem as IRungTreeItemViewModel;
      // Paste above needs exactly one sub-selected rung on a Transition node, so that rung gives
      // the single insertion point.
      return item != null && item.ProgramTreeItemType == ProgramTreeItemType.Transition && _subSelectedRungs.Count == 1 && base.PasteRungsAboveSelectedRungCommandCanExecute();
    }

    #endregion
  }
}
