/*
 * Code-behind for the high-speed counter grid. On unload it commits any pending cell edit, and a
 * button opens the counter assistant in a modal popup. Before the popup opens, the selected item's
 * dirty flags are saved, the advanced view model is cleaned, and cleanliness is restored only
 * where the saved flags show no earlier changes. The popup and the assistant share mainGrid's
 * DataContext as their presenter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    ///     Auto-generated HighSpeedCounterDataGrid code behind
    /// </summary>
    public partial class HighSpeedCounterDataGrid : UserControl
    {
        public HighSpeedCounterDataGrid()
        {
            InitializeComponent();
            // Unloaded reuses the apply handler, so a pending edit is committed or cancelled when
            // the control leaves the visual tree.
            Unloaded += ApplyCancelButtons_ApplyButtonClick;
            var gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(HSCDatagrid, new List<int> { 5 });
        }

        private void ForceEndEdit()
        {
           
            // If EndEdit throws, for example because the cell value fails to commit, the edit is
            // cancelled so that it does not stay open.
            try
            {
                HSCDatagrid.EndEdit();
            }
            catch
            {
                HSCDatagrid.CancelEdit();
            }
        }

        

        private void AssistantButtonClick(object sender, RoutedEventArgs e)
        {
            // The cast assumes the handler is only wired to Button clicks. The button's tooltip
            // fills the placeholder in the localized title.
            var btn = (Button)sender;

            var popup = new PopupWindows
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                Height = 560,
                Width = 840, 
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Title = String.Format(LocalizationResources.lblHscAssistant, btn.ToolTip)
            };

            var presenter = mainGrid.DataContext as HighSpeedCountersPresenter;

            if (presenter != null &&
                presenter.SelectedDataObjectVm != null &&
                presenter.SelectedDataObjectVm.HscAdvancedViewModel != null)
            {
                // The flags are read before CleanCurrentViewModel. If the item had no deep changes
                // beforehand, it is re-cleaned afterwards: SetClean runs when it was not dirty,
                // and CleanInDepth runs when the advanced model had no deep changes. If it already
                // had deep changes, neither runs.
                bool deepDirty = presenter.SelectedDataObjectVm.DeepDirty;
                bool dirty = presenter.SelectedDataObjectVm.Dirty;
                bool deepDirtyAdvanced = presenter.SelectedDataObjectVm.HscAdvancedViewModel.DeepDirty;
                presenter.SelectedDataObjectVm.HscAdvancedViewModel.CleanCurrentViewModel();
                if (!deepDirty)
                {
                    if (!dirty)
                    {
                        presenter.SelectedDataObjectVm.SetClean();
                    }
                    if (!deepDirtyAdvanced)
                    {
                        presenter.SelectedDataObjectVm.HscAdvancedViewModel.CleanInDepth();
                    }
                }
               
            }

            // Passing the popup as the owner lets the assistant hook that popup's Closing event,
            // so closing without apply cancels the selection.
            popup.PopupContent = new HighSpeedCounterAssistant(popup) { DataContext = mainGrid.DataContext };

            //fix for help button
            HelpSubscriptionHelper.SubscribeF1ToHelp(popup);
            if (presenter != null &&
                presenter.SelectedDataObjectVm != null &&
                presenter.SelectedDataObjectVm.HscAdvancedViewModel != null)
            {
                // Sets the initial help section; the assistant updates it later when its combo box
                // selection changes.
                HelpProperty.SetSectionId(popup.PopupContent, presenter.GetHelpId(presenter.SelectedDataObjectVm.HscAdvancedViewModel.ViewModelType));
            }
            // Blocks until the popup closes.
            popup.ShowDialog();
        }

        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            ForceEndEdit();
        }

    }
}
