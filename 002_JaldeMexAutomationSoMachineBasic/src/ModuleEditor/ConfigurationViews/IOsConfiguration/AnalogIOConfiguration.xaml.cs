using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using ManagementLevel = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using Program = JaldeMex.Automation.SoMachineBasic.Entities.Program;
using Device = JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog.CatalogueItem;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// Interaction logic for AnalogIOConfiguration.xaml
    /// </summary>
    public class AnalogIOConfiguration : UserControl, System.Windows.Markup.IComponentConnector
    {
        private readonly ConfigurationViewType _typeOfView;
        private ModuleEditorPresenter _moduleEditorPresenter;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal JaldeMex.CustomerSoftware.Pace.CSGridControl.GridControl AnaInputDatagrid;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Xceed.Wpf.DataGrid.Column FilterColumn;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Xceed.Wpf.DataGrid.Column FilterUnitColumn;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Xceed.Wpf.DataGrid.Column SamplingColumn;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Xceed.Wpf.DataGrid.Column RColumn;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Xceed.Wpf.DataGrid.Column RUnitColumn;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Xceed.Wpf.DataGrid.Column TColumn;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Xceed.Wpf.DataGrid.Column TUnitColumn;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Xceed.Wpf.DataGrid.Column BColumn;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Xceed.Wpf.DataGrid.Column BUnitColumn;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Xceed.Wpf.DataGrid.Column ActivationColumn;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Xceed.Wpf.DataGrid.Column ReactivationColumn;
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields")]
        internal Xceed.Wpf.DataGrid.Column FallbackColumn;
        private bool _contentLoaded;

        public AnalogIOConfiguration(ConfigurationViewType typeOfView)
        {
            _typeOfView = typeOfView;
            InitializeComponent();
            Unloaded += ApplyCancelButtons_ApplyButtonClick;

            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(AnaInputDatagrid, new List<int> {4,5,6,7,11});

            ProjectDescriptor currentProject = JaldeMex.Automation.SoMachineBasic.Entities.SoMachineBasicContext.Instance.CurrentProject;

            AnaInputDatagrid.Columns["FallbackValue"].Title =
                    currentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback && !ManagementLevel.Supports.
                    SupportsFallbackOnMaintain(currentProject.ManagementLevel)
                        ? JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.headerMaintainValue
                        : JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.headerFallBackValue;

            if (!ManagementLevel.Supports.SupportsFallbackOnMaintain(currentProject.ManagementLevel))
            {
                //Handle  the change of FallB or Maintain
                Program.CpuBehaviorConfiguration configuration = currentProject.SoftwareConfiguration.CpuBehavior;
                configuration.PropertyChanged += (s, e) =>
                {
                    if (e.PropertyName == "MaintainOnFallback")
                    {
                        AnaInputDatagrid.Columns["FallbackValue"].Title =
                            SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.CpuBehavior.MaintainOnFallback
                            ? JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.headerMaintainValue
                            : JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.headerFallBackValue;
                    }
                };
            }

            // hide network address column on local bus
            UpdateColumnVisibility(DataContext as ModuleEditorPresenter);

            Loaded += AnalogInputsConfigurationLoaded;
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ModuleEditorPresenter oldPresenter = e.OldValue as ModuleEditorPresenter;
            if (oldPresenter != null)
            {
                oldPresenter.PropertyChanged -= OnModuleEditorPresenterPropertyChanged;
            }

            ModuleEditorPresenter newPresenter = e.NewValue as ModuleEditorPresenter;
            if (newPresenter != null)
            {
                _moduleEditorPresenter = newPresenter;
                newPresenter.PropertyChanged += OnModuleEditorPresenterPropertyChanged;
                UpdateColumnVisibility(newPresenter);
                UpdateHelpSection();
            }
            UpdateFilterHeader();
        }

        private void UpdateHelpSection()
        {
            if (_moduleEditorPresenter != null)
            {
                UpdateColumnVisibility(_moduleEditorPresenter);
                IoPresenter presenter = _moduleEditorPresenter.PresenterConfiguration as IoPresenter;
                if (presenter != null)
                {
                    string helpSectionName;

                    Device device = ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(presenter.DeviceSource.Reference);

                    switch (presenter.CurrentViewType)
                    {
                        case ConfigurationViewType.AnalogInput:
                            if (CatalogHelper.IsTM2(device) || CatalogHelper.IsTM3(device))
                            {
                                helpSectionName = HelpSubscriptionHelper.GetTmHelpSection(presenter.DeviceSource.Reference);
                            }
                            else if (CatalogHelper.IsCartridge(device))
                            {
                                helpSectionName = HelpSubscriptionHelper.GetCartridgeSection(presenter.DeviceSource.Reference);
                            }
                            else
                            {
                                helpSectionName = "HardwareAnalogInput";
                            }
                            break;
                        case ConfigurationViewType.AnalogOutput:
                            if (CatalogHelper.IsTM2(device) || CatalogHelper.IsTM3(device))
                            {
                                helpSectionName = HelpSubscriptionHelper.GetTmHelpSection(presenter.DeviceSource.Reference);
                            }
                            else if (CatalogHelper.IsCartridge(device))
                            {
                                helpSectionName = HelpSubscriptionHelper.GetCartridgeSection(presenter.DeviceSource.Reference);
                            }
                            else
                            {
                                helpSectionName = "HardwareAnalogOutput";
                            }
                            break;
                        case ConfigurationViewType.TM2AnalogIOMixed:
                            if (CatalogHelper.IsTM2(device) || CatalogHelper.IsTM3(device))
                            {
                                helpSectionName = HelpSubscriptionHelper.GetTmHelpSection(presenter.DeviceSource.Reference);
                            }
                            else if (CatalogHelper.IsCartridge(device))
                            {
                                helpSectionName = HelpSubscriptionHelper.GetCartridgeSection(presenter.DeviceSource.Reference);
                            }
                            else
                            {
                                helpSectionName = "HardwareAnalogInput";
                            }
                            break;
                        default:
                            throw new InvalidOperationException();
                    }
                    HelpProperty.SetSectionId(this, helpSectionName);                
                }
            }
        }

        private void OnModuleEditorPresenterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var moduleEditorPresenter = sender as ModuleEditorPresenter;
            if (moduleEditorPresenter != null && e.PropertyName.Equals("PresenterConfiguration"))
            {
                UpdateFilterHeader();
                UpdateHelpSection();
            }
        }

        private void UpdateColumnVisibility(ModuleEditorPresenter moduleEditorPresenter)
        {
            if (moduleEditorPresenter != null)
            {
                IoPresenter ioModuleEditorPresenter = moduleEditorPresenter.PresenterConfiguration as IoPresenter;
                if (ioModuleEditorPresenter != null)
                {
                    AnaInputDatagrid.Columns["NetworkAddress"].Visible = ioModuleEditorPresenter.IsBehindBusCoupler;
                }
            }
        }

        private void UpdateFilterHeader()
        {
            if (_moduleEditorPresenter != null)
            {
                IoPresenter ioModuleEditorPresenter = _moduleEditorPresenter.PresenterConfiguration as IoPresenter;
                if (ioModuleEditorPresenter != null)
                {
                    AnaInputDatagrid.Columns["Filter"].Title = ioModuleEditorPresenter.IsFilterLevelHeader
                                                                   ? JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.headerFilterLevel
                                                                   : JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.headerFilter;
                }
            }
        }

        private void AnalogInputsConfigurationLoaded(object sender, RoutedEventArgs e)
        {
            HideUselessColumns();
            UpdateFilterHeader();
        }

        private void HideUselessColumns()
        {
            GridColumnResizeHelper gridColumnResizeHelper = new GridColumnResizeHelper();
            
            switch(_typeOfView)
            {
                case ConfigurationViewType.AnalogInput :
                    BUnitColumn.Visible = false;
                    BColumn.Visible = false; 
                    RUnitColumn.Visible = false;
                    RColumn.Visible = false;
                    TUnitColumn.Visible = false;
                    TColumn.Visible = false;
                    ActivationColumn.Visible = false;
                    ReactivationColumn.Visible = false;
                    FallbackColumn.Visible = false;
                    FilterColumn.Visible = true;
                    FilterUnitColumn.Visible = true;
                    SamplingColumn.Visible = true; 
                    gridColumnResizeHelper.AjustColumnsSize(AnaInputDatagrid, new List<int> { 3, 4,5,6,11 });
                    break;
                case ConfigurationViewType.AnalogOutput :
                    BUnitColumn.Visible = false;
                    BColumn.Visible = false;
                    RUnitColumn.Visible = false;
                    RColumn.Visible = false;
                    TUnitColumn.Visible = false;
                    TColumn.Visible = false;
                    ActivationColumn.Visible = false;
                    ReactivationColumn.Visible = false;
                    FallbackColumn.Visible = true;
                    FilterColumn.Visible = false;
                    FilterUnitColumn.Visible = false;
                    SamplingColumn.Visible = false;
                    gridColumnResizeHelper.AjustColumnsSize(AnaInputDatagrid, new List<int> { 3, 4,5,6,9 });
                    break;
                case ConfigurationViewType.TM2AnalogIOMixed:
                    BUnitColumn.Visible = false;
                    BColumn.Visible = false;
                    RUnitColumn.Visible = false;
                    RColumn.Visible = false;
                    TUnitColumn.Visible = false;
                    TColumn.Visible = false;
                    ActivationColumn.Visible = false;
                    ReactivationColumn.Visible = false;
                    FallbackColumn.Visible = false;
                    FilterColumn.Visible = true;
                    FilterUnitColumn.Visible = true;
                    SamplingColumn.Visible = false;
                    gridColumnResizeHelper.AjustColumnsSize(AnaInputDatagrid, new List<int> { 3, 4, 5, 6 });
                    break;
            }
        }
        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            //if "Apply" button is clicked during the edit of a memory cell
            //then apply the current value
            try
            {
                AnaInputDatagrid.EndEdit();
            }
            catch
            {
                AnaInputDatagrid.CancelEdit();
            }
        }

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/JaldeMex.SoMachineBasic.DisplayModules;component/moduleeditor/configurationviews/iosconfiguration/analogioconfiguration.xaml", System.UriKind.Relative);
            System.Windows.Application.LoadComponent(this, resourceLocater);
        }
        
        /// <summary>
        /// Connect
        /// </summary>
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1800:DoNotCastUnnecessarily")]
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId)
            {
            case 1:
                this.AnaInputDatagrid = ((JaldeMex.CustomerSoftware.Pace.CSGridControl.GridControl)(target));
                return;
            case 2:
                this.FilterColumn = ((Xceed.Wpf.DataGrid.Column)(target));
                return;
            case 3:
                this.FilterUnitColumn = ((Xceed.Wpf.DataGrid.Column)(target));
                return;
            case 4:
                this.SamplingColumn = ((Xceed.Wpf.DataGrid.Column)(target));
                return;
            case 5:
                this.RColumn = ((Xceed.Wpf.DataGrid.Column)(target));
                return;
            case 6:
                this.RUnitColumn = ((Xceed.Wpf.DataGrid.Column)(target));
                return;
            case 7:
                this.TColumn = ((Xceed.Wpf.DataGrid.Column)(target));
                return;
            case 8:
                this.TUnitColumn = ((Xceed.Wpf.DataGrid.Column)(target));
                return;
            case 9:
                this.BColumn = ((Xceed.Wpf.DataGrid.Column)(target));
                return;
            case 10:
                this.BUnitColumn = ((Xceed.Wpf.DataGrid.Column)(target));
                return;
            case 11:
                this.ActivationColumn = ((Xceed.Wpf.DataGrid.Column)(target));
                return;
            case 12:
                this.ReactivationColumn = ((Xceed.Wpf.DataGrid.Column)(target));
                return;
            case 13:
                this.FallbackColumn = ((Xceed.Wpf.DataGrid.Column)(target));
                return;
            case 14:
                ((JaldeMex.Automation.SoMachineBasic.UI.Controls.ApplyCancelButtons)(target)).ApplyButtonClick += new System.Windows.RoutedEventHandler(this.ApplyCancelButtons_ApplyButtonClick);
                return;
            }
            this._contentLoaded = true;
        }
    }
}
