/*
 * Code-behind for the serial line IO scanner channel advanced assistant, shown inside an owner
 * window. It remembers the IoScannerChannelAdvancedAssistantViewModel from its DataContext. When
 * the owner closes by any route other than its OK or Cancel buttons, it runs
 * CancelChannelAdvancedAssistantCommand. Both buttons unsubscribe OwnerClosing before they close
 * the owner, so that command does not run for them.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for SerialLineIOScannerChannelAdvancedAssistant.xaml
    /// </summary>
    public partial class SerialLineIoScannerChannelAdvancedAssistant
    {
        private readonly Window _owner;
        private IoScannerChannelAdvancedAssistantViewModel _viewModel;

        public SerialLineIoScannerChannelAdvancedAssistant(Window owner)
        {
            InitializeComponent();
            // A DataContext set after construction reaches _viewModel through this handler.
            DataContextChanged += ChannelAdvancedAssistantDataContextChanged;

            _owner = owner;

            if (_owner != null)
            {
                _owner.Closing += OwnerClosing;
            }
        }

        /// <summary>
        /// on Data Context Changed of the Channel advanced Assitant 
        /// </summary>
        void ChannelAdvancedAssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = DataContext as IoScannerChannelAdvancedAssistantViewModel;
            if (viewModel != null)
            {
                // A later DataContext of another type keeps the previously captured view model.
                _viewModel = viewModel;
            }
        }

        private void OwnerClosing(object sender, CancelEventArgs e)
        {
            if (_viewModel != null && _viewModel.CancelChannelAdvancedAssistantCommand != null)
            {
                _viewModel.CancelChannelAdvancedAssistantCommand.Execute(null);
            }
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // Unsubscribing before Close keeps OwnerClosing, and so the cancel command, from
            // running on this close.
            _owner.Closing -= OwnerClosing;
            _owner.Close();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            _owner.Closing -= OwnerClosing;
            _owner.Close();
        }
    }
}
