/*
 * Code-behind for the Modbus configuration view: it keeps the view's help section id in step with
 * the editor presenter and opens the two I/O scanner assistant dialogs. When the DataContext
 * changes, it moves its PropertyChanged subscription from the old ModuleEditorPresenter to the new
 * one and sets the section at once. Later changes to PresenterConfiguration set the section again.
 * The two button handlers read the ModbusViewModel from the scanner data grid and find the
 * selected row's device in RemoteServers by DeviceId. They store a clone of that device's
 * assistant view model in ViewModelBase and show the assistant in a modal popup bound to it.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for ModbusConfiguration.xaml
    /// </summary>
    public partial class ModbusConfiguration : UserControl
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ModbusConfiguration()
        {
            InitializeComponent();
            // The subscription is made once, in the constructor, so every later DataContext swap
            // passes through OnDataContextChanged.
            DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// A DataContext that is not a ModuleEditorPresenter counts as null here, so swapping to
        /// such an object only unsubscribes from the old presenter.
        /// </summary>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Listen to presenter change for section id
            var oldValue = e.OldValue as ModuleEditorPresenter;
            var newValue = e.NewValue as ModuleEditorPresenter;
            if (oldValue != null)
            {
                // Detaching first stops a presenter that is no longer shown from changing this
                // view's section id, and stops handlers stacking if the same presenter comes back.
                oldValue.PropertyChanged -= NewModuleEditorPresenterOnPropertyChanged;
            }
            if (newValue != null)
            {
                newValue.PropertyChanged += NewModuleEditorPresenterOnPropertyChanged;
                // First call to setSection
                SetSection(newValue.PresenterConfiguration);
            }
        }

        /// <summary>
        /// Only SerialLinePresenter configurations set a section; any other configuration, or null,
        /// leaves the current section id as it was.
        /// </summary>
        private void SetSection(IPresenterConfiguration presenterConfiguration)
        {
            var spConfiguration = presenterConfiguration as SerialLinePresenter;
            if (spConfiguration != null)
            {
                // The device's catalogue item decides the section: a cartridge gets its own
                // section, looked up by the device reference, and any other serial device gets the
                // fixed "SerialLine" section.
                var sectionId = CatalogHelper.IsCartridge(ServiceLocator.Current.GetInstance<ICatalogueService>().GetCatalogueItem(spConfiguration.Device.Reference))
                                    ? HelpSubscriptionHelper.GetCartridgeSection(spConfiguration.Device.Reference)
                                    : "SerialLine";
                // The section id is set as an attached property on this control, so the help
                // lookup reads it from the view itself.
                HelpProperty.SetSectionId(this, sectionId);
            }
        }

        private void NewModuleEditorPresenterOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var presenter = sender as ModuleEditorPresenter;
            // Only PresenterConfiguration changes matter; any other property change on the
            // presenter is ignored.
            if (presenter != null && e.PropertyName.Equals("PresenterConfiguration"))
            {
                SetSection(presenter.PresenterConfiguration);
            }
        }

        private void InitRequestsAssistantButtonClick(object sender, RoutedEventArgs e)
        {
            // Nothing opens unless the scanner grid is bound to a ModbusViewModel. The popup is
            // built before the row check, so if no IoScannerDeviceViewModel row is selected it is
            // created but never shown.
            var modbusWorkingDevice = ModbusIoScannerDatagrid.DataContext as ModbusViewModel;
            if (modbusWorkingDevice != null)
            {
                var popupWindow = new PopupWindows
                {
                    Owner = Application.Current.MainWindow,
                    WindowStyle = WindowStyle.None,
                    Height = 600,
                    Width = 900,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Title = LocalizationResources.lblInitRequestsAssistant
                };
                HelpSubscriptionHelper.SubscribeF1ToHelp(popupWindow);

                // The selected row only provides the DeviceId key. The view model actually edited
                // is the entry found at that key in RemoteServers.
                var ioScannerDeviceViewModel = ModbusIoScannerDatagrid.SelectedItem as IoScannerDeviceViewModel;
                if(ioScannerDeviceViewModel != null)
                {
                    var remoteServers = modbusWorkingDevice.RemoteServers;
                    // The snapshot is refreshed only while the init-requests assistant has no deep
                    // edits, so pending changes from an earlier opening keep the snapshot taken
                    // before them.
                    if (!(((IoScannerDeviceViewModel)remoteServers[ioScannerDeviceViewModel.DeviceId]).InitRequestsAssistantViewModel.DeepDirty))
                    {
                        ((IoScannerDeviceViewModel)remoteServers[ioScannerDeviceViewModel.DeviceId]).InitRequestsAssistantViewModel.ViewModelBase = ((IoScannerDeviceViewModel)remoteServers[ioScannerDeviceViewModel.DeviceId]).InitRequestsAssistantViewModel.Clone() as IoScannerInitRequestsAssistantViewModel;
                    }

                    // ShowDialog blocks until the popup closes, and the assistant gets the popup
                    // so it can act on its own window.
                    popupWindow.PopupContent = new SerialLineIoScannerInitRequestsAssistant(popupWindow)
                    {
                        DataContext = ((IoScannerDeviceViewModel)remoteServers[ioScannerDeviceViewModel.DeviceId]).InitRequestsAssistantViewModel
                    };

                    // Show the popup window as a dialog.
                    popupWindow.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Works like the init-requests handler, but uses a smaller, wider popup and the channels
        /// assistant view model.
        /// </summary>
        private void ChannelsAssistantButtonClick(object sender, RoutedEventArgs e)
        {
            var modbusWorkingDevice = ModbusIoScannerDatagrid.DataContext as ModbusViewModel;
            if (modbusWorkingDevice != null)
            {
                var popupWindow = new PopupWindows
                {
                    Owner = Application.Current.MainWindow,
                    WindowStyle = WindowStyle.None,
                    Height = 510,
                    Width = 1024,
                    ResizeMode = ResizeMode.NoResize,
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    Title = LocalizationResources.lblChannelsAssistant
                };
                HelpSubscriptionHelper.SubscribeF1ToHelp(popupWindow);
                var ioScannerDeviceViewModel = ModbusIoScannerDatagrid.SelectedItem as IoScannerDeviceViewModel;
                if (ioScannerDeviceViewModel != null)
                {
                    // Unlike the init-requests assistant, the channels assistant is cloned into
                    // ViewModelBase on every opening, whether or not it has edits.
                    var remoteServers = modbusWorkingDevice.RemoteServers;
                    ((IoScannerDeviceViewModel)remoteServers[ioScannerDeviceViewModel.DeviceId]).ChannelsAssistantViewModel.ViewModelBase = ((IoScannerDeviceViewModel)remoteServers[ioScannerDeviceViewModel.DeviceId]).ChannelsAssistantViewModel.Clone() as IoScannerChannelsAssistantViewModel;

                    popupWindow.PopupContent = new SerialLineIoScannerChannelsAssistant(popupWindow)
                    {
                        DataContext = ((IoScannerDeviceViewModel)remoteServers[ioScannerDeviceViewModel.DeviceId]).ChannelsAssistantViewModel
                    };

                    // Show the popup window as a dialog.
                    popupWindow.ShowDialog();
                }
            }

        }
    }
}
