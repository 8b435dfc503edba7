/*
 * Hosts the init-requests assistant inside a popup window. Closing that window by any route other
 * than OK or Cancel runs the view model's cancel command. Both buttons commit the datagrid edit,
 * unhook the Closing handler and close the owner.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for SerialLineIoScannerInitRequestsAssistant.xaml
    /// </summary>
    public partial class SerialLineIoScannerInitRequestsAssistant
    {
        private readonly Window _owner;
        /// <summary>
        /// Cached from DataContext only when it has the expected type; any other DataContext leaves
        /// the previous value.
        /// </summary>
        private IoScannerInitRequestsAssistantViewModel _viewModel;

        public SerialLineIoScannerInitRequestsAssistant(Window owner)
        {
            InitializeComponent();

            DataContextChanged += InitRequestsAssistantDataContextChanged;
            _owner = owner;
            if (_owner != null)
                _owner.Closing += OwnerClosing;
        }

        void InitRequestsAssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var dataContext = DataContext as IoScannerInitRequestsAssistantViewModel;
            if (dataContext != null)
                _viewModel = dataContext;
        }

        private void OwnerClosing(object sender, CancelEventArgs e)
        {
            // Reached only when the popup closes without going through OK or Cancel.
            if (_viewModel != null && _viewModel.CancelInitRequestsAssistantCommand != null)
                _viewModel.CancelInitRequestsAssistantCommand.Execute(null);
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            IoScannerInitRequestsDatagrid.EndEdit();
            // Removed before Close so this path does not execute the cancel command.
            _owner.Closing -= OwnerClosing;
            _owner.Close();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            IoScannerInitRequestsDatagrid.EndEdit();
            _owner.Closing -= OwnerClosing;
            _owner.Close();
        }
    }
}
