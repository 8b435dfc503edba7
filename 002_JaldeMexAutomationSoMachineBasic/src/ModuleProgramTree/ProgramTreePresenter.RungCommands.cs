/*
 * Exposes the program tree's context-menu commands for importing POUs, adding, inserting,
 * deleting, renaming, cutting, copying and pasting rungs, filling the watch list, and assigning or
 * unassigning free POUs to periodic and event nodes. Each command property builds its RelayCommand
 * on first read and caches it in a backing field, so every binding gets the same instance. The
 * can-execute delegates read shared selection state: _selectedApplicationItem, _subSelectedRungs,
 * _subSelectedPous and the ApplicationContext edit flags. They first check the selected item's
 * tree type, then pass the decision to the matching base-class check. Execute delegates mostly
 * forward to base-class methods or to _programController.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    using System;
    using System.Linq;
    using System.Windows.Input;
    using Business.Controllers.ModuleProgramTree;
    using Business.Controllers.ModuleProgramWorkspace;
    using Business.Controllers.ModuleProgramWorkspace.Mapping;
    using Business.Controllers.ModuleProgramWorkspace.Program.Pou;
    using Business.Helpers;
    using Common.CommonCore.CopyService;
    using Common.CommonCore.ManagementLevel;
    using Common.CommonCore.UndoRedo;
    using CustomerSoftware.Pace.ShellToolkit.ViewModel;
    using Entities.Program.CopyPaste;
    using Entities.Program.Pou;
    using UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
    using UI.DisplayModules.ModuleProgramTree.ViewModels;

    /// <summary>
    /// ProgramTreePresenter
    /// </summary>
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        #region Properties

        /// <summary>
        /// Both delegates read the selection when they run, not when the command is created, so the
        /// cached instance follows selection changes.
        /// </summary>
        public ICommand ImportAllPousCommand
        {
            get { return _importAllPousCommand ?? (_importAllPousCommand = new RelayCommand(ImportAllPousCommandExecute, ImportAllPousCommandCanExecute)); }
        }

        /// <summary>
        /// Needs a selection and permission to edit configuration. MastTask and FreePous folders
        /// always qualify. User function and function block folders qualify only when the project's
        /// management level supports those POU kinds. Every other type returns false, including
        /// single POU nodes.
        /// </summary>
        private bool ImportAllPousCommandCanExecute()
        {
            if (_selectedApplicationItem == null || !ApplicationContext.CanEditConfiguration)
            {
                return false;
            }

            switch (_selectedApplicationItem.Type)
            {
                case ProgramTreeItemType.MastTask:
                case ProgramTreeItemType.FreePous:
                    return true;
                case ProgramTreeItemType.UserFunctions:
                    return Common.CommonCore.ManagementLevel.Supports.SupportsUdfPous(CurrentProject.ManagementLevel);
                case ProgramTreeItemType.UserFunctionBlocks:
                    return Common.CommonCore.ManagementLevel.Supports.SupportsUdfbPous(CurrentProject.ManagementLevel);
                default:
                    return false;
            }
        }

        private void ImportAllPousCommandExecute()
        {
            // The check runs again because Execute can be called without CanExecute first. It
            // keeps the Type read below from hitting a null selection and blocks the import when
            // editing is not allowed.
            if (!ImportAllPousCommandCanExecute())
            {
                return;
            }

            // Each folder type allowed by the check maps to exactly one controller import, so no
            // other case is needed.
            switch (_selectedApplicationItem.Type)
            {
                case ProgramTreeItemType.MastTask:
                    _programController.ImportAllMastPous();
                    break;
                case ProgramTreeItemType.FreePous:
                    _programController.ImportAllFreePous();
                    break;
                case ProgramTreeItemType.UserFunctions:
                    _programController.ImportAllUserFunctionPous();
                    break;
                case ProgramTreeItemType.UserFunctionBlocks:
                    _programController.ImportAllUserFunctionBlockPous();
                    break;
            }
        }

        public ICommand AddNewRungCommand
        {
            get
            {
                // Execution is left to the base class. The predicate first requires the selection
                // to be a POU view model of a rung-holding kind. For example, a selected MastTask
                // folder returns false without asking the base check.
                return _addNewRungCommand ??
                       (_addNewRungCommand =
                           new RelayCommand(base.AddNewRungCommandExecute,
                               () =>
                               {
                                   var pouTreeItemViewModel = _selectedApplicationItem as IPouTreeItemViewModel;
                                   if (pouTreeItemViewModel != null)
                                   {
                                       // The same five kinds, MastPou, FreePou, Event,
                                       // UserFunction and UserFunctionBlock, also gate
                                       // PasteRungsCommand below.
                                       if (pouTreeItemViewModel.ProgramTreeItemType == ProgramTreeItemType.MastPou ||
                                           pouTreeItemViewModel.ProgramTreeItemType == ProgramTreeItemType.FreePou ||
                                           pouTreeItemViewModel.ProgramTreeItemType == ProgramTreeItemType.Event ||
                                           pouTreeItemViewModel.ProgramTreeItemType == ProgramTreeItemType.UserFunction ||
                                           pouTreeItemViewModel.ProgramTreeItemType == ProgramTreeItemType.UserFunctionBlock)
                                       {
                                           return base.AddNewRungCommandCanExecute();
                                       }
                                   }
                                   return false;
                               }));
            }
        }

        public ICommand DeleteSelectedRungsCommand
        {
            get
            {
                // Only plain Rung nodes qualify here, while copy and rename also accept
                // LibraryInstanceRung. The && short-circuit keeps the base check from running on a
                // null or non-rung selection.
                return _deleteSelectedRungsCommand ??
                       (_deleteSelectedRungsCommand = new RelayCommand(base.DeleteSelectedRungsCommandExecute,
                           () => _selectedApplicationItem != null &&
                                 _selectedApplicationItem.Type == ProgramTreeItemType.Rung &&
                                 base.DeleteSelectedRungsCommandCanExecute()));
            }
        }

        public ICommand InsertRungCommand
        {
            get
            {
                return _insertRungCommand ??
                    (_insertRungCommand = new RelayCommand(base.InsertRungCommandExecute,
                        () =>
                        {
                            // The selected item must be a rung view model of type Rung.
                            var rungItem = _selectedApplicationItem as IRungTreeItemViewModel;
                            // Exactly one sub-selected rung is required, so a multi-rung selection
                            // disables insert even when the focused item is a rung.
                            return ((rungItem != null) && _subSelectedRungs.Count() == 1 && rungItem.ProgramTreeItemType == ProgramTreeItemType.Rung && base.InsertRungCommandCanExecute());
                        }));
            }
        }

        public ICommand RenameRungCommand
        {
            get
            {
                return _renameRungCommand ??
                       (_renameRungCommand = new RelayCommand(
                           () =>
                           {
                               // Renaming only flips the item into inline edit mode; the view
                               // handles the text edit. There is no null check because the command
                               // runs only after the predicate found a selection.
                               _selectedApplicationItem.RenamingMode = true;
                           },
                           () =>
                           {
                               // A Rung needs exactly one sub-selected rung, but a
                               // LibraryInstanceRung qualifies whatever the sub-selection count.
                               if (_selectedApplicationItem != null &&
                                   ((_selectedApplicationItem.Type == ProgramTreeItemType.Rung && _subSelectedRungs.Count == 1) ||
                                   _selectedApplicationItem.Type == ProgramTreeItemType.LibraryInstanceRung))
                               {
                                   // Every sub-selected rung's POU controller must be unlocked.
                                   // With an empty sub-selection, All returns true, so a
                                   // library-instance rung then depends only on
                                   // CanEditMetadataObject.
                                   return _subSelectedRungs.All(rung => ((PouController)rung.PouController).IsUnlocked) &&
                                          ApplicationContext.CanEditMetadataObject;
                               }
                               return false;
                           }));
            }
        }

        public ICommand CutSelectedRungsCommand
        {
            get
            {
                // Unlike copy, this property adds no type filter of its own; all gating is inside
                // CutSelectedRungsCommandCanExecute.
                return _cutSelectedRungsCommand ??
                       (_cutSelectedRungsCommand = new RelayCommand(CutSelectedRungsCommandExecute,
                           CutSelectedRungsCommandCanExecute));
            }
        }

        public ICommand CopySelectedRungsCommand
        {
            get
            {
                return _copySelectedRungsCommand ??
                       (_copySelectedRungsCommand = new RelayCommand(CopySelectedRungsCommandExecute,
                           () =>
                           {
                               // Copy accepts both plain rungs and library-instance rungs before
                               // asking CopySelectedRungsCommandCanExecute.
                               if (_selectedApplicationItem != null &&
                                   (_selectedApplicationItem.Type == ProgramTreeItemType.Rung ||
                                    _selectedApplicationItem.Type == ProgramTreeItemType.LibraryInstanceRung))
                               {
                                   return CopySelectedRungsCommandCanExecute();
                               }
                               return false;
                           }));
            }
        }

        public ICommand PasteRungsCommand
        {
            get
            {
                return _pasteRungsCommand ??
                       (_pasteRungsCommand =
                           new RelayCommand(base.PasteRungsCommandExecute,
                               () =>
                               {
                                   var pouTreeItemViewModel = _selectedApplicationItem as IPouTreeItemViewModel;

                                   // Rungs can be pasted only into a node that holds rungs
                                   // directly: a mast or free POU, an event, or a user function or
                                   // function block.
                                   bool condition = pouTreeItemViewModel != null &&
                                                    (pouTreeItemViewModel.ProgramTreeItemType == ProgramTreeItemType.MastPou ||
                                                     pouTreeItemViewModel.ProgramTreeItemType == ProgramTreeItemType.FreePou ||
                                                     pouTreeItemViewModel.ProgramTreeItemType == ProgramTreeItemType.Event ||
                                                     pouTreeItemViewModel.ProgramTreeItemType == ProgramTreeItemType.UserFunction ||
                                                     pouTreeItemViewModel.ProgramTreeItemType == ProgramTreeItemType.UserFunctionBlock);

                                   // Exactly one sub-selected POU is required, so the paste target
                                   // is never ambiguous. The base check runs last, only when the
                                   // cheaper checks pass.
                                   return condition && _subSelectedPous.Count == 1 && base.PasteRungsCommandCanExecute();
                               }));
            }
        }

        public ICommand PasteRungsAboveSelectedRungCommand
        {
            get
            {
                return _pasteRungsAboveSelectedRungCommand ??
                    (_pasteRungsAboveSelectedRungCommand = new RelayCommand(base.PasteRungsAboveSelectedRungCommandExecute,
                        () =>
                        {
                            // Pasting above a rung needs a rung view model of type Rung as the
                            // anchor.
                            var rungItem = _selectedApplicationItem as IRungTreeItemViewModel;
                            // As with insert, exactly one sub-selected rung gives a single
                            // position for the pasted rungs.
                            return ((rungItem != null) && (rungItem.ProgramTreeItemType == ProgramTreeItemType.Rung) && _subSelectedRungs.Count() == 1 && base.PasteRungsAboveSelectedRungCommandCanExecute());
                        }));
            }
        }

        public ICommand AddRungObjectsToWatchList
        {
            get
            {
                // Both the execute and can-execute logic live in the named methods; this property
                // only caches the command.
                return _addRungObjectsToWatchList ??
                       (_addRungObjectsToWatchList = new RelayCommand(AddRungObjectsToWatchListExecute, AddRungObjectsToWatchListCanExecute));
            }
        }

        public ICommand AssignFreePouCommand
        {
            get
            {
                return _assignFreePouCommand ?? (_assignFreePouCommand =
                    new RelayCommand(() =>
                                    {
                                        // A periodic node uses the parameterless assign. An event
                                        // node passes its event address, and only when the
                                        // selection is an EventNodeTreeItemViewModel. Any other
                                        // type does nothing.
                                        if (_selectedApplicationItem.Type == ProgramTreeItemType.Periodic)
                                            AssignFreePouCommandExecute();
                                        else if (_selectedApplicationItem.Type == ProgramTreeItemType.Event)
                                        {
                                            var eventNodeTreeItemViewModel = _selectedApplicationItem as EventNodeTreeItemViewModel;
                                            if (eventNodeTreeItemViewModel != null)
                                            {
                                                AssignFreePouCommandExecute(eventNodeTreeItemViewModel.EventAddress);
                                            }
                                        }
                                    }, AssignFreePouCommandCanExecute));
            }
        }

        /// <summary>
        /// True for a periodic node, or for an event node that is a PouTreeItemViewModel with no
        /// POU yet. The node must have no children, and the base add-free-POU check must pass.
        /// </summary>
        private bool AddNewFreePouToEventOrFastCommandCanExecute()
        {            
            if (_selectedApplicationItem != null)
            {
                if (_selectedApplicationItem.Type == ProgramTreeItemType.Periodic
                    || (_selectedApplicationItem.Type == ProgramTreeItemType.Event && (_selectedApplicationItem as PouTreeItemViewModel) != null && (_selectedApplicationItem as PouTreeItemViewModel).Pou == null))
                {
                    if (!_selectedApplicationItem.HasChildren)
                    {
                        return AddNewFreePouCommandCanExecute();
                    }
                }
            }

            return false;
        }

        private bool PasteFreePouToEventOrFastCommandCanExecute()
        {
            if (_selectedApplicationItem != null)
            {
                // && binds tighter than ||. So a periodic node must have zero children, while any
                // event node passes this step.
                if (_selectedApplicationItem.Type == ProgramTreeItemType.Periodic && _selectedApplicationItem.Children.Count == 0
                    || _selectedApplicationItem.Type == ProgramTreeItemType.Event)
                {
                    // The HasChildren test then applies to both cases, so an event node with
                    // children is still rejected. Paste must also be allowed in general.
                    if (!_selectedApplicationItem.HasChildren && PastePousCommandCanExecute())
                    {
                        // Only the four POU copy-paste types in the clipboard can fill a periodic
                        // or event slot. Any other clipboard content returns false.
                        if (ClipboardHelper.GetClipboardType() == typeof(MastIlLadderPouCopyPaste)
                            || ClipboardHelper.GetClipboardType() == typeof(PeriodicPouCopyPaste)
                            || ClipboardHelper.GetClipboardType() == typeof(EventPouCopyPaste)
                            || ClipboardHelper.GetClipboardType() == typeof(FreePouCopyPaste))
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Uses the same node rules as the add check above, plus permission to edit configuration.
        /// The final decision goes to the base assign check.
        /// </summary>
        private bool AssignFreePouCommandCanExecute()
        {
            if (_selectedApplicationItem != null && ApplicationContext.CanEditConfiguration)
            {                
                if (_selectedApplicationItem.Type == ProgramTreeItemType.Periodic
                    || (_selectedApplicationItem.Type == ProgramTreeItemType.Event && (_selectedApplicationItem as PouTreeItemViewModel) != null && (_selectedApplicationItem as PouTreeItemViewModel).Pou == null))
                {
                    if (!_selectedApplicationItem.HasChildren)
                    {
                        return base.AssignFreePouCommandCanExecute();
                    }
                }
            }
            return false;
        }

        public ICommand UnassignFreePouCommand
        {
            get
            {
                return _unassignFreePouCommand ?? (_unassignFreePouCommand =

                    new RelayCommand(() =>
                                         {
                                             // On a periodic node that has at least one child
                                             // holding a POU, the first child's POU is unassigned
                                             // and the method returns.
                                             if (_selectedApplicationItem.Type == ProgramTreeItemType.Periodic)
                                             {
                                                 if (_selectedApplicationItem.Children.Any(c => (c as IPouTreeItemViewModel) != null && (c as IPouTreeItemViewModel).Pou != null))
                                                 {
                                                     var child = _selectedApplicationItem.Children.First() as IPouTreeItemViewModel;
                                                     if (child != null)
                                                     {
                                                         // The POU is passed as a Subroutine; a POU of
                                                         // another type arrives as null.
                                                         UnassignFreePouCommandExecute(child.Pou as Subroutine);
                                                     }
                                                     return;
                                                 }
                                             }

                                             // Otherwise, for example on an event node, the
                                             // selected item's own POU is unassigned when the item
                                             // is a POU view model.
                                             var item = _selectedApplicationItem as IPouTreeItemViewModel;
                                             if (item != null)
                                             {
                                                 UnassignFreePouCommandExecute(item.Pou as Subroutine);
                                             }
                                         },
                                        UnassignFreePouCommandCanExecute));
            }
        }

        private bool UnassignFreePouCommandCanExecute()
        {
            // Fast-task path: a periodic node with at least one child holding a POU, and the base
            // fast-task unassign check passes.
            var unassignFastPous = _selectedApplicationItem != null && _selectedApplicationItem.Type == ProgramTreeItemType.Periodic
                                   && _selectedApplicationItem.Children.Any(c => (c as IPouTreeItemViewModel) != null && (c as IPouTreeItemViewModel).Pou != null)
                                   && UnassignFreePouCommandForFastTaskCanExecute();

            // Event path: the base event check passes and the event node itself holds a POU. For
            // example, an empty event node gives false here.
            var unassignEventPous = _selectedApplicationItem != null &&
                                    _selectedApplicationItem.Type == ProgramTreeItemType.Event
                                    && UnassignFreePouCommandForEventCanExecute()
                                    && (_selectedApplicationItem as PouTreeItemViewModel) != null
                                    && (_selectedApplicationItem as PouTreeItemViewModel).Pou != null;

            // Either path is enough, but both need configuration editing rights. The two path
            // values are computed before this flag is tested.
            return ApplicationContext.CanEditConfiguration && (unassignFastPous || unassignEventPous);
        }
        #endregion Properties

        #region ITextBoxEditionMode Implementation

        /// <summary>
        /// Declared to satisfy ITextBoxEditionMode; nothing in this code raises it.
        /// </summary>
        public event EventHandler<TextBoxEditionModeEventArgs> TextBoxEditionChanging;

        #endregion ITextBoxEditionMode Implementation
    }
}
