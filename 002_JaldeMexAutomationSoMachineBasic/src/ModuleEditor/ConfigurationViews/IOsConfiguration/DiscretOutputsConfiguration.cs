using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities;
using ManagementLevel = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// Interaction logic for DiscretOutputsConfiguration.xaml
    /// </summary>
    public partial class DiscretOutputsConfiguration
    {
        #region fields
        ModuleEditorPresenter _moduleEditorPresenter;
        #endregion

        #region Constructors

        /// <summary>
        /// Builds the discrete output grid view; the fallback column header depends on the
        /// project's maintain option and management level.
        /// </summary>
        public DiscretOutputsConfiguration()
        {
            this.InitializeComponent();
            this.Unloaded += this.ApplyCancelButtons_ApplyButtonClick;

            var gridColumnResizeHelper = new GridColumnResizeHelper();
            //Change the size of the Network Address column according to the content.
            //It is not posssible to do this with Xaml tag, because we are using XpfWinFormsAdapter which exposes only
            //Xceed.Wpf.DataGrid.Column as Columns rather than Xceed.Wpf.DataGrid.CustomColumn
            //Hence we do not have the access to change the Column Width Measure Type.
            gridColumnResizeHelper.AjustColumnsSize(DiscretOutputDatagrid, new List<int>{4});

            // Reads the current project once; the header logic assumes a project is loaded when
            // this view is created.
            var project = SoMachineBasicContext.Instance.CurrentProject;
            // Fill the fallback/maintain value column header dynamically because the header depends on
            // the current configuration of the 'maintain' option and its support by the Management
            // Level:

            DiscretOutputDatagrid.Columns["FallbackValue"].Title =
                (project.SoftwareConfiguration.CpuBehavior.MaintainOnFallback && !ManagementLevel.Supports.SupportsFallbackOnMaintain(project.ManagementLevel)) ?
                LocalizationResources.headerMaintainValue :
                LocalizationResources.headerFallBackValue;

            // [FI 35729] React to any change later than setting the initial column title
            if (!ManagementLevel.Supports.SupportsFallbackOnMaintain(project.ManagementLevel))
                project.SoftwareConfiguration.CpuBehavior.PropertyChanged += (s, e) =>
                {
                    // Only subscribed when the management level does not support fallback on
                    // maintain, so the header only changes with MaintainOnFallback; the handler
                    // re-reads the current project rather than the captured one.
                    if (e.PropertyName == "MaintainOnFallback")
                        DiscretOutputDatagrid.Columns["FallbackValue"].Title =
                            (SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback ?
                            LocalizationResources.headerMaintainValue :
                            LocalizationResources.headerFallBackValue);
                };

            // DataContext is usually still null here, so this call often does nothing; the
            // DataContextChanged handler below covers the later assignment.
            UpdateColumnVisibility(DataContext as ModuleEditorPresenter);
            DataContextChanged += OnDataContextChanged;
            

        }
        #endregion

        #region DataContext Updated
        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var oldModuleEditorPresenter = e.OldValue as ModuleEditorPresenter;
            if (oldModuleEditorPresenter != null)
                oldModuleEditorPresenter.PropertyChanged -= OnModuleEditorPresenterPropertyChanged;

            // A new presenter replaces the cached one used by help and the validation handlers; a
            // null or other context keeps the previous cache.
            var module = e.NewValue as ModuleEditorPresenter;
            if (module != null)
            {
                _moduleEditorPresenter = module;
                module.PropertyChanged += OnModuleEditorPresenterPropertyChanged;
                UpdateColumnVisibility(module);
                UpdateHelpSection();
            }
        }

        void OnModuleEditorPresenterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var moduleEditorPresenter = sender as ModuleEditorPresenter;
            if (moduleEditorPresenter!=null)
            {
                // Only a swap of PresenterConfiguration can change the module, so other property
                // names are ignored.
                if (e.PropertyName.Equals("PresenterConfiguration"))
                {
                    UpdateColumnVisibility(moduleEditorPresenter);
                    UpdateHelpSection();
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
                DiscretOutputDatagrid.EndEdit();
            }
            catch // source Xceed: If the EndEdit Method does not succeed CancelEdit is called
            {
                DiscretOutputDatagrid.CancelEdit();
            }
        }

        #endregion
        #region Update UI
        private void UpdateColumnVisibility(ModuleEditorPresenter moduleEditorPresenter)
        {
            if (moduleEditorPresenter != null)
            {
                var discretOutputPresenter = moduleEditorPresenter.PresenterConfiguration as DiscretOutputPresenter;
                if (discretOutputPresenter != null)
                {
                    // Outputs have no capability-dependent columns; only the network address
                    // column follows the bus coupler state.
                    DiscretOutputDatagrid.Columns["NetworkAddress"].Visible = discretOutputPresenter.IsBehindBusCoupler;
                }
            }
        }

        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            ForceEndEdit();
        }

        /// <summary>
        /// Uses the cached presenter rather than a parameter; it does nothing until a
        /// ModuleEditorPresenter has been set as DataContext.
        /// </summary>
        private void UpdateHelpSection()
        {
            if(_moduleEditorPresenter != null)
            {
                DiscretOutputPresenter discretOutputPresenter = (_moduleEditorPresenter.PresenterConfiguration as DiscretOutputPresenter);
                if(discretOutputPresenter != null)
                {
                    string helpSection;
                    // TM2 modules get their own help topic; every other catalogue item falls back
                    // to the TM3 topic.
                    if (CatalogHelper.IsTM2(ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(discretOutputPresenter.Source.Reference)))
                    {
                        helpSection = "HardwareTm2DiscretOutputsSection";
                    }
                    else
                    {
                        helpSection = "HardwareTm3DiscretOutputsSection";
                    }

                    Controls.AttachedProperties.HelpProperty.SetSectionId(this, helpSection);
                }
            }

        }

        /// <summary>
        /// These three handlers pass binding events on to the current configuration and expect a
        /// presenter to have been assigned before any binding fires.
        /// </summary>
        private void ValidationError(object sender, ValidationErrorEventArgs e)
        {
            this._moduleEditorPresenter.PresenterConfiguration.ValidationError(sender, e);
        }

        private void BindingTargetUpdated(object sender, DataTransferEventArgs e)
        {
            this._moduleEditorPresenter.PresenterConfiguration.BindingTargetUpdated(sender, e);
        }

        private void BindingSourceUpdated(object sender, DataTransferEventArgs e)
        {
            this._moduleEditorPresenter.PresenterConfiguration.BindingSourceUpdated(sender, e);
        }

        #endregion
    }
}
