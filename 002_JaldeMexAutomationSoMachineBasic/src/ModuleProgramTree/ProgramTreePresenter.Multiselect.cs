/*
 * Extends single selection in the program tree to multiselection for two kinds of items: POUs
 * inside a program-tree subfolder, and rungs of the IL/Ladder POU that the program controller
 * currently has selected. A shift-click adds the range between the current anchor and the clicked
 * item to the controller's selected collection, then selects the clicked item through the
 * controller. A plain click toggles the clicked item instead. The presenter's CollectionChanged
 * handler is detached while the range is added and reattached before the clicked item is selected.
 * Clicks that fail the parent, type or POU checks fall back to single selection through
 * SelectedApplicationItem.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    #region

    using System.Linq;
    using Business.Controllers.ModuleProgramTree;
    using Business.Controllers.ModuleProgramWorkspace;
    using Business.Controllers.ModuleProgramWorkspace.Mapping;
    using Business.Controllers.ModuleProgramWorkspace.Program.Pou;
    using Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
    using Common.CommonCore.CopyService;
    using Common.CommonCore.UndoRedo;
    using Common.CommonCore.UndoRedo.UndoRedoCommands;
    using Entities;
    using ProgramTreeView;
    using ViewModels;

    #endregion

    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        #region Public methods

        public void MultiselectItem(PouTreeItemViewModel item, bool isShiftSelect)
        {
            // Only these four subfolder item types take part; any other type leaves the selection
            // untouched.
            if (item.Type == ProgramTreeItemType.OptionSubfolder
                || item.Type == ProgramTreeItemType.DataTypesSubfolder
                || item.Type == ProgramTreeItemType.FunctionBlocksSubfolder
                || item.Type == ProgramTreeItemType.ProgramsSubfolder)
            {
                // The anchor is the presenter's selected item, and it must share the clicked
                // item's parent and tree type, otherwise the click becomes a plain single
                // selection.
                if (_selectedApplicationItem != null
                    && _selectedApplicationItem.Parent == item.Parent
                    && _selectedApplicationItem.Type == item.Type)
                {
                    var selectedItemPou = _selectedApplicationItem as PouTreeItemViewModel;
                    if (selectedItemPou != null
                        && selectedItemPou.Pou != null)
                    {
                        // POUs of different runtime classes are never mixed in one selection; a
                        // mismatch falls through to single selection.
                        if (selectedItemPou.Pou.GetType() == item.Pou.GetType())
                        {
                            if (isShiftSelect)
                            {
                                // Positions in the shared parent's Children list bound the range.
                                int selectedPouIndex = selectedItemPou.Parent.Children.IndexOf(selectedItemPou);
                                int newPouIndex = item.Parent.Children.IndexOf(item);
                                // The clicked POU's controller is fetched here but selected only
                                // after the range is added, so it is the last one added.
                                PouController pouController = _programController.GetPouController(item.Pou.Id);   
                                // Detaching stops OnProgramControllerSelectedPousCollectionChanged
                                // from reacting to the bulk range insert; it is reattached before
                                // SelectPou.
                                _programController.SelectedPouControllers.CollectionChanged -= OnProgramControllerSelectedPousCollectionChanged;
                                // Example: anchor at 2, click at 5 adds indices 2, 3 and 4 in
                                // ascending order, and SelectPou adds 5. With anchor 5 and click
                                // 2, the else branch adds 5, 4 and 3 in descending order. Equal
                                // indices add nothing. Controllers already selected are skipped,
                                // so none are added twice.
                                if (selectedPouIndex < newPouIndex)
                                {
                                    _programController.SelectedPouControllers.AddRange(
                                        selectedItemPou.Parent.Children.Select(p => p as PouTreeItemViewModel)
                                            .Where(p =>
                                                selectedItemPou.Parent.Children.IndexOf(p) >= selectedPouIndex
                                                && selectedItemPou.Parent.Children.IndexOf(p) < newPouIndex
                                                && p.Pou.GetType() == _selectedPou.Pou.GetType()
                                                && !_programController.SelectedPouControllers.Contains(p.PouController))
                                            .OrderBy(p => selectedItemPou.Parent.Children.IndexOf(p))
                                            .Select(p => _programController.GetPouController(p.Pou.Id)));
                                }
                                else
                                {
                                    _programController.SelectedPouControllers.AddRange(
                                        selectedItemPou.Parent.Children.Select(p => p as PouTreeItemViewModel)
                                            .Where(p =>
                                                selectedItemPou.Parent.Children.IndexOf(p) <= selectedPouIndex
                                                && selectedItemPou.Parent.Children.IndexOf(p) > newPouIndex
                                                && p.Pou.GetType() == _selectedPou.Pou.GetType()
                                                && !_programController.SelectedPouControllers.Contains(p.PouController))
                                            .OrderByDescending(p => selectedItemPou.Parent.Children.IndexOf(p))
                                            .Select(p => _programController.GetPouController(p.Pou.Id)));
                                }
                                _programController.SelectedPouControllers.CollectionChanged += OnProgramControllerSelectedPousCollectionChanged;
                                // Runs with the handler attached, so the clicked POU's selection
                                // goes through the usual change handling.
                                _programController.SelectPou(pouController, true);
                                return;
                            }
                            // Without shift, only the clicked POU flips between selected and
                            // unselected.
                            _programController.ToggleSelectionOnPou(item.PouController);
                            return;
                        }
                        SelectedApplicationItem = item;
                    }
                    else
                    {
                        // The anchor is not a POU item or has no POU, so a range cannot be built.
                        SelectedApplicationItem = item;
                    }
                }
                else
                {
                    SelectedApplicationItem = item;
                } 
            }
        }

        public void MultiselectItem(RungTreeItemViewModel item, bool isShiftSelect)
        {
            if (item.Type == ProgramTreeItemType.Rung)
            {
                // Rung multiselection only applies when the selected POU is an IL/Ladder one;
                // otherwise the click does nothing here.
                var ilLadderController = _programController.SelectedPouController as IlLadderController;
                if (ilLadderController != null)
                {
                    // The clicked rung must belong to the same POU controller as the selected
                    // rung, otherwise it becomes a single selection.
                    if (ilLadderController.SelectedRung != null && ilLadderController.SelectedRung.PouController != null &&
                        ilLadderController.SelectedRung.PouController == item.IlLadderPouController)
                    {
                        if (ilLadderController.SelectedRung.RungViewModel.HasPendingChanges ||
                            ilLadderController.SelectedRung.RungViewModel.HasInvalidChanges)
                        {
                            // While connected, a rung with pending or invalid edits downgrades
                            // shift-select to a toggle.
                            if (ApplicationContext.IsConnected)
                            {
                                isShiftSelect = false;
                            }
                        }
                        if (isShiftSelect)
                        {
                            // The clicked rung is looked up by its Id and becomes the end of the
                            // range.
                            RungController newRung = ilLadderController.GetRungController(item.Id);
                            ilLadderController.SelectedRungs.CollectionChanged -=
                                OnIlLadderControllerSelectedRungsCollectionChanged;
                            // With no anchor rung, no range is added and only the clicked rung is
                            // selected.
                            if (_selectedRung != null)
                            {
                                // Example: anchor RungIndex 1, click 4 adds rungs 1, 2 and 3 in
                                // order. Anchor 4, click 1 adds 4, 3 and 2. Rungs already in
                                // SelectedRungs are skipped.
                                if (_selectedRung.Entity.RungIndex < newRung.Entity.RungIndex)
                                {
                                    ilLadderController.SelectedRungs.AddRange(
                                        ilLadderController.Rungs.Where(
                                            r =>
                                                r.Entity.RungIndex >= _selectedRung.Entity.RungIndex &&
                                                r.Entity.RungIndex < newRung.Entity.RungIndex &&
                                                !ilLadderController.SelectedRungs.Contains(r)).OrderBy(
                                                    r => r.Entity.RungIndex));
                                    
                                }
                                else
                                {
                                    ilLadderController.SelectedRungs.AddRange(
                                        ilLadderController.Rungs.Where(
                                            r =>
                                                r.Entity.RungIndex <= _selectedRung.Entity.RungIndex &&
                                                r.Entity.RungIndex > newRung.Entity.RungIndex &&
                                                !ilLadderController.SelectedRungs.Contains(r)).OrderByDescending(
                                                    r => r.Entity.RungIndex));                                                                        
                                }
                            }
                            ilLadderController.SelectedRungs.CollectionChanged +=
                                OnIlLadderControllerSelectedRungsCollectionChanged;
                            // The handler is attached again before this call, so the selection of
                            // the clicked rung is handled normally.
                            ilLadderController.SelectRung(newRung, false, true);
                        }
                        else
                        {
                            ilLadderController.ToggleSelectionOnRung(ilLadderController.GetRungController(item.Id));
                        }
                        // Returning skips the single-selection fallback for both the range and the
                        // toggle paths.
                        return;
                    }
                    else
                    {
                        // The clicked rung belongs to a different POU than the selected rung, so
                        // it replaces the selection.
                        SelectedApplicationItem = item;
                    }
                }
            }
        }

        #endregion
    }
}
