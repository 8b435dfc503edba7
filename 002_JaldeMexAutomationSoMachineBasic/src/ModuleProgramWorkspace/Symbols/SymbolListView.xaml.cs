/*
 * Code-behind for the symbol list view. It creates one SymbolListPresenter, uses it as the view's
 * DataContext and also binds it to every import, export and report popup, so the grid and those
 * popups work on the same state. Grid selection changes are copied into the presenter's
 * SelectedSymbolItemsViewModels, which Ctrl+C reads to copy an address. A single _csvsymbols field
 * holds the current popup, and each Show method closes any visible one before opening a new modal
 * popup. Most dialog helpers call Focus() afterwards so keyboard input comes back to this view.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Symbols;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using UserNotification = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Symbols;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using Microsoft.Win32;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// Interaction logic for SymbolListView.xaml
    /// </summary>
    public partial class SymbolListView : DragableFromWorkspaceView, ISymbolListView
    {
        #region Attributes

        /// <summary>
        /// Created once in the constructor and never replaced. The grid's context menu, the popups
        /// and the selection handlers all reach the same presenter through this field or through
        /// DataContext.
        /// </summary>
        private readonly SymbolListPresenter _presenter;
        /// <summary>
        /// The one popup opened by ShowImportSymbols, ShowExportSymbols or ShowReportSymbols. It is
        /// overwritten on each call, and CloseCsvView closes it only while it is visible.
        /// </summary>
        private PopupWindows _csvsymbols;

        #endregion // Attributes

        #region Methods

        #region Public Methods

        public SymbolListView()
        {
            // InitializeComponent must run first so that dataGrid exists when
            // ShowEditableSymbolColumnOnly reads its columns below.
            InitializeComponent();
            // AttachedView gives the presenter a reference back to this view through
            // ISymbolListView.
            _presenter = new SymbolListPresenter
                             {
                                 AttachedView = this
                             };
            DataContext = _presenter;
            // Sets the initial symbol-editing layout. If the grid has five or fewer columns at
            // this point, the guard inside makes the call do nothing.
            ShowEditableSymbolColumnOnly();
            IsVisibleChanged += OnIsVisibleChanged;
        }

        public void AskApplyMappingChanges()
        {
            // The prompt appears only when there are changes that ApplyAllCommand can apply. If it
            // cannot execute, pending changes go straight to the cancel branch below.
            if (_presenter.ApplyAllCommand != null && _presenter.ApplyAllCommand.CanExecute(null))
            {
                var result =
                    DialogBoxHelper.Ask(
                        LocalizationResources.dlgApplyMappingChanges,
                        LocalizationResources.dlgRemarkTitle,
                        UserNotification.QuestionResponses.YesNoCancel,
                        this);

                // Only a Yes answer applies the changes.
                if (result == UserNotification.QuestionResponses.Yes)
                {
                    _presenter.ApplyAllCommand.Execute(null);
                }
                else
                {
                    // Both No and Cancel end up here, so Cancel discards pending changes just as
                    // No does.
                    if (_presenter.CancelAllCommand != null && _presenter.CancelAllCommand.CanExecute(null))
                    {
                        _presenter.CancelAllCommand.Execute(null);
                    }
                }
            }
            else
            {
                if (_presenter.CancelAllCommand != null && _presenter.CancelAllCommand.CanExecute(null))
                {
                    _presenter.CancelAllCommand.Execute(null);
                }
            }
            // Runs on every path and gives keyboard focus back to the view after any modal dialog.
            Focus();
        }

        public UserNotification.QuestionResponses ConfirmDefaultSymbolsDeletion()
        {
           // Both arguments are resource keys, not text; Ask looks them up in
           // LocalizationResources.
           return Ask(
           "dlgConfirmDefaultSymbolsDeletion",
           "lblConfirmation",
           UserNotification.InformationLevel.Warning,
           UserNotification.QuestionResponses.YesNoCancel);
        }

        public UserNotification.QuestionResponses ShowUsedDefaultSymbolsWarning(List<string> usedDefaultSymbolErrors)
        {
            // Puts one error on each line. Only Yes is offered, so the dialog serves as an
            // acknowledgement and the return value carries no choice.
            string message = string.Join("\n", usedDefaultSymbolErrors);
            return DialogBoxHelper.Ask(message, LocalizationResources.lblInfoWindow, UserNotification.QuestionResponses.Yes, this);
        }

        /// <summary>
        /// Force the Symbols List VM to be updated
        /// </summary>
        public void UpdateSymbolsList()
        {
            _presenter.UpdateSymbolsList();
        }

        public void ShowImportSymbols()
        {
            // Closes any popup that is still showing before _csvsymbols is replaced, so the field
            // never points to a second open window.
            CloseCsvView();
            // Import needs a saved project. If FullName is null or empty, a warning is shown and
            // no popup is created.
            if (string.IsNullOrEmpty(SoMachineBasicContext.Instance.CurrentProject.FullName))
            {
                Display(LocalizationResources.CurrentProjectNotSavedCsv, LocalizationResources.tltCurrentProjectNotSavedCsv, UserNotification.InformationLevel.Warning);
                return;
            }
            _csvsymbols = new PopupWindows
                                {
                                    Owner = Application.Current.MainWindow,
                                    WindowStyle = WindowStyle.None,
                                    ResizeMode = ResizeMode.NoResize,
                                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                    SizeToContent = SizeToContent.WidthAndHeight,
                                    Title = LocalizationResources.importSymbolListHeader,
                                };
            // Links the F1 key on the popup to help.
            HelpSubscriptionHelper.SubscribeF1ToHelp(_csvsymbols);
            // The import content gets this view's presenter as its DataContext, so anything
            // imported is seen by the symbol grid.
            _csvsymbols.PopupContent = new ImportSymbolListView(_csvsymbols) { DataContext = _presenter };
            // ShowDialog blocks until the popup is closed.
            _csvsymbols.ShowDialog();
        }

        public void ShowExportSymbols()
        {
            CloseCsvView();
            _csvsymbols = new PopupWindows
                                {
                                    Owner = Application.Current.MainWindow,
                                    WindowStyle = WindowStyle.None,
                                    ResizeMode = ResizeMode.NoResize,
                                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                    SizeToContent = SizeToContent.WidthAndHeight,
                                    Title = LocalizationResources.exportSymbolListHeader,
                                };
            _csvsymbols.PopupContent = new ExportSymbolListView(_csvsymbols) { DataContext = _presenter };
            HelpSubscriptionHelper.SubscribeF1ToHelp(_csvsymbols);
            _csvsymbols.ShowDialog();
        }

        /// <summary>
        /// The file name only affects the title, where it is shortened with "..." once it grows
        /// past 60 characters. The default empty string gives a header with an empty placeholder.
        /// </summary>
        public void ShowReportSymbols(string file = "")
        {
            CloseCsvView();
            _csvsymbols = new PopupWindows
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                SizeToContent = SizeToContent.WidthAndHeight,
                Title = string.Format(LocalizationResources.ReportHeader, file.Truncate(60, "...")),
            };
            _csvsymbols.PopupContent = new ReportView(_csvsymbols) { DataContext = _presenter };
            HelpSubscriptionHelper.SubscribeF1ToHelp(_csvsymbols);
            _csvsymbols.ShowDialog();
        }

        public void CloseCsvView()
        {
            // Does nothing when no popup has been created or the last one is already hidden. Its
            // InputBindings are cleared before Close.
            if (_csvsymbols != null && _csvsymbols.IsVisible)
            {
                _csvsymbols.InputBindings.Clear();
                _csvsymbols.Close();
            }
        }

        /// <summary>
        /// Used to show the screen for get the file path
        /// </summary>
        public string GetFilePath()
        {
            // Only existing files can be chosen. The filter pairs the localized label with the
            // "*.csv" pattern.
            var dialog = new OpenFileDialog()
            {
                CheckFileExists = true,
                CheckPathExists = true,
                Filter = LocalizationResources.FilterCsvFile + "|*.csv"
            };
            // ShowDialog returns a nullable bool. Only true produces a path; cancelling or closing
            // the dialog returns null.
            bool? result = dialog.ShowDialog();
            Focus();
            if (result != null && result.Value == true)
            {
                return dialog.FileName;
            }
            return null;
        }

        /// <summary>
        /// Used to show the screen for get the directory path
        /// </summary>
        public string GetDirectoryPath()
        {
            // This wrapper returns a plain bool, so there is no null case to check, unlike the
            // file dialogs.
            var dialog = new FolderBrowserDialogWrapper()
            {
                ShowNewFolderButton = true
            };
            bool result = dialog.ShowDialog();
            Focus();
            if (result == true)
            {
                return dialog.SelectedPath;
            }
            return null;
        }
        
        /// <summary>
        /// Used to show the screen for saving the file path
        /// </summary>
        public string SaveToFilePath()
        {
            // With AddExtension and DefaultExt set, a typed name such as "symbols" is returned as
            // "symbols.txt". The file does not have to exist yet, but its folder does.
            var dialog = new SaveFileDialog()
            {
                CheckFileExists = false,
                CheckPathExists = true,
                ValidateNames = true,
                AddExtension = true,
                DefaultExt = "txt",
                Filter = LocalizationResources.FilterTxtFile + "|*.txt"
            };
            bool? result = dialog.ShowDialog();
            Focus();
            if (result != null && result.Value)
            {
                return dialog.FileName;
            }
            return null;
        }

        public void BringItemIntoView(IDataConfigurationViewModel item)
        {
            // Does nothing when the grid is not available. Otherwise it scrolls to the item and
            // then selects it.
            if (dataGrid != null)
            {
                dataGrid.BringItemIntoView(item);
                dataGrid.SelectedItem = item;
            }
        }

        public void ShowEditableSymbolColumnOnly()
        {
            // The guard requires at least six columns. Only indexes 1 to 4 are toggled, so column
            // 0 and any column from index 5 on keep their current visibility.
            if (dataGrid != null && dataGrid.Columns.Count > 5)
            {
                dataGrid.Columns[4].Visible = true; //Editable Symbol Column
                dataGrid.Columns[3].Visible = true; //Readonly Column
                dataGrid.Columns[2].Visible = false; //Editable Address Column
                dataGrid.Columns[1].Visible = false; //Readonly Column
            }
        }

        public void ShowEditableAddressColumnOnly()
        {
            // The opposite of ShowEditableSymbolColumnOnly: the address editor and column 1 are
            // shown, and both symbol columns are hidden.
            if (dataGrid != null && dataGrid.Columns.Count > 5)
            {
                dataGrid.Columns[4].Visible = false; //Editable Symbol Column
                dataGrid.Columns[3].Visible = false; //Readonly Column
                dataGrid.Columns[2].Visible = true; //Editable Address Column
                dataGrid.Columns[1].Visible = true; //Readonly Column
            }
        }

        public void ShowReadOnlyColumnsOnly()
        {
            // Hides both editable columns and leaves the two read-only columns, 1 and 3, visible.
            if (dataGrid != null && dataGrid.Columns.Count > 5)
            {
                dataGrid.Columns[4].Visible = false; //Editable Symbol Column
                dataGrid.Columns[3].Visible = true; //Readonly Column
                dataGrid.Columns[2].Visible = false; //Editable Address Column
                dataGrid.Columns[1].Visible = true; //Readonly Column
            }
        }
        #endregion // Public Methods

        #region Events Handler

        /// <summary>
        /// Reloads the presenter's list only when the view becomes visible; hiding it does nothing.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            //Force the SymbolListVM to be updated when the SymbolListView is beeing visible
            if (IsVisible)
            {
                _presenter.UpdateSymbolsList();
            }
        }

        private void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var parent = (FrameworkElement)sender;
            if (parent != null && parent.ContextMenu != null)
            {
                // Gives the context menu the grid's DataContext, which is the presenter, so its
                // commands bind to it.
                parent.ContextMenu.DataContext = dataGrid.DataContext;
                var sPresenter = (SymbolListPresenter) dataGrid.DataContext;
                if (sPresenter != null)
                {
                    // SourceCell is built from the context menu event arguments, and its values
                    // decide what the menu acts on.
                    var sourceCell = new SourceCell(e);
                    // If the cell clicked is in the symbol column, SymbolText is set to that
                    // cell's value, for example "Motor1". Any other column gives an empty string.
                    sPresenter.SymbolText = sourceCell.IsSymbolColumn
                                                ? sourceCell.CellValue
                                                : string.Empty;
                    // A non-empty symbol cell searches by its symbol, for example "Motor1". An
                    // empty symbol cell, or any other column, searches by the row's address.
                    sPresenter.SearchText = sourceCell.IsSymbolColumn && !sourceCell.IsCellEmpty
                                                ? sourceCell.CellValue
                                                : sourceCell.AddressValue;
                }
            }
        }

        private void OnGridSelectionChanged(object sender, DataGridSelectionChangedEventArgs e)
        {
            // Applies only the changes in the event, adding and removing items one by one so the
            // presenter's collection tracks the grid's selection. Each changed item is cast to
            // SymbolListItemViewModel.
            foreach (var selectionInfo in e.SelectionInfos)
            {
                foreach (SymbolListItemViewModel iChangedItem in selectionInfo.AddedItems)
                {
                    _presenter.SelectedSymbolItemsViewModels.Add(iChangedItem);
                }

                foreach (SymbolListItemViewModel iChangedItem in selectionInfo.RemovedItems)
                {
                    _presenter.SelectedSymbolItemsViewModels.Remove(iChangedItem);
                }
            }
        }
        
        private void OnGridPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C is taken over only when no selected row has a cell in edit mode, so copying
            // inside an edited cell keeps the normal behaviour.
            if (!IsBeingEdited(sender as GridControl))
            {
                if (e.IsDown && e.Key == Key.C && Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                {
                    string selectedAddress = GetSelectedAddress();
                    if (!string.IsNullOrEmpty(selectedAddress))
                    {
                        // Marked handled only when an address was found. With no address, the key
                        // continues to the grid's own handling.
                        e.Handled = true;
                        ClipboardHelper.SetTextFromClipboard(selectedAddress);
                    }
                }
            }
        }

        private void OnTextBoxKeyUp(object sender, KeyEventArgs e)
        {
            // Enter is checked on key-up. The command runs only when CanExecute allows it.
            if (e.Key == Key.Return && _presenter.AddCustomSymbolCommand.CanExecute(null))
            {
                _presenter.AddCustomSymbolCommand.Execute(null);
            }
        }

        #endregion

        #region Private Methods

        public void Display(string message, string title, UserNotification.InformationLevel level)
        {
            // Shows the message and then returns focus to the view.
            DialogBoxHelper.Display(message, title, level);
            Focus();
        }

        public UserNotification.QuestionResponses Ask(
            string message,
            string title,
            UserNotification.InformationLevel level,
            UserNotification.QuestionResponses possibleResponses)
        {
            // Treats title and message as resource keys and passes the localized text to the
            // dialog, with this view as owner.
            string locTitle = LocalizationResources.ResourceManager.GetString(title);
            string locMessage = LocalizationResources.ResourceManager.GetString(message);
            return DialogBoxHelper.Ask(locMessage, locTitle, possibleResponses, this);
        }

        public void ShowReportMessages(IEnumerable<UserNotification.ReportMessage> messages, string reportName, 
            bool allowSave = false)
        {
            // The report is owned by the main window, not by this view. allowSave is passed to the
            // helper unchanged.
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        /// <summary>
        /// Returns true when any selected row has a DataCell in edit mode. A null grid, or a
        /// selected item that has no row container, counts as not being edited.
        /// </summary>
        private bool IsBeingEdited(GridControl grid)
        {
            if (grid != null)
            {
                foreach (object item in grid.SelectedItems)
                {
                    DependencyObject dataRowObject = grid.GetContainerFromItem(item);
                    if (dataRowObject != null)
                    {
                        var dataRow = dataRowObject as DataRow;
                        // Searches the row's visual tree for DataCell descendants and stops at the
                        // first one that is being edited.
                        if (TreeHelper.FindVisualChildren<DataCell>(dataRow).Any((cell) => cell.IsBeingEdited))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        private string GetSelectedAddress()
        {
            // A null collection gives an empty string, and an empty collection gives null. The
            // caller checks with IsNullOrEmpty, so both mean "nothing to copy". Otherwise the
            // first selected item's address is used, in the order in which items were added.
            return _presenter.SelectedSymbolItemsViewModels == null ? 
                string.Empty : _presenter.SelectedSymbolItemsViewModels.Select(d
                => d.BaseObject.Address).FirstOrDefault();
        }

        #endregion

        #endregion // Methods

        #region Event handlers

        private void OnDataGridCallDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Only a new non-null value that differs from the old one marks the list as dirty.
            // Clearing the DataContext to null has no effect.
            if (e.NewValue != null && !e.NewValue.Equals(e.OldValue))
            {
                _presenter.IsSymbolListVmDirty = true;
            }
        }

        #endregion // Event handlers
    }
}
