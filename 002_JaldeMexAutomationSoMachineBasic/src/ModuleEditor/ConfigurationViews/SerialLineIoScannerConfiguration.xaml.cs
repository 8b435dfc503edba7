/*
 * Code-behind for the serial line IO scanner device grid, which opens modal assistants for the
 * selected device. Both button handlers need the grid's DataContext to be a
 * SerialLineProtocolIoScannerViewModel and a row to be selected. Each one finds the device in
 * Devices by that row's DeviceId and saves a clone of the assistant view model in ViewModelBase.
 * It then hosts the assistant view in a borderless, fixed-size popup centred on the main window,
 * passing the popup as the view's owner. The init-requests path clones only when nothing is
 * deep-dirty, while the channels path clones on every open.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for SerialLineIoScannerConfiguration.xaml
    /// </summary>
    public partial class SerialLineIoScannerConfiguration
    {
        public SerialLineIoScannerConfiguration()
        {
            InitializeComponent();

            // Delete key-up is swallowed unless typed in a text box, so it does not reach the
            // hardware editor, which removes the selected device on Delete key-up.
            KeyUp += (s, e) =>
            {
                if (e.OriginalSource is TextBox)
                    return;
                if (e.Key == Key.Delete)
                    e.Handled = true;
            };
        }

        private void InitRequestsAssistantButtonClick(object sender, RoutedEventArgs e)
        {
            // If the grid is bound to anything else, the button does nothing.
            var modbusIoScannerViewModel = ModbusIoScannerDatagrid.DataContext as SerialLineProtocolIoScannerViewModel;
            if (modbusIoScannerViewModel == null)
                return;

            var popUp = new PopupWindows
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                Height = 600,
                Width = 900,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Title = DisplayModules.Resources.LocalizationResources.lblInitRequestsAssistant
            };

            HelpSubscriptionHelper.SubscribeF1ToHelp(popUp);

            // The popup and its F1 help are set up before this check, so with no selection a popup
            // is created but never shown.
            var selectedDevice = ModbusIoScannerDatagrid.SelectedItem as IoScannerDeviceViewModel;
            if (selectedDevice == null)
                return;

            // A fresh snapshot is taken only when there are no deep changes, so reopening after
            // unsaved edits keeps the earlier baseline.
            if (!modbusIoScannerViewModel.Devices[selectedDevice.DeviceId].InitRequestsAssistantViewModel.DeepDirty)
            {
                modbusIoScannerViewModel.Devices[selectedDevice.DeviceId].InitRequestsAssistantViewModel.ViewModelBase = modbusIoScannerViewModel.Devices[selectedDevice.DeviceId].InitRequestsAssistantViewModel.Clone() as IoScannerInitRequestsAssistantViewModel;
            }

            // The assistant hooks this popup's Closing event, so closing it without OK or Cancel
            // runs the cancel command.
            popUp.PopupContent = new SerialLineIoScannerInitRequestsAssistant(popUp)
            {
                DataContext = modbusIoScannerViewModel.Devices[selectedDevice.DeviceId].InitRequestsAssistantViewModel
            };

            // Blocks until the assistant closes its owner popup.
            popUp.ShowDialog();
        }

        private void ChannelsAssistantButtonClick(object sender, RoutedEventArgs e)
        {
            var modbusIoScannerViewModel = ModbusIoScannerDatagrid.DataContext as SerialLineProtocolIoScannerViewModel;
            if (modbusIoScannerViewModel == null)
                return;

            var popUp = new PopupWindows
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                Height = 510,
                Width = 1024,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Title = DisplayModules.Resources.LocalizationResources.lblChannelsAssistant
            };

            HelpSubscriptionHelper.SubscribeF1ToHelp(popUp);

            var selectedDevice = ModbusIoScannerDatagrid.SelectedItem as IoScannerDeviceViewModel;
            if (selectedDevice == null)
                return;

            // Unlike the init-requests path, the channels assistant view model is re-cloned on
            // every open, whether or not it already holds changes.
            modbusIoScannerViewModel.Devices[selectedDevice.DeviceId].ChannelsAssistantViewModel.ViewModelBase =
                modbusIoScannerViewModel.Devices[selectedDevice.DeviceId].ChannelsAssistantViewModel.Clone() as IoScannerChannelsAssistantViewModel;

            // The assistant picks up this view model through its DataContextChanged handler;
            // OwnerClosing relies on that to reach the cancel command.
            popUp.PopupContent = new SerialLineIoScannerChannelsAssistant(popUp)
            {
                DataContext = modbusIoScannerViewModel.Devices[selectedDevice.DeviceId].ChannelsAssistantViewModel
            };

            popUp.ShowDialog();
        }
    }
}
