/*
 * Code-behind for the element properties view. It shows a grid of search results and uses the
 * ElementPropertiesController from the workspace controller as its DataContext. Visibility changes
 * are passed to the controller, and grid columns 3 and 4 are sized again each time. Other handlers
 * keep a row selected when the header is clicked and clear the selection when focus leaves. A
 * row's button either opens the serial or Ethernet master configuration, or selects the item in
 * the program workspace and opens its assistant.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.ElementProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using System.Diagnostics.CodeAnalysis;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.Entities.Helpers;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ElementProperties
{
    /// <summary>
    /// Interaction logic for ElementPropertiesView.xaml
    /// </summary>
    public partial class ElementPropertiesView : UserControl
    {
        /// <summary>
        /// Comes from the program workspace controller and is also the DataContext, so the bindings
        /// and this code-behind share one controller.
        /// </summary>
        private readonly ElementPropertiesController _elementPropertiesController;
        private readonly GridColumnResizeHelper _resizer;

        public ElementPropertiesView()
        {
            InitializeComponent();
            // The service locator must already resolve IProgramWorkspaceController when this
            // control is created.
            _elementPropertiesController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().ElementPropertiesController;
            DataContext = _elementPropertiesController;
            IsVisibleChanged += OnIsVisibleChanged;
            _resizer = new GridColumnResizeHelper();
            // Columns 3 and 4 are sized once here and again on every visibility change.
            _resizer.AjustColumnsSize(resultGrid, new List<int>{3,4});
        }

        /// <summary>
        /// Handles the IsVisibleChanged event of the ElementPropertiesView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="args">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            // Passes the new visible state to the controller on every change, both when shown and
            // when hidden.
            _elementPropertiesController.UpdateVisibility(IsVisible);
            _resizer.AjustColumnsSize(resultGrid, new List<int>{3,4});
        }

        /// <summary>
        /// Called when [cross references view lost focus].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnCrossReferencesViewLostFocus(object sender, RoutedEventArgs e)
        {
            // The selection is cleared only when the pointer is outside the view, so focus moving
            // within the view keeps it.
            if (!IsMouseOver)
            {
                resultGrid.SelectedItem = null;
            }
        }

        private void OnHeaderPreviewMouseDown(object sender, RoutedEventArgs e)
        {
            // A header press with rows but no selection selects the first row; an empty grid is
            // left alone.
            if (resultGrid.Items.Count > 0 && resultGrid.SelectedIndex == -1)
            {
                resultGrid.SelectedIndex = 0;
            }
        }

        private void NavigateToAssistant(object sender, RoutedEventArgs e)
        {
            // The row is found by walking up from the clicked button, and the casts require a
            // DataRow bound to a SearchResultViewModel.
            DataRow row = TreeHelper.FindVisualAncestor<DataRow>((Button) e.Source);
            SearchResultViewModel viewModel = ((SearchResultViewModel) row.DataContext);

            if (viewModel.TreeItemType == ProgramTreeItemType.PortEthernetMaster)
            {
                // The configuration window is opened before the event that selects which master
                // item it shows.
                ConnectionPresenter.Instance.MainController.AttachedView.NavigateToConfigSerialLineWindow();
                int deviceType =
                    IoScannerHelper.GetIoScannerDeviceIndex(ConnectionPresenter.Instance.MainController.CurrentProject);
                // The serial line's index opens the generic master item; any other value opens the
                // Ethernet master item.
                if (deviceType == IoScannerHelper.SerialLineIndex)
                {
                    PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs { Type = ModuleHardwareTreeItemType.Master });
                }
                else
                {
                    PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs { Type = ModuleHardwareTreeItemType.EthernetMaster });
                }
                    
            }
            else
            {
                // If this view is not inside a ModuleProgramWorkspaceView, the click does nothing.
                ModuleProgramWorkspaceView programView = TreeHelper.FindVisualAncestor<ModuleProgramWorkspaceView>(this);
                if (programView != null)
                {
                    ProgramTreeItemType type = viewModel.TreeItemType;
                    string address = viewModel.BaseObjectAddress;
                    ProgramTreeSelectionChangeEventArgs args = new ProgramTreeSelectionChangeEventArgs { ProgramTreeItemType = type, SelectedViewModelObject = address, OpenAssistant = true };
                    // The type and address are applied to the presenter first, so the
                    // SelectedDataObjectVm sent with the assistant event is read after that
                    // update.
                    programView.Presenter.SelectedProgramTreeItemType = type;
                    programView.Presenter.UpdateViewModelAccordingToSelectedType(address, null);
                    PresenterHelper.Publish<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(args);
                    PresenterHelper.Publish<ProgramDataOpenAssistantEvent, ProgramDataOpenAssistantEventArgs>(new ProgramDataOpenAssistantEventArgs(programView.Presenter.SelectedDataObjectVm));
                }
            }
        }
    }
}
