/*
 * Exposes the program workspace's editor actions as ICommand properties that are built lazily for
 * the view to bind to. Nearly every command is a pair of private CanExecute and Execute methods.
 * Each casts SelectedPouController to IlLadderController and forwards to the matching method on
 * it, so a selection of any other type disables the command and makes Execute do nothing. The cast
 * is repeated on every call, so the cached command objects follow changes of SelectedPouController
 * without being rebuilt. The POU-creation commands are gated on ApplicationContext state instead,
 * and the Grafcet command moves the selection from a step POU back to its grafcet POU.
 */
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Prism.Events;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;

using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;

using WPFDocking = Syncfusion.Windows.Tools.Controls.DockingManager;
using System.Linq;
using Syncfusion.Windows.Tools.Controls;
using Xceed.Wpf.Toolkit;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System.Xml.XPath;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    using System;
    using System.Linq;
    using System.Windows;

    /// <summary>
    /// Program Workspace Presenter
    /// </summary>
    public partial class ProgramWorkspacePresenter : Business.Controllers.ModuleProgramWorkspace.ProgramWorkspaceController, ICopyService, IGrafcetPresenterManager
    {
        #region ICommand Implementation

        #region Ladder to IL

        /// <summary>
        /// Convert From Il To Ladder Command
        /// </summary>
        private bool ConvertFromIlToLadderCanExecute()
        {
            // Returns false when no POU is selected or the selected controller is not an
            // IlLadderController. Otherwise the ladder controller decides, given the entry at
            // index 0 of RungController.Languages.
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            return (ladderPouController != null && ladderPouController.ConvertSelectedPouCanExecute(RungController.Languages[0]));
        }

        /// <summary>
        /// Convert From Il To Ladder Command
        /// </summary>
        private void ConvertFromIlToLadderExecute()
        {
            // Uses the same cast as the CanExecute, and does nothing when it fails. The language
            // entry at index 0 is passed to ConvertSelectedPouExecute together with true as its
            // second argument.
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            if (ladderPouController != null)
                ladderPouController.ConvertSelectedPouExecute(RungController.Languages[0], true);
        }
        #endregion

        #region Convert Ladder to Il

        /// <summary>
        /// ConvertFromLadderToIl Command
        /// </summary>
        public ICommand ConvertFromLadderToIlCommand
        {
            get
            {
                // The command is built on first read and kept in the backing field. Every binding
                // therefore gets the same RelayCommand instance, and its can-execute wiring stays
                // on one object rather than on a new one for each get.
                return _convertPouFromLadderToIlCommand ?? (_convertPouFromLadderToIlCommand = new RelayCommand(ConvertFromLadderToIlExecute,
                    ConvertFromLadderToIlCanExecute));
            }
        }

        /// <summary>
        /// ConvertFromLadderToIl CanExecute
        /// </summary>
        private bool ConvertFromLadderToIlCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Mirrors the IL-to-Ladder check. It calls the same ConvertSelectedPouCanExecute
            // method and differs only in passing the entry at index 1 of RungController.Languages
            // instead of index 0.
            return (ladderPouController != null && ladderPouController.ConvertSelectedPouCanExecute(RungController.Languages[1]));
        }

        /// <summary>
        /// ConvertFromLadderToIl Execute
        /// </summary>
        private void ConvertFromLadderToIlExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Uses index 1 of RungController.Languages, as its CanExecute does. If one index
            // changed without the other, the enabled state would be computed for one conversion
            // while a different one ran.
            if (ladderPouController != null)
                ladderPouController.ConvertSelectedPouExecute(RungController.Languages[1], true);
        }
        #endregion

        /// <summary>
        /// This is a plain auto property. Setting it raises no change notification from this code.
        /// </summary>
        public bool LadderToolbarMenuOpened { get; set; }

        #region Full Screen

        /// <summary>
        /// FullScreenMode Command
        /// </summary>
        public ICommand FullScreenCommand
        {
            // No can-execute predicate is passed, so this command does not depend on the selected
            // POU or on the application state.
            get { return _fullScreenCommand ?? (_fullScreenCommand = new RelayCommand(SetFullScreenExecute)); }
        }
        #endregion

        /// <summary>
        /// Hide/Show Rungs Informations Command
        /// </summary>
        public ICommand HideRungsInformationsCommand
        {
            // Like FullScreenCommand, this is built without a can-execute predicate. The work is
            // done entirely in ShowHideRungsInformations.
            get { return _hideRungsInformationsCommand ?? (_hideRungsInformationsCommand = new RelayCommand(ShowHideRungsInformations)); }
        }

        /// <summary>
        /// Unlock User Function Command
        /// </summary>
        public ICommand UnlockUserFunctionCommand
        {
            // Unlike the ladder commands, this one has its own UnlockUserFunctionCanExecute rule
            // instead of casting the selected POU here.
            get { return _unlockUserFunctionCommand ?? (_unlockUserFunctionCommand = new RelayCommand(UnlockUserFunctionExecute, UnlockUserFunctionCanExecute)); }
        }

        #region Programs & Rungs

        #region Programs

        /// <summary>
        /// AddNewPouCommand Command
        /// </summary>
        public ICommand AddNewPouCommand
        {
            get
            {
                // Enabled only while the application is not running and the configuration can be
                // edited. The selected POU plays no part, so this command works even when no
                // editor is open.
                return _addNewPouCommand ?? (_addNewPouCommand = new RelayCommand(AddNewMastPouCommandExecute,
                    () => !base.ApplicationContext.IsRunning &&
                          base.ApplicationContext.CanEditConfiguration));
            }
        }

        /// <summary>
        /// AddNewGrafcetPouCommand Command
        /// </summary>
        public ICommand AddNewGrafcetPouCommand
        {
            get
            {
                // Uses the same running and editability gate as AddNewPouCommand, but the POU is
                // created through AddNewGrafcetMastPouCommandExecute.
                return _addNewGrafcetPouCommand ?? (_addNewGrafcetPouCommand = new RelayCommand(AddNewGrafcetMastPouCommandExecute,
                    () => !base.ApplicationContext.IsRunning &&
                          base.ApplicationContext.CanEditConfiguration));
            }
        }

        /// <summary>
        /// AddNewFreePouCommand Command
        /// </summary>
        public ICommand AddNewFreePouCommand
        {
            get
            {
                // The && chain stops at the first false condition, so the null checks on
                // CurrentProject and SoftwareConfiguration protect the later AllSubroutines
                // access. The limit is strict: with a limit of 10, nine existing subroutines leave
                // the command enabled and a tenth disables it. Count() enumerates AllSubroutines
                // each time the predicate is evaluated.
                return _addNewFreePouCommand ?? (_addNewFreePouCommand = new RelayCommand(AddNewFreePouCommandExecute,
                    () => CurrentProject != null
                        && CurrentProject.SoftwareConfiguration != null
                        && !base.ApplicationContext.IsRunning
                        && base.ApplicationContext.CanEditConfiguration
                        && CurrentProject.SoftwareConfiguration.AllSubroutines.Count() < PlcObjectLimitationConstants.SubroutineLimitation));
            }
        }

        /// <summary>
        /// AddNewUserFunctionPouCommand Command
        /// </summary>
        public ICommand AddNewUserFunctionPouCommand
        {
            get
            {
                // Uses the same running and editability gate as the other add-POU commands. No
                // subroutine limit is checked for user functions.
                return _addNewUserFunctionPouCommand ?? (_addNewUserFunctionPouCommand = new RelayCommand(AddNewUserFunctionPouExecute,
                    () => !base.ApplicationContext.IsRunning &&
                          base.ApplicationContext.CanEditConfiguration));
            }
        }

        #endregion Programs

        #region Rungs

        /// <summary>
        ///  Add New Rung Command
        /// </summary>
        public ICommand AddNewRungCommand
        {
            get
            {
                // This explicit null check is the same lazy caching that other properties write
                // with ??, and the two forms behave the same.
                if (_addNewRungCommand == null)
                {
                    _addNewRungCommand = new RelayCommand(AddNewRungExecute, AddNewRungCanExecute);
                }
                return _addNewRungCommand;
            }
        }


        private bool AddNewRungCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Whether a rung can be appended is decided by the ladder controller's own rule. The
            // presenter adds only the type check.
            return (ladderPouController != null && ladderPouController.AddNewRungCommandCanExecute());
        }

        private void AddNewRungExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            if (ladderPouController != null)
            {
                // Reached only with an IlLadderController selected, and the rung is added to that
                // controller's POU.
                ladderPouController.AddNewRungCommandExecute();
            }
        }

        /// <summary>
        ///  Insert Rung Command
        /// </summary>
        public ICommand InsertRungCommand
        {
            get
            {
                if (_insertRungCommand == null)
                {
                    // Cached like the other commands, so insertion is enabled or disabled by the
                    // controller's InsertRungCommandCanExecute on each query.
                    _insertRungCommand = new RelayCommand(InsertRungExecute, InsertRungCanExecute);
                }
                return _insertRungCommand;
            }
        }

        private bool InsertRungCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            return (ladderPouController != null && ladderPouController.InsertRungCommandCanExecute());
        }

        private void InsertRungExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            if (ladderPouController != null)
            {
                ladderPouController.InsertRungCommandExecute();
            }
        }

        /// <summary>
        ///  Delete Rung Command
        /// </summary>
        public ICommand DeleteRungCommand
        {
            get
            {
                if (_deleteRungCommand == null)
                {
                    // This is the generic RelayCommand. The RungController comes from the command
                    // parameter supplied by the binding, so the rung acted on is whatever the view
                    // passes, not the current rung selection.
                    _deleteRungCommand = new RelayCommand<RungController>(DeleteRungCommandExecute, DeleteRungCommandCanExecute);
                }
                return _deleteRungCommand;
            }
        }

        private bool DeleteRungCommandCanExecute(RungController r)
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // The parameter goes to the ladder controller unchanged, including a null or a rung
            // from elsewhere. The controller decides whether that rung can be deleted.
            return (ladderPouController != null && ladderPouController.DeleteRungCommandCanExecute(r));
        }

        private void DeleteRungCommandExecute(RungController r)
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            if (ladderPouController != null)
            {
                // Passes true as the second argument, in the same way the convert commands do with
                // ConvertSelectedPouExecute.
                ladderPouController.DeleteRungCommandExecute(r, true);
            }
        }

        /// <summary>
        /// PasteRungsCommand Command
        /// </summary>
        public ICommand PasteRungsCommand
        {
            get
            {
                if (_pasteRungsCommand == null)
                    _pasteRungsCommand = new RelayCommand(PasteRungsCommandExecute, PasteRungsCommandCanExecute);

                return _pasteRungsCommand;
            }
        }

        private bool PasteRungsCommandCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Here the paste rule comes only from the controller, with no condition on how many
            // rungs are selected.
            return (ladderPouController != null && ladderPouController.PasteRungsCommandCanExecute());
        }

        private void PasteRungsCommandExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Passes -1, which is never a valid rung index. This gives the controller a value it
            // can tell apart from the real index that PasteRungsAboveSelectedRungCommand passes.
            if (ladderPouController != null)
                ladderPouController.PasteRungsCommandExecute(-1);
        }

        /// <summary>
        /// PasteRungsAboveSelectedRungCommand Command
        /// </summary>
        public ICommand PasteRungsAboveSelectedRungCommand
        {
            get
            {
                if (_pasteRungsAboveSelectedRungCommand == null)
                    _pasteRungsAboveSelectedRungCommand = new RelayCommand(PasteRungsAboveSelectedRungCommandExecute, PasteRungsAboveSelectedRungCommandCanExecute);

                return _pasteRungsAboveSelectedRungCommand;
            }
        }

        private bool PasteRungsAboveSelectedRungCommandCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Adds a single-selection rule on top of the controller's paste check. With zero, two
            // or more selected rungs there is no single rung to paste above, so the command stays
            // disabled.
            return (ladderPouController != null && ladderPouController.PasteRungsCommandCanExecute() && ladderPouController.SelectedRungs.Count == 1);
        }

        private void PasteRungsAboveSelectedRungCommandExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            if (ladderPouController != null)
                ladderPouController.PasteRungsCommandExecute(GetSelectedRungController().Entity.RungIndex);
        }

        /// <summary>
        /// DeleteSelectedRungCommand Command
        /// </summary>
        public ICommand DeleteSelectedRungCommand
        {
            get
            {
                if (_deleteSelectedRungCommand == null)
                    _deleteSelectedRungCommand = new RelayCommand(DeleteSelectedRungCommandExecute, DeleteSelectedRungCommandCanExecute);

                return _deleteSelectedRungCommand;
            }
        }

        private bool DeleteSelectedRungCommandCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Deletion of the current selection is allowed or refused by the controller alone. The
            // cut command also depends on this check.
            return (ladderPouController != null && ladderPouController.DeleteSelectedRungCommandCanExecute());
        }

        private void DeleteSelectedRungCommandExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            if (ladderPouController != null)
                ladderPouController.DeleteSelectedRungCommandExecute();
        }

        /// <summary>
        /// CopySelectedRungsCommand Command
        /// </summary>
        public ICommand CopySelectedRungsCommand
        {
            get
            {
                if (_copySelectedRungsCommand == null)
                    _copySelectedRungsCommand = new RelayCommand(CopySelectedRungsCommandExecute, CopySelectedRungsCommandCanExecute);

                return _copySelectedRungsCommand;
            }
        }

        private bool CopySelectedRungsCommandCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Also forms the first half of the cut condition.
            return (ladderPouController != null && ladderPouController.CopySelectedRungsCommandCanExecute());
        }

        private void CopySelectedRungsCommandExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Copies through the ladder controller. The cut command reuses this method as its
            // first step.
            if (ladderPouController != null)
                ladderPouController.CopySelectedRungsCommandExecute();
        }

        /// <summary>
        /// CutSelectedRungsCommand Command
        /// </summary>
        public ICommand CutSelectedRungsCommand
        {
            get
            {
                if (_cutSelectedRungsCommand == null)
                    _cutSelectedRungsCommand = new RelayCommand(CutSelectedRungsCommandExecute, CutSelectedRungsCommandCanExecute);

                return _cutSelectedRungsCommand;
            }
        }

        private void CutSelectedRungsCommandExecute()
        {
            // Both conditions are checked again because Execute can be called without a command
            // source evaluating CanExecute first. If either check fails, neither the copy nor the
            // delete runs.
            if (CutSelectedRungsCommandCanExecute())
            {
                // The copy runs first, while the selected rungs still exist. Swapping the two
                // calls would delete the selection before it could be copied.
                CopySelectedRungsCommandExecute();
                DeleteSelectedRungCommandExecute();
            }
        }

        private bool CutSelectedRungsCommandCanExecute()
        {
            // Cut is allowed only when both halves are allowed. If copying is possible but
            // deleting is not, the command is disabled rather than falling back to a plain copy.
            return CopySelectedRungsCommandCanExecute() && DeleteSelectedRungCommandCanExecute();
        }

        /// <summary>
        /// RenameSelectedRungCommand Command
        /// </summary>
        public ICommand RenameSelectedRungCommand
        {
            get
            {
                if (_renameSelectedRungCommand == null)
                    _renameSelectedRungCommand = new RelayCommand(RenameSelectedRungCommandExecute, RenameSelectedRungCommandCanExecute);

                return _renameSelectedRungCommand;
            }
        }

        private bool RenameSelectedRungCommandCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Like paste-above, renaming also requires exactly one selected rung, in addition to
            // the controller's own check.
            return (ladderPouController != null && ladderPouController.RenameSelectedRungCommandCanExecute() && ladderPouController.SelectedRungs.Count == 1);
        }

        private void RenameSelectedRungCommandExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            if (ladderPouController != null)
                ladderPouController.RenameSelectedRungCommandExecute();
        }
        #endregion
        #endregion

        #region Selected Items

        /// <summary>
        /// DeleteSelectedItems Command
        /// </summary>
        public ICommand DeleteSelectedItemsCommand
        {
            get
            {
                if (_deleteSelectedItemsCommand == null)
                    _deleteSelectedItemsCommand = new RelayCommand(DeleteSelectedLadderItemsExecute, DeleteSelectedLadderItemsCanExecute);

                return _deleteSelectedItemsCommand;
            }
        }

        /// <summary>
        /// DeleteSelectedLadderItems CanExecute
        /// </summary>
        private bool DeleteSelectedLadderItemsCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            return (ladderPouController != null && ladderPouController.DeleteSelectedLadderItemsCanExecute());
        }

        /// <summary>
        /// DeleteSelectedLadderItems Execute
        /// </summary>
        private void DeleteSelectedLadderItemsExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Removes whatever items the ladder controller holds as selected. The presenter passes
            // no selection of its own.
            if (ladderPouController != null)
                ladderPouController.DeleteSelectedLadderItemsExecute();
        }
        #endregion

        /// <summary>
        /// AddRungObjectsToWatchList Command
        /// </summary>
        public ICommand AddRungObjectsToWatchList
        {
            get
            {
                // Unlike its neighbours, this property has no Command suffix, so bindings must use
                // the name exactly as it stands.
                return _addRungObjectsToWatchList ?? (_addRungObjectsToWatchList = new RelayCommand(AddRungObjectsToWatchListExecute, AddRungObjectsToWatchListCanExecute));
            }
        }
        #region Column & Lines
        /// <summary>
        /// InsertLadderLineCommand Command
        /// </summary>
        public ICommand InsertLadderLineCommand
        {
            get
            {
                if (_insertLadderLineCommand == null)
                    _insertLadderLineCommand = new RelayCommand(InsertLadderLineCommandExecute, InsertLadderLineCommandCanExecute);

                return _insertLadderLineCommand;
            }
        }

        private bool InsertLadderLineCommandCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Where a line may be inserted is decided by the ladder controller. This method only
            // rules out a missing or non-ladder selection.
            return (ladderPouController != null && ladderPouController.InsertLadderLineCommandCanExecute());
        }

        private void InsertLadderLineCommandExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            if (ladderPouController != null)
                ladderPouController.InsertLadderLineCommandExecute();
        }

        /// <summary>
        /// DeleteLadderLineCommand Command
        /// </summary>
        public ICommand DeleteLadderLineCommand
        {
            get
            {
                if (_deleteLadderLineCommand == null)
                    _deleteLadderLineCommand = new RelayCommand(DeleteLadderLineCommandExecute, DeleteLadderLineCommandCanExecute);

                return _deleteLadderLineCommand;
            }
        }

        private bool DeleteLadderLineCommandCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Whether a line can be removed is decided entirely by the controller.
            return (ladderPouController != null && ladderPouController.DeleteLadderLineCommandCanExecute());
        }

        private void DeleteLadderLineCommandExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            if (ladderPouController != null)
                ladderPouController.DeleteLadderLineCommandExecute();
        }

        /// <summary>
        /// InsertLadderColumnCommand Command
        /// </summary>
        public ICommand InsertLadderColumnCommand
        {
            get
            {
                if (_insertLadderColumnCommand == null)
                    _insertLadderColumnCommand = new RelayCommand(InsertLadderColumnCommandExecute, InsertLadderColumnCommandCanExecute);

                return _insertLadderColumnCommand;
            }
        }

        private bool InsertLadderColumnCommandCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Column insertion follows the same delegation; only the type check lives here.
            return (ladderPouController != null && ladderPouController.InsertLadderColumnCommandCanExecute());
        }

        private void InsertLadderColumnCommandExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            if (ladderPouController != null)
                ladderPouController.InsertLadderColumnCommandExecute();
        }

        /// <summary>
        /// DeleteLadderColumnCommand Command
        /// </summary>
        public ICommand DeleteLadderColumnCommand
        {
            get
            {
                if (_deleteLadderColumnCommand == null)
                    _deleteLadderColumnCommand = new RelayCommand(DeleteLadderColumnCommandExecute, DeleteLadderColumnCommandCanExecute);

                return _deleteLadderColumnCommand;
            }
        }

        private bool DeleteLadderColumnCommandCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Column removal is allowed or refused by the ladder controller.
            return (ladderPouController != null && ladderPouController.DeleteLadderColumnCommandCanExecute());
        }

        private void DeleteLadderColumnCommandExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            if (ladderPouController != null)
                ladderPouController.DeleteLadderColumnCommandExecute();
        }

        /// <summary>
        /// IncreaseColumnCountCommand Command
        /// </summary>
        public ICommand IncreaseColumnCountCommand
        {
            get
            {
                if (_increaseColumnCountCommand == null)
                    _increaseColumnCountCommand = new RelayCommand(IncreaseColumnCountExecute, IncreaseColumnCountCanExecute);

                return _increaseColumnCountCommand;
            }
        }

        private bool IncreaseColumnCountCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // The limit on increasing the column count is enforced inside the controller, not
            // here.
            return (ladderPouController != null && ladderPouController.IncreaseColumnCountCanExecute());
        }

        private void IncreaseColumnCountExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            if (ladderPouController != null)
                ladderPouController.IncreaseColumnCountExecute();
        }

        /// <summary>
        /// ReduceColumnCountCommand Command
        /// </summary>
        public ICommand ReduceColumnCountCommand
        {
            get
            {
                if (_reduceColumnCountCommand == null)
                    _reduceColumnCountCommand = new RelayCommand(ReduceColumnCountExecute, ReduceColumnCountCanExecute);

                return _reduceColumnCountCommand;
            }
        }

        private bool ReduceColumnCountCanExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            // Likewise, the lower bound on the column count is enforced by the controller.
            return (ladderPouController != null && ladderPouController.ReduceColumnCountCanExecute());
        }

        private void ReduceColumnCountExecute()
        {
            IlLadderController ladderPouController = this.SelectedPouController as IlLadderController;
            if (ladderPouController != null)
                ladderPouController.ReduceColumnCountExecute();
        }

        #endregion 
        #region Grafcet specific

        /// <summary>
        /// GoBackInGrafcetView Command
        /// </summary>
        public ICommand GoBackInGrafcetViewCommand
        {
            // The enable rule is GoBackInGrafcetViewCanExecute, and the command is cached like the
            // others.
            get { return _goBackInGrafcetViewCommand ?? (_goBackInGrafcetViewCommand = new RelayCommand(GoBackInGrafcetViewExecute, GoBackInGrafcetViewCanExecute)); }
        }

        private void GoBackInGrafcetViewExecute()
        {
            // Only a StepPouController has a grafcet to return to here. Any other selected type
            // makes the call do nothing.
            StepPouController currentPou = this.SelectedPouController as StepPouController;
            if (currentPou != null)
            {
                // The id is stored before the selection changes. When SelectedPouController
                // switches to the grafcet, GrafcetNodeSelectedId already holds the id of the step
                // POU being left.
                GrafcetNodeSelectedId = currentPou.Pou.Id;
                // GetPouController maps the grafcet's Pou to its controller. Because currentPou
                // was captured in a local, it stays usable while SelectedPouController is
                // replaced.
                SelectedPouController = base.GetPouController(currentPou.GrafcetController.Pou);
            }
        }
        #endregion
        #endregion
    }
}
