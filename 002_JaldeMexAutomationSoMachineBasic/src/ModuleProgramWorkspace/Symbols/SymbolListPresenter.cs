/*
 * Exposes the symbol list controller's operations as WPF commands for a view to bind to, and
 * reacts to program tree events. Each command property builds its RelayCommand on first read and
 * keeps it in a private field, so every later read returns the same instance. The constructor
 * hands the shared connection presenter to the base controller and subscribes two handlers, both
 * delivered on the UI thread. One selects and scrolls to the symbol whose address matches an I/O
 * mapping view change. The other asks the view whether to apply pending mapping changes when the
 * tree selection moves.
 */
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using RelayCommand = JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// Symbol List presenter class
    /// </summary>
    public class SymbolListPresenter : SymbolListController
    {
        #region Privates fields
        /// <summary>
        /// Command caches: each stays null until its property is first read, then holds the command
        /// that property returns from then on.
        /// </summary>
        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;
        private ICommand _showImportSymbols;
        private ICommand _showExportSymbols;
        private ICommand _addCustomSymbolCommand;
        private ICommand _dissociateSymbolCommand;
        private ICommand _searchAddressCommand;
        private ICommand _searchSymbolCommand;
        private ICommand _chooseExportDirectoryCommand;
        private ICommand _chooseImportFilePathCommand;
        private ICommand _closeCommand;
        private ICommand _exportCommand;
        private ICommand _importCommand;
        private ICommand _reportCommand;
        private ICommand _copyTextFromGridCommand;
        /// <summary>
        /// Held as the concrete RelayCommand type, unlike the other caches, though its property
        /// still exposes it only as ICommand.
        /// </summary>
        private RelayCommand _searchCrossRefFromGridsCommand;
        private ICommand _assignDefaultSymbolsCommand;
        private ICommand _deleteDefaultSymbolsCommand;
        #endregion

        #region Glue
        /// <summary>
        /// Applies changes to mapping list.
        /// </summary>
        public ICommand ApplyAllCommand
        {
            get
            {
                // Creating on first read means the execute and can-execute delegates are bound
                // once, and a view that reads the property twice gets the same command object.
                if (_applyAllCommand == null)
                {
                    _applyAllCommand = new RelayCommand(ApplyAllCommandExecute, ApplyAllCommandCanExecute);
                }
                return _applyAllCommand;
            }
        }

        public ICommand CancelAllCommand
        {
            get
            {
                if (_cancelAllCommand == null)
                {
                    // The base qualifier binds the controller's own implementations, even if this
                    // class later overrides them.
                    _cancelAllCommand = new RelayCommand(base.CancelAllCommandExecute, base.CancelAllCommandCanExecute);
                }
                return _cancelAllCommand;
            }

        }

        public ICommand DissociateSymbolCommand
        {
            get
            {
                // The null-coalescing assignment returns the cached command, or stores a new one
                // and returns it in one expression.
                return _dissociateSymbolCommand ?? (_dissociateSymbolCommand = new RelayCommand(DissociateSymbolCommandExecute, DissociateSymbolCommandCanExecute));
            }
        }

        public ICommand AddCustomSymbolCommand
        {
            get
            {
                return _addCustomSymbolCommand ?? (_addCustomSymbolCommand = new RelayCommand(base.AddCustomSymbolCommandExecute, base.AddCustomSymbolCommandCanExecute));
            }
        }

        public ICommand SearchAddressCommand
        {
            get
            {
                return _searchAddressCommand ?? (_searchAddressCommand = new RelayCommand(SearchAddressCommandExecute, SearchAddressCommandCanExecute));
            }
        }

        public ICommand SearchSymbolCommand
        {
            get
            {
                return _searchSymbolCommand ?? (_searchSymbolCommand = new RelayCommand(SearchSymbolCommandExecute, SearchSymbolCommandCanExecute));
            }
        }

        public ICommand ShowImportSymbolsCommand
        {
            get
            {
                return _showImportSymbols ?? (_showImportSymbols = new RelayCommand(base.ShowImportSymbolsCommandExecute, base.ShowImportSymbolsCommandCanExecute));
            }
        }
        public ICommand ShowExportSymbolsCommand
        {
            get
            {
                return _showExportSymbols ?? (_showExportSymbols = new RelayCommand(base.ShowExportSymbolsCommandExecute, base.ShowExportSymbolsCommandCanExecute));
            }
        }

        public ICommand CloseCommand
        {
            get
            {
                return _closeCommand ?? (_closeCommand = new RelayCommand(base.CloseCommandExecute, base.CloseCommandCanExecute));
            }
        }

        public ICommand ChooseExportDirectoryCommand
        {
            get
            {
                return _chooseExportDirectoryCommand ?? (_chooseExportDirectoryCommand = new RelayCommand(base.ChooseExportDirectoryCommandExecute, base.ChooseExportDirectoryCommandCanExecute));
            }
        }

        public ICommand ChooseImportFilePathCommand
        {
            get
            {
                return _chooseImportFilePathCommand ?? (_chooseImportFilePathCommand = new RelayCommand(base.ChooseImportFilePathCommandExecute, base.ChooseImportFilePathCommandCanExecute));
            }
        }

        public ICommand ExportCommand
        {
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(base.ExportCommandExecute, base.ExportCommandCanExecute)); }
        }

        public ICommand ImportCommand
        {
            get { return _importCommand ?? (_importCommand = new RelayCommand(base.ImportCommandExecute, base.ImportCommandCanExecute)); }
        }

        /// <summary>
        /// Bound without the base qualifier, so an override in this class, if any, is what runs.
        /// </summary>
        public ICommand ReportCommand
        {
            get { return _reportCommand ?? (_reportCommand = new RelayCommand(ReportCommandExecute, ReportCommandCanExecute)); }
        }

        public ICommand CopyTextFromGridCommand
        {
            get
            {
                if (_copyTextFromGridCommand == null)
                {
                    // The generic form passes the command parameter to both delegates typed as a
                    // string.
                    _copyTextFromGridCommand = new RelayCommand<string>(CopyTextFromGridCommandExecute, CopyTextFromGridCommandCanExecute);
                }
                return _copyTextFromGridCommand;

            }
        }

        public ICommand SearchCrossRefFromGridsCommand
        {
            get
            {
                if (_searchCrossRefFromGridsCommand == null)
                {
                    // This property is named for searching but binds the ShowCrossRef execute and
                    // can-execute pair.
                    _searchCrossRefFromGridsCommand = new RelayCommand(ShowCrossRefFromGridsCommandExecute, ShowCrossRefFromGridsCommandCanExecute);
                }
                return _searchCrossRefFromGridsCommand;
            }
        }

        public ICommand AssignDefaultSymbolsCommand
        {
            get
            {
                return _assignDefaultSymbolsCommand ?? (_assignDefaultSymbolsCommand = new RelayCommand(base.AssignDefaultSymbolsCommandExecute, base.AssignDefaultSymbolsCommandCanExecute));
            }
        }

        public ICommand DeleteDefaultSymbolsCommand
        {
            get
            {
                return _deleteDefaultSymbolsCommand ?? (_deleteDefaultSymbolsCommand = new RelayCommand(base.DeleteDefaultSymbolsCommandExecute, base.DeleteDefaultSymbolsCommandCanExecute));
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Passes the shared ConnectionPresenter.Instance to the controller rather than creating a
        /// connection of its own.
        /// </summary>
        public SymbolListPresenter()
            : base(ConnectionPresenter.Instance)
        {
            // ThreadOption.UIThread makes Prism run the handler on the UI thread, which the
            // handlers need because they touch the attached view.
            PresenterHelper.Suscribe<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(this.OnDataTreeSelectionChanged, ThreadOption.UIThread);
            // Reuses ProgramTreeSelectionChangeEventArgs as the payload of the view changed event,
            // so one argument type carries both item type and selected object.
            PresenterHelper.Suscribe<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(this.OnViewChanged, ThreadOption.UIThread);
        }

        #endregion

        #region Command
        /// <summary>
        /// Runs only for I/O mapping views with a non-empty selected object. The selected object
        /// string is compared with each item's address, and items without a BaseObject are skipped.
        /// </summary>
        private void OnViewChanged(ProgramTreeSelectionChangeEventArgs obj)
        {
            if (obj.ProgramTreeItemType == ProgramTreeItemType.IoMapping && !string.IsNullOrEmpty(obj.SelectedViewModelObject))
            {
                // FirstOrDefault picks the first match. With no match the selection is set to
                // null, which clears any earlier selection instead of leaving it in place.
                this.SelectedSymbolItemViewModel = this.SymbolListItemViewModels.FirstOrDefault(s => s.BaseObject != null && s.BaseObject.Address == obj.SelectedViewModelObject);

                if (this.SelectedSymbolItemViewModel != null)
                {
                    // Scrolling is requested only after a match is found, so the view is never
                    // asked to bring a null item into view.
                    this.AttachedView.BringItemIntoView(this.SelectedSymbolItemViewModel);
                }
            }
        }
        /// <summary>
        /// The event arguments are not read here; any tree selection change triggers the check.
        /// </summary>
        private void OnDataTreeSelectionChanged(ProgramTreeSelectionChangeEventArgs obj)
        {
            // ApplyAllCommandCanExecute serves as the test for pending mapping edits. The view is
            // asked only when those exist and a view is attached, so without a view the prompt is
            // skipped.
            if (this.ApplyAllCommandCanExecute() && this.AttachedView != null)
            {
                this.AttachedView.AskApplyMappingChanges();
            }
        }
        #endregion
    }

}
