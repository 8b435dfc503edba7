/*
 * When the control loads, it takes the ConnectionPresenter from its DataContext and keeps it. The
 * first time, it subscribes to the presenter's device controller so that each SelectedDevice
 * change scrolls the Ethernet list box to the selected device. On every load, unless a simulation
 * has been launched, it asks the device controller to pick its default selected device.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
    /// <summary>
    /// Interaction logic for ConnectedDeviceUserControl.xaml
    /// </summary>
    public partial class ConnectedDeviceUserControl : UserControl
    {
        /// <summary>
        /// The presenter.
        /// </summary>
        private ConnectionPresenter _presenter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectedDeviceUserControl"/> class.
        /// </summary>
        public ConnectedDeviceUserControl()
        {
            InitializeComponent();
            // WPF can raise Loaded more than once, for example when the control is taken out of
            // the visual tree and added back, so OnLoad guards its one-time subscription.
            Loaded += OnLoad;
        }

        /// <summary>
        /// Scrolls the list box in ethernet device list.
        /// </summary>
        private void ScrollInEthernetDeviceList()
        {
            // The list box is scrolled only when the selection is a NetworkCpuViewModel in
            // FilteredEthernetDevices; any other selection leaves the scroll position as it is.
            if (_presenter != null &&
                _presenter.ConnectionDevicesController.SelectedDevice != null
                && _presenter.ConnectionDevicesController.SelectedDevice is NetworkCpuViewModel
                && _presenter.ConnectionDevicesController.FilteredEthernetDevices.Contains(_presenter.ConnectionDevicesController.SelectedDevice as NetworkCpuViewModel))
            {
                ipListBox.ScrollIntoView(_presenter.ConnectionDevicesController.SelectedDevice);
            }
        }

        /// <summary>
        /// Called when [load].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OnLoad(object sender, RoutedEventArgs e)
        {
            var presenter = DataContext as ConnectionPresenter;
            if (presenter != null)
            {
                // The first presenter found is kept. Later loads skip subscribing, so handlers
                // don't pile up on the controller.
                if (_presenter == null)
                {
                    _presenter = presenter;
                    
                    _presenter.ConnectionDevicesController.PropertyChanged += (s, a) =>
                        {
                            // The property name is matched as a literal string, so renaming
                            // SelectedDevice on the controller silently stops the scrolling.
                            if (a.PropertyName == "SelectedDevice")
                            {
                                ScrollInEthernetDeviceList();
                            }
                        };
                }

                if (!_presenter.ApplicationContext.IsSimuLaunched)
                {
                    presenter.ConnectionDevicesController.SetDefaultSelectedDevice();
                }
            }
        }
    }
}
