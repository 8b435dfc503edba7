/*
 * Exposes the program-workspace editor's commands to data binding and switches the workspace
 * between its property views. Almost every command property builds its relay command on first read
 * and caches it in a private backing field, so later reads return the same instance. Most commands
 * wire in execute and can-execute handlers of this presenter. The constant import/export commands
 * are wired to ConstantImportExportController instead, and the backup and metadata commands are
 * taken straight from ConnectionPresenter.Instance. ShowCrossRef and ShowElementProperties display
 * a view, reset SelectedMappingType and publish a ProgramWorkspaceViewChangedEvent, and ViewTitle
 * supplies the localized pane title for each view type.
 */
using Abt.Controls.SciChart.Model.DataSeries;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using RelayCommand = JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public partial class ProgramWorkspacePresenter : ProgramWorkspaceController, ICopyService, IGrafcetPresenterManager
    {
        /// <summary>
        /// Readonly, so it can be assigned only in an initializer or a constructor and then keeps
        /// that reference for the life of the presenter.
        /// </summary>
        private readonly IDebugMessageService _debugMessageService;

        /// <summary>
        /// Unlike the readonly fields, this reference can be replaced at any time, so code that
        /// reads it cannot assume it still points to the same list it saw earlier.
        /// </summary>
        private IList<LadderEntity> _cloneLadderEntities;

        #region on commands

        #region FunctionBlockConfigurationEditor

        /// <summary>
        /// These backing fields hold the function-block configuration editor commands. Each is null
        /// until its public property is first read, which creates the command and stores it here.
        /// </summary>
        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;
        private ICommand _applySelectedDrumCommand;
        private ICommand _cancelSelectedDrumCommand;
        private ICommand _applySelectedPidCommand;
        private ICommand _cancelSelectedPidCommand;
        private ICommand _saveFastTaskCommand;
        private ICommand _cancelFastTaskCommand;
        private ICommand _saveMastTaskCommand;
        private ICommand _cancelMastTaskCommand;
        private ICommand _saveCpuBehaviorCommand;
        private ICommand _cancelCpuBehaviorCommand;
        private ICommand _selectMemoryTypeCommand;
        private ICommand _selectIoRepresentationCommand;
        private ICommand _copyFunctionBlockConfigurationCommand;
        private ICommand _pasteFunctionBlockConfigurationCommand;

        #endregion

        #region ProgramTree

        /// <summary>
        /// These backing fields hold the program-tree commands for POUs and rungs. They start as
        /// null, so any code that reads one must cope with a command that has not been created yet.
        /// </summary>
        private ICommand _addNewPouCommand;
        private ICommand _addNewGrafcetPouCommand;
        private ICommand _addNewFreePouCommand;
        private ICommand _addNewUserFunctionPouCommand;
        private ICommand _addNewRungCommand;
        private ICommand _insertRungCommand;
        private ICommand _deleteRungCommand;
        private ICommand _pasteRungsCommand;
        private ICommand _pasteRungsAboveSelectedRungCommand;
        private ICommand _deleteSelectedRungCommand;
        private ICommand _deleteSelectedItemsCommand;
        private ICommand _copySelectedRungsCommand;
        private ICommand _cutSelectedRungsCommand;
        private ICommand _renameSelectedRungCommand;
        private ICommand _addRungObjectsToWatchList;

        #endregion

        #region ProgramWorkSpaceToolBar

        /// <summary>
        /// These backing fields hold the workspace toolbar commands for ladder lines, columns and
        /// clipboard actions. Like the others, each stays null until it is assigned.
        /// </summary>
        private ICommand _increaseColumnCountCommand;
        private ICommand _reduceColumnCountCommand;
        private ICommand _insertLadderLineCommand;
        private ICommand _deleteLadderLineCommand;
        private ICommand _insertLadderColumnCommand;
        private ICommand _deleteLadderColumnCommand;
        private ICommand _copyCommand;
        private ICommand _cutCommand;
        private ICommand _pasteCommand;

        #endregion

        #region Breadcrumb

        /// <summary>
        /// ShowCrossRefFromGridsCommand creates this command on first read and stores it here. Its
        /// parameter arrives as a string.
        /// </summary>
        private ICommand _showCrossRefFromGridCommand;

        /// <summary>
        /// ShowCrossRefFromLadderCommand fills this field with a parameterless command.
        /// </summary>
        private ICommand _showCrossRefFromLadderCommand;

        private ICommand _showElementPropertiesFromLadderCommand;

        private ICommand _copyTextFromGridCommand;

        #endregion

        /// <summary>
        /// GoToUdfbDefinitionFromLadderCommand creates this command and caches it here.
        /// </summary>
        private ICommand _goToUdfbDefinitionFromLadderCommand;

        /// <summary>
        /// SendLadderChangesCommand and UndoLadderChangesCommand create these two commands and
        /// cache them here.
        /// </summary>
        private ICommand _sendLadderChangesCommand;
        private ICommand _undoLadderChangesCommand;
        private ICommand _convertPouFromIlToLadderCommand;
        private ICommand _convertPouFromLadderToIlCommand;
        private ICommand _goBackInGrafcetViewCommand;
        private ICommand _changeMonitoringValuesFormat;
        private ICommand _unlockUserFunctionCommand;

        private ICommand _fullScreenCommand;

        private ICommand _hideRungsInformationsCommand;

        /// <summary>
        /// The constant import/export properties below fill these fields with commands whose
        /// handlers belong to ConstantImportExportController.
        /// </summary>
        private ICommand _importConstantPopupCommand;
        private ICommand _exportConstantPopupCommand;
        private ICommand _importConstantCommand;
        private ICommand _exportConstantCommand;
        private ICommand _closeConstantCommand;
        private ICommand _chooseExportDirectoryCommand;
        private ICommand _chooseImportFilePathCommand;

        //watchlist
        private ICommand _importWatchlistCommand;
        /// <summary>
        /// The watchlist properties below fill these fields, but unlike the constant commands their
        /// handlers are methods of this presenter.
        /// </summary>
        private ICommand _exportWatchlistCommand;
        private ICommand _closeWatchlistCommand;
        private ICommand _chooseWatchlistExportDirectoryCommand;
        private ICommand _chooseWatchlistImportFilePathCommand;

        private ICommand _resetConstantsCommand;
        private ICommand _closeViewCommand;

        #endregion

        #region fields

        /// <summary>
        /// Plain flags that start as false when the presenter is constructed.
        /// </summary>
        private bool _isInEdition;

        private bool _lastClickOverEditor;

        /// <summary>
        /// Maps each Grafcet controller to its presenter. The field is readonly and is initialized
        /// inline, so the dictionary always exists and is never replaced; only its entries can
        /// change.
        /// </summary>
        private readonly Dictionary<GrafcetController, GrafcetPresenter> _grafcetPresenters =
            new Dictionary<GrafcetController, GrafcetPresenter>();

        #endregion

        #region Cross REf commands

        /// <summary>
        /// Switches the workspace to the cross-reference view and announces that the program-tree
        /// selection now counts as a POU.
        /// </summary>
        public void ShowCrossRef()
        {
            DisplayView(WorkspaceViewType.CrossReferenceView);
            // The mapping type is reset before the event is published, so any handler that reads
            // SelectedMappingType during publishing sees NotMappableToIO rather than the mapping
            // type that was selected before.
            SelectedMappingType = ProgramTreeItemType.NotMappableToIO;

            // The event carries a Pou item type, although the view being shown is the
            // cross-reference view, so subscribers treat the change as a POU selection.
            var eventArgs = new ProgramTreeSelectionChangeEventArgs()
            {
                ProgramTreeItemType = ProgramTreeItemType.Pou
            };
            PresenterHelper.Publish<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(eventArgs);
        }

        #endregion

        #region element property commands

        /// <summary>
        /// The translated title of a property view's pane.
        /// </summary>
        protected override string ViewTitle(WorkspaceViewType viewType)
        {
            // Only these six view types get a title from this override. Any other view type falls
            // through to base.ViewTitle, so a new view type needs a new case here only if it
            // should not use the base title.
            switch (viewType)
            {
                case WorkspaceViewType.CrossReferenceView:
                    return Resources.LocalizationResources.dataTreeCrossReferencesHeader;
                // AddDdtEntityView is the view that ShowElementProperties displays, which is why
                // it gets the element-properties header rather than a DDT-specific title.
                case WorkspaceViewType.AddDdtEntityView:
                    return Resources.LocalizationResources.dataTreeElementPropertiesHeader;
                case WorkspaceViewType.ProgramDebug:
                    return Resources.LocalizationResources.dataTreeDebugHeader;
                case WorkspaceViewType.SymbolList:
                    return Resources.LocalizationResources.dataTreeSymbolListHeader;
                case WorkspaceViewType.UserFunction:
                    return Resources.LocalizationResources.UserFunctionDefinition;
                case WorkspaceViewType.UserFunctionBlock:
                    return Resources.LocalizationResources.UserFunctionBlockView;
                default:
                    return base.ViewTitle(viewType);
            }
        }

        /// <summary>
        /// Works the same way as ShowCrossRef but shows AddDdtEntityView and publishes DDT as the
        /// item type. Because it also sets SelectedMappingType to NotMappableToIO, opening element
        /// properties clears any mapping type that was selected before.
        /// </summary>
        public void ShowElementProperties()
        {
            DisplayView(WorkspaceViewType.AddDdtEntityView);
            SelectedMappingType = ProgramTreeItemType.NotMappableToIO;
            var eventArgs = new ProgramTreeSelectionChangeEventArgs()
            {
                ProgramTreeItemType = ProgramTreeItemType.DDT
            };
            PresenterHelper.Publish<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(eventArgs);
        }

        #endregion

        #region Breadcrumbs commands.

        #region Cross REf commands

        public ICommand ShowCrossRefFromGridsCommand
        {
            get
            {
                // The null-coalescing assignment builds the command only on the first read. For
                // example, if two bindings read this property one after the other, the first call
                // creates the RelayCommand<string> and stores it, and the second call returns that
                // same object.
                return _showCrossRefFromGridCommand ??
                       (_showCrossRefFromGridCommand = new RelayCommand<string>(ShowCrossRefFromGridsCommandExecute,
                           ShowCrossRefFromGridsCommandCanExecute));
            }
        }

        public ICommand ShowCrossRefFromLadderCommand
        {
            get
            {
                // This command is parameterless, unlike the grid version above, so it works from
                // the current ladder state rather than from a string passed in by the binding.
                return _showCrossRefFromLadderCommand ??
                       (_showCrossRefFromLadderCommand = new RelayCommand(ShowCrossRefFromLadderCommandExecute,
                           ShowCrossRefFromLadderCommandCanExecute));
            }
        }

        #endregion

        #region element property commands

        public ICommand ShowElementPropertiesFromLadderCommand
        {
            get
            {
                return _showElementPropertiesFromLadderCommand ??
                       (_showElementPropertiesFromLadderCommand = new RelayCommand(
                           ShowElementPropertiesFromLadderCommandExecute, ShowCrossRefFromLadderCommandCanExecute));
            }
        }

        #endregion

        #region copy text from grid

        public ICommand CopyTextFromGridCommand
        {
            get
            {
                // The typed RelayCommand<string> means the handler receives the binding's
                // CommandParameter as the text to copy, rather than reading it from the grid
                // itself.
                return _copyTextFromGridCommand ??
                       (_copyTextFromGridCommand = new RelayCommand<string>(CopyTextFromGridCommandExecute,
                           CopyTextFromGridCommandCanExecute));
            }
        }

        #endregion

        public ICommand GoToUdfbDefinitionFromLadderCommand
        {
            get
            {
                // The command is created once with both delegates, so whether it is enabled
                // depends only on GoToUdfbDefinitionFromLadderCommandCanExecute each time WPF
                // queries it.
                return _goToUdfbDefinitionFromLadderCommand ?? (_goToUdfbDefinitionFromLadderCommand =
                    new RelayCommand(GoToUdfbDefinitionFromLadderCommandExecute,
                        GoToUdfbDefinitionFromLadderCommandCanExecute));
            }
        }

        #endregion

        public ICommand ImportConstantPopupCommand
        {
            get
            {
                // Method-group delegates bind their target when they are created. The cached
                // command therefore keeps calling whatever ConstantImportExportController resolved
                // to on the first read of this property, even if that member later yields
                // something else. The same holds for all of the constant commands that follow.
                return _importConstantPopupCommand ??
                       (_importConstantPopupCommand = new RelayCommand(
                           ConstantImportExportController.ImportConstantPopupCommandExecute,
                           ConstantImportExportController.ImportConstantPopupCommandCanExecute));
            }
        }

        public ICommand ExportConstantPopupCommand
        {
            get
            {
                return _exportConstantPopupCommand ??
                       (_exportConstantPopupCommand = new RelayCommand(
                           ConstantImportExportController.ExportConstantPopupCommandExecute,
                            ConstantImportExportController.ExportConstantPopupCommandCanExecute));
            }
        }

        public ICommand ImportConstantCommand
        {
            get
            {
                return _importConstantCommand ??
                       (_importConstantCommand = new RelayCommand(
                           ConstantImportExportController.ImportConstantCommandExecute,
                           ConstantImportExportController.ImportConstantCommandCanExecute));
            }
        }

        public ICommand ExportConstantCommand
        {
            get
            {
                return _exportConstantCommand ??
                       (_exportConstantCommand = new RelayCommand(
                           ConstantImportExportController.ExportConstantCommandExecute,
                           ConstantImportExportController.ExportConstantCommandCanExecute));
            }
        }

        public ICommand CloseConstantCommand
        {
            get
            {
                return _closeConstantCommand ??
                       (_closeConstantCommand = new RelayCommand(
                           ConstantImportExportController.CloseConstantCommandExecute,
                           ConstantImportExportController.CloseConstantCommandCanExecute));
            }
        }

        public ICommand ChooseExportDirectoryCommand
        {
            get
            {

                // Despite its general name, this command belongs to the constant import/export
                // flow: both of its handlers come from ConstantImportExportController.
                return _chooseExportDirectoryCommand ??
                       (_chooseExportDirectoryCommand = new RelayCommand(
                           ConstantImportExportController.ChooseExportDirectoryCommandExecute,
                            ConstantImportExportController.ChooseExportDirectoryCommandCanExecute));
            }
        }

        public ICommand ChooseImportFilePathCommand
        {
            get
            {
                return _chooseImportFilePathCommand ??
                       (_chooseImportFilePathCommand = new RelayCommand(
                           ConstantImportExportController.ChooseImportFilePathCommandExecute,
                            ConstantImportExportController.ChooseImportFilePathCommandCanExecute));
            }
        }

        public ICommand CloseWatchlistCommand
        {
            get
            {
                // The watchlist close, export and import commands are handled by methods of this
                // presenter, not by ConstantImportExportController.
                return _closeWatchlistCommand ??
                       (_closeWatchlistCommand = new RelayCommand(CloseWatchlistCommandExecute,
                           CloseWatchlistCommandCanExecute));
            }
        }
        public ICommand ExportWatchlistCommand
        {
            get
            {
                return _exportWatchlistCommand ??
                       (_exportWatchlistCommand = new RelayCommand(ExportWatchlistCommandExecute,
                       ExportWatchlistCommandCanExecute));
            }
        }
        public ICommand ChooseWatchlistExportDirectoryCommand
        {
            get
            {
                return _chooseWatchlistExportDirectoryCommand ??
                       (_chooseWatchlistExportDirectoryCommand = new RelayCommand(ChooseExportDirectoryCommandExecute,
                       ChooseExportDirectoryCommandCanExecute));
            }
        }
        public ICommand ImportWatchlistCommand
        {
            get
            {
                return _importWatchlistCommand ??
                       (_importWatchlistCommand = new RelayCommand(ImportWatchlistCommandExecute,
                       ImportWatchlistCommandCanExecute));
            }
        }

        public ICommand ChooseWatchlistImportFilePathCommand
        {
            get
            {
                // As with the other watchlist commands, the handlers are this presenter's own
                // methods, so changing import behaviour for constants and for watchlists means
                // editing different code.
                return _chooseWatchlistImportFilePathCommand ??
                       (_chooseWatchlistImportFilePathCommand = new RelayCommand(ChooseWatchlistImportFilePathCommandExecute,
                       ChooseWatchlistImportFilePathCommandCanExecute));
            }
        }

        #region FunctionBlockConfigurationEditor

        public ICommand ApplyAllCommand
        {
            // The lambda reads SelectedMappingType each time the command executes, not when the
            // command is created. For example, if ShowCrossRef has just run, executing Apply All
            // passes NotMappableToIO, even if a different mapping type was selected when this
            // property was first read.
            get { return _applyAllCommand ?? (_applyAllCommand = new RelayCommand(() => ApplyAllCommandExecute(SelectedMappingType), ApplyAllCommandCanExecute)); }
        }

        public ICommand SaveFastTaskCommand
        {
            get
            {
                // Saving and cancelling the fast task, master task and CPU behaviour settings each
                // use a separate command pair with its own can-execute handler. This lets each
                // section enable its own buttons independently.
                return _saveFastTaskCommand ??
                       (_saveFastTaskCommand = new RelayCommand(SaveFastTaskCommandExecute,
                           SaveFastTaskCommandCanExecute));
            }
        }

        public ICommand CancelFastTaskCommand
        {
            get
            {
                return _cancelFastTaskCommand ??
                       (_cancelFastTaskCommand = new RelayCommand(CancelFastTaskCommandExecute,
                           CancelFastTaskCommandCanExecute));
            }
        }

        public ICommand SaveMastTaskCommand
        {
            get
            {
                return _saveMastTaskCommand ??
                       (_saveMastTaskCommand = new RelayCommand(SaveMastTaskCommandExecute,
                           SaveMastTaskCommandCanExecute));
            }
        }

        public ICommand CancelMastTaskCommand
        {
            get
            {
                return _cancelMastTaskCommand ??
                       (_cancelMastTaskCommand = new RelayCommand(CancelMastTaskCommandExecute,
                           CancelMastTaskCommandCanExecute));
            }
        }

        public ICommand SaveCpuBehaviorCommand
        {
            get
            {
                return _saveCpuBehaviorCommand ??
                       (_saveCpuBehaviorCommand = new RelayCommand(SaveCpuBehaviorCommandExecute,
                           SaveCpuBehaviorCommandCanExecute));
            }
        }

        public ICommand CancelCpuBehaviorCommand
        {
            get
            {
                return _cancelCpuBehaviorCommand ??
                       (_cancelCpuBehaviorCommand = new RelayCommand(CancelCpuBehaviorCommandExecute,
                           CancelCpuBehaviorCommandCanExecute));
            }
        }

        public ICommand CancelAllCommand
        {
            // CancelAllCommand mirrors ApplyAllCommand. It passes the mapping type that is current
            // at execution time, so Apply All and Cancel All always work on the same mapping type.
            get { return _cancelAllCommand ?? (_cancelAllCommand = new RelayCommand(() => CancelAllCommandExecute(SelectedMappingType), CancelAllCommandCanExecute)); }
        }

        public ICommand ApplySelectedDrumCommand
        {
            get
            {
                // Drum and PID settings each get their own apply and cancel commands, so applying
                // or cancelling one selected block does not go through the Apply All path.
                return _applySelectedDrumCommand ??
                       (_applySelectedDrumCommand = new RelayCommand(ApplySelectedDrumCommandExecute,
                           ApplySelectedDrumCommandCanExecute));
            }
        }

        public ICommand CancelSelectedDrumCommand
        {
            get
            {
                return _cancelSelectedDrumCommand ??
                       (_cancelSelectedDrumCommand = new RelayCommand(CancelSelectedDrumCommandExecute,
                           CancelSelectedDrumCommandCanExecute));
            }
        }

        public ICommand ApplySelectedPidCommand
        {
            get
            {
                return _applySelectedPidCommand ??
                       (_applySelectedPidCommand = new RelayCommand(ApplySelectedPidCommandExecute,
                           ApplySelectedPidCommandCanExecute));
            }
        }

        public ICommand CancelSelectedPidCommand
        {
            get
            {
                return _cancelSelectedPidCommand ??
                       (_cancelSelectedPidCommand = new RelayCommand(CancelSelectedPidCommandExecute,
                           CancelSelectedPidCommandCanExecute));
            }
        }

        public ICommand SelectMemoryTypeCommand
        {
            get
            {
                return _selectMemoryTypeCommand ??
                       (_selectMemoryTypeCommand = new RelayCommand<MemoryTypeEnum>(SelectMemoryTypeCommandExecute,
                           SelectMemoryTypeCommandCanExecute));
            }
        }

        public ICommand SelectIoRepresentationCommand
        {
            get
            {
                return _selectIoRepresentationCommand ??
                       (_selectIoRepresentationCommand = new RelayCommand<ValueRepresentationTypeEnum>(SelectIoRepresentationCommandExecute,
                           SelectIoRepresentationCommandCanExecute));
            }
        }

        public ICommand CopyFunctionBlockConfigurationCommand
        {
            get
            {
                // The copy and paste commands for function-block configuration are separate cached
                // commands. Each has its own can-execute handler, so paste can be disabled while
                // copy stays enabled.
                return _copyFunctionBlockConfigurationCommand ??
                       (_copyFunctionBlockConfigurationCommand = new RelayCommand(CopyFunctionBlockConfigurationExecute,
                           CopyFunctionBlockConfigurationCanExecute));
            }
        }

        public ICommand PasteFunctionBlockConfigurationCommand
        {
            get
            {
                return _pasteFunctionBlockConfigurationCommand ??
                       (_pasteFunctionBlockConfigurationCommand =
                           new RelayCommand(PasteFunctionBlockConfigurationExecute,
                               PasteFunctionBlockConfigurationCanExecute));
            }
        }
        #endregion       

        #region Watch/Forcing table commands

        /// <summary>
        ///     Reset constants command
        /// </summary>
        public ICommand ResetConstantsCommand
        {
            get
            {
                // Created on first read and cached like the other commands. Enablement comes from
                // ResetConstantsCommandCanExecute.
                return _resetConstantsCommand ??
                       (_resetConstantsCommand = new RelayCommand(ResetConstantsCommandExecute,
                           ResetConstantsCommandCanExecute));
            }
        }

        /// <summary>
        ///     The close view command
        /// </summary>
        public ICommand CloseViewCommand
        {
            get
            {
                return _closeViewCommand ??
                       (_closeViewCommand = new RelayCommand<string>(CloseViewCommandExecute,
                           CloseViewCommandCanExecute));
            }
        }

        #endregion             

        #region Detail Task Monitoring Command

        /// <summary>
        ///     Command to validate the changes in the ladder
        /// </summary>
        public ICommand SendLadderChangesCommand
        {
            get
            {
                // Send and undo each have their own can-execute handler, so the two commands can
                // be enabled independently of each other.
                return _sendLadderChangesCommand ??
                       (_sendLadderChangesCommand = new RelayCommand(SendLadderChangesExecute,
                           SendLadderChangesCanExecute));
            }
        }

        /// <summary>
        ///     Command to undo the changes in the ladder
        /// </summary>
        public ICommand UndoLadderChangesCommand
        {
            get
            {
                return _undoLadderChangesCommand ??
                       (_undoLadderChangesCommand = new RelayCommand(UndoLadderChangesExecute,
                           UndoLadderChangesCanExecute));
            }
        }

        public ICommand BackupOnlineChangesCommand
        {
            // This command is not cached in this class. Each read returns whatever
            // ConnectionPresenter.Instance exposes at that moment, so the connection presenter
            // decides which command object is used and when it is enabled.
            get { return ConnectionPresenter.Instance.BackupOnlineChangesCommand; }
        }

        public ICommand DownloadMetadataCommand
        {
            // Like BackupOnlineChangesCommand, this is a pass-through to the connection
            // presenter's own command, with no backing field here.
            get { return ConnectionPresenter.Instance.DownloadMetadataCommand; }
        }

        public ICommand ConvertFromIlToLadderCommand
        {
            get
            {
                // Created on first read and stored in _convertPouFromIlToLadderCommand. After
                // that, its availability follows ConvertFromIlToLadderCanExecute each time it is
                // queried.
                return _convertPouFromIlToLadderCommand ?? (_convertPouFromIlToLadderCommand = new RelayCommand(ConvertFromIlToLadderExecute, ConvertFromIlToLadderCanExecute));
            }
        }
        #endregion      
    }
}
