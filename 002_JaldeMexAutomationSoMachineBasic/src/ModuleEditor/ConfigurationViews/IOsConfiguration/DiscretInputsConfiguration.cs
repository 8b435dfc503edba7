using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Windows.Controls;
using UILogic = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules;

using Xceed.Wpf.DataGrid;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// Interaction logic for DiscretInputsConfiguration.xaml
    /// </summary>
    public partial class DiscretInputsConfiguration : UserControl
    {
        #region Constructors

        /// <summary>
        /// Builds the discrete input grid view; column visibility and the help topic follow the
        /// presenter's configuration, and pending cell edits are committed or cancelled when the
        /// view unloads.
        /// </summary>
        public DiscretInputsConfiguration()
        {
            this.InitializeComponent();
            // Unloaded reuses the Apply handler so an edit still in progress is ended when the
            // user leaves the view, not only when Apply is pressed.
            this.Unloaded += this.ApplyCancelButtons_ApplyButtonClick;

            var gridColumnResizeHelper = new GridColumnResizeHelper();
            //Change the size of the Network Address column according to the content.
            //It is not posssible to do this with Xaml tag, because we are using XpfWinFormsAdapter which exposes only
            //Xceed.Wpf.DataGrid.Column as Columns rather than Xceed.Wpf.DataGrid.CustomColumn
            //Hence we do not have the access to change the Column Width Measure Type.
            gridColumnResizeHelper.AjustColumnsSize(DiscretInputsDatagrid, new List<int>{5});
            // DataContext is usually still null here, so this call often does nothing; the
            // DataContextChanged handler below covers the later assignment.
            UpdateColumnVisibility(DataContext as ModuleEditorPresenter);
            DataContextChanged += OnDataContextChanged;
        }

        #endregion

        #region DataContext Updated
        /// <summary>
        /// Moves the PropertyChanged subscription from the old presenter to the new one so a
        /// replaced presenter no longer refreshes this view.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldModuleEditorPresenter = e.OldValue as ModuleEditorPresenter;
            if (oldModuleEditorPresenter!=null)
                oldModuleEditorPresenter.PropertyChanged -= OnModuleEditorPresenterPropertyChanged;

            var newModuleEditorPresenter = e.NewValue as ModuleEditorPresenter;
            if (newModuleEditorPresenter != null)
            {
                newModuleEditorPresenter.PropertyChanged += OnModuleEditorPresenterPropertyChanged;
                UpdateColumnVisibility(newModuleEditorPresenter);
                // Only a ModuleEditorPresenter refreshes the columns and help; a null or other
                // context leaves them as they were.
                UpdateHelpSection(newModuleEditorPresenter);
            }
        }

        private void OnModuleEditorPresenterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var moduleEditorPresenter = sender as ModuleEditorPresenter;
            if (moduleEditorPresenter != null)
            {
                // Only a swap of PresenterConfiguration can change the module type or its
                // capabilities, so other property names are ignored.
                if (e.PropertyName.Equals("PresenterConfiguration"))
                {
                    UpdateColumnVisibility(moduleEditorPresenter);
                    UpdateHelpSection(moduleEditorPresenter);
                }
            }
        }
        #endregion
        #region Force the validation of the current edition when pressing the 'Apply' button.
        // The reason is that we are using XpfWinFormsAdapter which is configured with CommitMode="LostFocus", which
        // prevents the pending changes from being committed when the user switched to another view because at this 
        // moment, the grid still has the focus. The workaround implemented here is sufficient, but in the long term
        // we should upgrade XpfWinFormsAdapter to be able to use CommitMode="CellValueChanged". [FI: 37414]
        private void ForceEndEdit()
        {
            try
            {
                // If the grid cannot commit the current edit, the edit is cancelled in the catch,
                // so unload never throws because of a pending cell.
                DiscretInputsDatagrid.EndEdit();
            }
            catch // source Xceed: If the EndEdit Method does not succeed CancelEdit is called
            {
                DiscretInputsDatagrid.CancelEdit();
            }
        }

        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            ForceEndEdit();
        }
        #endregion
        #region Update UI
        /// <summary>
        /// Has no effect unless the configuration is a DiscretInputPresenter; other configurations
        /// keep the previous visibility.
        /// </summary>
        private void UpdateColumnVisibility(ModuleEditorPresenter moduleEditorPresenter)
        {
            if (moduleEditorPresenter != null)
            {
                var discretInputPresenter = moduleEditorPresenter.PresenterConfiguration as DiscretInputPresenter;
                if (discretInputPresenter != null)
                {
                    // Filtering and latch columns appear only when the module supports the DIO
                    // functional mode.
                    DiscretInputsDatagrid.Columns["DIFiltering"].Visible = discretInputPresenter.SupportDioFunctionalMode;
                    DiscretInputsDatagrid.Columns["DILatch"].Visible = discretInputPresenter.SupportDioFunctionalMode;
                    // The network address only means something for a module behind a bus coupler.
                    DiscretInputsDatagrid.Columns["NetworkAddress"].Visible = discretInputPresenter.IsBehindBusCoupler;
                }
            }
        }

        private void UpdateHelpSection(ModuleEditorPresenter moduleEditorPresenter)
        {
            if (moduleEditorPresenter != null)
            {
                DiscretInputPresenter discretInputPresenter = (moduleEditorPresenter.PresenterConfiguration as DiscretInputPresenter);
                if (discretInputPresenter != null)
                {
                    string helpSection;
                    // Looks up the catalogue item by the source reference; TM2 modules get their
                    // own help topic, every other module falls back to the TM3 topic.
                    var device = ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(discretInputPresenter.Source.Reference);

                    if (CatalogHelper.IsTM2(device))
                    {
                        helpSection = "HardwareTm2DiscretInputsSection";
                    }
                    else
                    {
                        helpSection = "HardwareTm3DiscretInputsSection";
                    }

                    // Sets the attached help section on this control, so contextual help follows
                    // the module currently shown.
                    HelpProperty.SetSectionId(this, helpSection);
                }
            }
        }
        #endregion
    }
}
