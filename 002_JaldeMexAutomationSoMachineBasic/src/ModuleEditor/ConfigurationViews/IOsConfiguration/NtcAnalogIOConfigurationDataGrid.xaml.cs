/*
 * Code-behind for the NTC analog IO data grid. It keeps the grid's help section in step with the
 * ModuleEditorPresenter found in its DataContext, and it commits or cancels any pending grid edit
 * when the control unloads. It also opens a modal assistant popup for the selected analog IO. The
 * presenter subscription moves on each DataContext change and is re-checked whenever
 * PresenterConfiguration changes. The assistant gets the grid's IoPresenter as its DataContext.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// Interaction logic for NtcAnalogIOConfigurationDataGrid.xaml
    /// </summary>
    public partial class NtcAnalogIoConfigurationDataGrid
    {
        private ModuleEditorPresenter _moduleEditorPresenter; 
        public NtcAnalogIoConfigurationDataGrid()
        {
            InitializeComponent();

            // This runs after InitializeComponent because AnaInputDatagrid exists only once the
            // XAML has been loaded.
            new GridColumnResizeHelper().AjustColumnsSize(AnaInputDatagrid, new List<int> { 5 });
            // Despite its name, this handler runs on Unloaded, so leaving the view commits any
            // edit still open in the grid.
            Unloaded += ApplyCancelButtons_ApplyButtonClick;
            
            DataContextChanged += OnDataContextChanged;
         }


        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var moduleEditorPresenter = e.OldValue as ModuleEditorPresenter;

            if (moduleEditorPresenter != null)
            {
                // Detaching from the old presenter stops it from changing this view's help section
                // after the DataContext moves on.
                moduleEditorPresenter.PropertyChanged -= OnModuleEditorPresenterPropertyChanged;
            }

            moduleEditorPresenter = e.NewValue as ModuleEditorPresenter;

            // When the new DataContext is not a presenter, _moduleEditorPresenter still holds the
            // previous one, which is now unsubscribed.
            if (moduleEditorPresenter == null) return;

            _moduleEditorPresenter = moduleEditorPresenter;
            moduleEditorPresenter.PropertyChanged += OnModuleEditorPresenterPropertyChanged;
            // The help section is applied here at once, because PropertyChanged only reports later
            // configuration changes.
            UpdateHelpSection();
        }

        private void OnModuleEditorPresenterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var moduleEditorPresenter = sender as ModuleEditorPresenter;

            // Only a change of PresenterConfiguration can change the view type or device that the
            // help section depends on.
            if (moduleEditorPresenter != null && e.PropertyName.Equals("PresenterConfiguration"))
            {
                UpdateHelpSection();
            }
        }

        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            try
            {
                AnaInputDatagrid.EndEdit();
            }
            catch
            {
                // If committing throws, the open edit is discarded instead, so the exception does
                // not leave the Unloaded handler.
                AnaInputDatagrid.CancelEdit();
            }
        }

        private void AssistantButtonClick(object sender, RoutedEventArgs e)
        {
            // The grid's DataContext is cast to IoPresenter. Its SelectedItem is the row the
            // assistant edits, and its address appears in the popup title.
            var ioPresenter = (IoPresenter)AnaInputDatagrid.DataContext;
            AnalogIOViewModel selectedViewModel = ioPresenter.SelectedItem;

            var popupWindows = new PopupWindows
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                Height = 540,
                Width = 840,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Title = string.Format(LocalizationResources.assistantIWConfiguration, selectedViewModel.BaseObject.Address)
            };

            // The assistant gets the popup as its owner, so its buttons can close it. It also gets
            // the same IoPresenter as the grid.
            popupWindows.PopupContent = new NtcAnalogIoConfigurationAssistant(popupWindows) { DataContext = ioPresenter };
            HelpSubscriptionHelper.SubscribeF1ToHelp(popupWindows);
            // The help section comes from the device reference, the same lookup UpdateHelpSection
            // uses for the grid itself.
            string helpSection = HelpSubscriptionHelper.GetTmHelpSection(ioPresenter.DeviceSource.Reference);
            HelpProperty.SetSectionId(popupWindows.PopupContent, helpSection);
            // ShowDialog blocks until the popup closes.
            popupWindows.ShowDialog();
        }

        /// <summary>
        /// Sets the help section for this view from the presenter's current configuration. It does
        /// nothing when there is no presenter, the configuration is not an IoPresenter or its view
        /// type is not one this grid edits.
        /// </summary>
        private void UpdateHelpSection()
        {
            if (_moduleEditorPresenter != null)
            {
                var ioPresenter = _moduleEditorPresenter.PresenterConfiguration as IoPresenter;

                if (ioPresenter != null)
                {
                    string helpSection;
                    switch (ioPresenter.CurrentViewType)
                    {
                        case ConfigurationViewType.TMM_AnalogIoEdit:
                        case ConfigurationViewType.TM5_AnalogIoEdit:
                            helpSection = HelpSubscriptionHelper.GetTmHelpSection(ioPresenter.DeviceSource.Reference);
                            break;
                        // This grid only sets the help section for TMM and TM5 analog editing; any
                        // other view type leaves it as it is.
                        default:
                            return;
                    }

                    HelpProperty.SetSectionId(this, helpSection);
                }
            }
        }
    }
}
