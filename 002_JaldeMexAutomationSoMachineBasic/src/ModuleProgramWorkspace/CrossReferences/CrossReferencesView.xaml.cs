/*
 * Drives the Cross References panel: the constructor creates a presenter that serves as both the
 * data context and the holder of a back-reference to this view, and search requests are passed
 * straight to it. The result grid's selection changes are copied, as item-by-item adds and
 * removes, into the presenter's SelectedSearchResults list. A button in each result row finds its
 * row's SearchResultViewModel and opens where that result lives. Configuration results open the
 * serial line configuration window and publish an event that picks the page. Other results select
 * the item in the enclosing program workspace and publish events that open its assistant.
 */
using System;
using System.Globalization;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Entities.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using Xceed.Wpf.DataGrid;
using Button = System.Windows.Controls.Button;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.CrossReferences
{
    /// <summary>
    /// Interaction logic for CrossReferencesView.xaml
    /// </summary>
    public partial class CrossReferencesView : ICrossReferencesView
    {
        /// <summary>
        /// Created once in the constructor and never replaced, so the view and the bindings share
        /// one presenter instance for the life of the view.
        /// </summary>
        private readonly CrossReferencesPresenter _presenter;

        public CrossReferencesPresenter Presenter
        {
            get { return _presenter; }
        }

        public CrossReferencesView()
        {
            InitializeComponent();
            // The presenter gets a reference back to this view through AttachedView, so it can
            // call view members such as ShowCrossReferences or NotifyIncorrectSymbol.
            _presenter = new CrossReferencesPresenter { AttachedView = this };
            DataContext = _presenter;
        }

        private void NavigateToAssistant(object sender, RoutedEventArgs e)
        {
            // Walks up the visual tree from the clicked button to its grid row; the casts assume
            // the event source is a Button inside a DataRow whose DataContext is a
            // SearchResultViewModel, and throw otherwise.
            var row = TreeHelper.FindVisualAncestor<DataRow>((Button)e.Source);
            var vm = (SearchResultViewModel)row.DataContext;

            // Configuration results do not map to a program tree item, so they go through the main
            // view's configuration window instead of the workspace.
            if (vm.TreeItemType == ProgramTreeItemType.Configuration)
            {
                ConnectionPresenter.Instance.MainController.AttachedView.NavigateToConfigSerialLineWindow();

                int scannerIndex = IoScannerHelper.GetIoScannerDeviceIndex(ConnectionPresenter.Instance.MainController.CurrentProject);
                // The serial line's index selects the serial line configuration page; any other
                // index selects the IO scanner page.
                if (scannerIndex == IoScannerHelper.SerialLineIndex)
                    PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs { Type = ModuleHardwareTreeItemType.ConfigurationCommConfig });
                else
                    PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs { Type = ModuleHardwareTreeItemType.IoScanner });
            }
            else
            {
                // Non-configuration results need this view to be hosted inside a
                // ModuleProgramWorkspaceView; if there is no such ancestor, the click does
                // nothing.
                var programView = TreeHelper.FindVisualAncestor<ModuleProgramWorkspaceView>(this);
                if (programView != null)
                {
                    var openAssistant = new ProgramTreeSelectionChangeEventArgs { ProgramTreeItemType = vm.TreeItemType, SelectedViewModelObject = vm.BaseObjectAddress, OpenAssistant = true };

                    // The selected type and view model are updated before anything is published,
                    // so SelectedDataObjectVm already refers to the result's object when the
                    // assistant event reads it.
                    programView.Presenter.SelectedProgramTreeItemType = vm.TreeItemType;
                    programView.Presenter.UpdateViewModelAccordingToSelectedType(vm.BaseObjectAddress, null);
                    PresenterHelper.Publish<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(openAssistant);
                    // Assistant opening should notify this event type
                    PresenterHelper.Publish<ProgramDataOpenAssistantEvent, ProgramDataOpenAssistantEventArgs>(new ProgramDataOpenAssistantEventArgs(programView.Presenter.SelectedDataObjectVm)); 
                }
            }
        }

        /// <summary>
        /// Calls to search references using the user selected text as filter
        /// </summary>
        /// <param name="elementToSearch"></param>
        public void ShowCrossReferences(string elementToSearch)
        {
            _presenter.SearchReferences(elementToSearch);
        }

        /// <summary>
        /// Notify the user about the incorrect symbol and reverts change of the symbol
        /// </summary>
        /// <param name="symbol"></param>
        public void NotifyIncorrectSymbol(string symbol)
        {
            DialogBoxHelper.Display(
                String.Format(CultureInfo.CurrentCulture, LocalizationResources.dlgIncorrectSymbol,
                              symbol), LocalizationResources.dlgRemarkTitle, InformationLevel.Error);

            // Moves keyboard focus back to this view once the error dialog has been displayed.
            Focus();
        }

        private void OnHeaderPreviewMouseDown(object sender, RoutedEventArgs e)
        {
            // For example, with 3 rows and no selection (SelectedIndex is -1), clicking the header
            // selects row 0; an empty grid, or one that already has a selection, is left
            // unchanged.
            if (resultGrid.Items.Count > 0 && resultGrid.SelectedIndex == -1)
            { 
                resultGrid.SelectedIndex = 0; 
            }
        }

        /// <summary>
        /// When focus is removed from the unpinned Cross References view, set SelectedItem to null
        /// so that the "Go to" button disappears.
        /// </summary>
        private void OnCrossReferencesViewLostFocus(object sender, RoutedEventArgs e)
        {
            // The mouse check keeps the selection when focus changes while the pointer is still
            // over this view, for example while clicking its own controls.
            if (!crossReferencesView.IsMouseOver)
            {
                resultGrid.SelectedItem = null;
            }
        }

        /// <summary>
        /// On grid selected item change, update the list of selected search results in the presenter.
        /// The grid use the selection changed but with added/removed properties
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnGridSelectionChanged(object sender, DataGridSelectionChangedEventArgs e)
        {
            // The presenter's list only matches the grid selection if every change goes through
            // this handler, because it is updated incrementally and never rebuilt from the grid.
            foreach (var selectionInfo in e.SelectionInfos)
            {
                foreach (SearchResultViewModel item in selectionInfo.AddedItems)
                {
                    _presenter.SelectedSearchResults.Add(item);
                }

                foreach (SearchResultViewModel item in selectionInfo.RemovedItems)
                {
                    _presenter.SelectedSearchResults.Remove(item);
                }
            }
        }
    }
}
