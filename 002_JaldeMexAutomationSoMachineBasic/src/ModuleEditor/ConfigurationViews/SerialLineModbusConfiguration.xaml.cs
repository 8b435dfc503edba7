/*
 * Keeps this view's help section id in line with the ModuleEditorPresenter it is bound to. When
 * the DataContext changes, it unsubscribes from the old presenter and subscribes to the new one.
 * It applies the section at once and again whenever PresenterConfiguration changes. A
 * SerialLinePresenter gets the cartridge section from the helper if the catalogue lists its device
 * as a cartridge, and "SerialLine" otherwise.
 */
using System.ComponentModel;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for SerialLineModbusConfiguration.xaml
    /// </summary>
    public partial class SerialLineModbusConfiguration
    {
        public SerialLineModbusConfiguration()
        {
            InitializeComponent();

            DataContextChanged += OnDataContextChanged;
        }

        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Despite its name, the variable first holds the old presenter. Unsubscribing stops a
            // replaced presenter from still changing this view's section.
            var newValue = e.OldValue as ModuleEditorPresenter;
            if (newValue != null)
            {
                newValue.PropertyChanged -= NewModuleEditorPresenterOnPropertyChanged;
            }

            newValue = e.NewValue as ModuleEditorPresenter;
            if (newValue != null)
            {
                newValue.PropertyChanged += NewModuleEditorPresenterOnPropertyChanged;
                // Applied right away, because PropertyChanged fires only on later changes.
                SetSection(newValue.PresenterConfiguration);
            }
        }

        private void SetSection(IPresenterConfiguration presenterConfiguration)
        {
            // Any other configuration type leaves the section id exactly as it was.
            var serialLinePresenter = presenterConfiguration as SerialLinePresenter;

            if (serialLinePresenter != null)
            {
                var catalogService = ServiceLocator.Current.GetInstance<ICatalogueService>();
                // The catalogue entry is found by the device reference, which also chooses the
                // cartridge section name.
                var catalogItem = catalogService.GetCatalogueItem(serialLinePresenter.Device.Reference);

                string sectionName = CatalogHelper.IsCartridge(catalogItem)
                                         ? HelpSubscriptionHelper.GetCartridgeSection(serialLinePresenter.Device.Reference)
                                         : "SerialLine";

                HelpProperty.SetSectionId(this, sectionName);
            }
        }

        private void NewModuleEditorPresenterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var moduleEditorPresenter = sender as ModuleEditorPresenter;
            if (moduleEditorPresenter != null)
                if (e.PropertyName.Equals("PresenterConfiguration"))
                {
                    SetSection(moduleEditorPresenter.PresenterConfiguration);
                }
        }
    }
}
