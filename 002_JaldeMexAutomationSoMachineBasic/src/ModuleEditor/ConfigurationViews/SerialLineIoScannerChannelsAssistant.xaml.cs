/*
 * Hosts the channels assistant inside a popup window and ties its life to that window. The
 * constructor hooks the owner's Closing event, so closing the popup any other way runs the view
 * model's cancel command. OK and Cancel both commit the datagrid edit, unhook that handler and
 * then close the owner, so neither button triggers the cancel command through Closing. The
 * advanced button opens a second modal popup for the selected channel, after saving a clone of its
 * advanced view model in ViewModelBase.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for SerialLineIoScannerChannelsAssistant.xaml
    /// </summary>
    public partial class SerialLineIoScannerChannelsAssistant
    {
        private readonly Window _owner;
        /// <summary>
        /// Set only when the DataContext is an IoScannerChannelsAssistantViewModel; a DataContext
        /// of any other type leaves the previous value in place.
        /// </summary>
        private IoScannerChannelsAssistantViewModel _viewModel;

        public SerialLineIoScannerChannelsAssistant(Window owner)
        {
            InitializeComponent();

            DataContextChanged += ChannelsAssistantDataContextChanged;
            _owner = owner;
            if (_owner != null)
                _owner.Closing += OwnerClosing;
        }

        private void ChannelsAssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var dataContext = DataContext as IoScannerChannelsAssistantViewModel;
            if (dataContext != null)
                _viewModel = dataContext;
        }

        private void OwnerClosing(object sender, CancelEventArgs e)
        {
            // Runs only when the window closes without going through OK or Cancel, because those
            // buttons unsubscribe this handler first.
            if (_viewModel != null && _viewModel.CancelChannelsAssistantCommand != null)
                _viewModel.CancelChannelsAssistantCommand.Execute(null);
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // Commits any pending cell edit into the bound view model before the window goes away.
            IoScannerChannelsDatagrid.EndEdit();
            // Unhooking has to come before Close, otherwise OwnerClosing would run the cancel
            // command on this path.
            _owner.Closing -= OwnerClosing;
            _owner.Close();
        }

        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            IoScannerChannelsDatagrid.EndEdit();
            _owner.Closing -= OwnerClosing;
            _owner.Close();
        }

        private void ChannelAdvancedAssistantButtonClick(object sender, RoutedEventArgs e)
        {
            var ioScannerChannelsAssistantViewModel = IoScannerChannelsDatagrid.DataContext as IoScannerChannelsAssistantViewModel;
            if (ioScannerChannelsAssistantViewModel == null)
                return;

            var popUp = new PopupWindows
            {
                Owner = Application.Current.MainWindow,
                WindowStyle = WindowStyle.None,
                Height = 450,
                Width = 700,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Title = DisplayModules.Resources.LocalizationResources.lblChannelAssistant
            };

            HelpSubscriptionHelper.SubscribeF1ToHelp(popUp);

            // With no selected row the method returns here, and the popup built above is never
            // shown.
            var selectedChannel = IoScannerChannelsDatagrid.SelectedItem as IoScannerChannelViewModel;
            if (selectedChannel == null)
                return;

            // The channel is looked up in the assistant's own Channels collection by the row's
            // ChannelId, so the indexer must accept that id.
            var channel = ioScannerChannelsAssistantViewModel.Channels[selectedChannel.ChannelId];
            var selectedChannelAdvancedAssistantViewModel = channel.ChannelAdvancedAssistantViewModel;

            // The clone is taken only when there are no deep changes, so reopening after edits
            // keeps the earlier snapshot instead of replacing it with the edited state.
            if (!selectedChannelAdvancedAssistantViewModel.DeepDirty)
                selectedChannelAdvancedAssistantViewModel.ViewModelBase = selectedChannelAdvancedAssistantViewModel.Clone() as IoScannerChannelAdvancedAssistantViewModel;

            // Links the advanced view model back to its channel every time the assistant opens.
            selectedChannelAdvancedAssistantViewModel.ViewModelParent = channel;

            // The popup is passed as owner so the nested assistant can close it.
            popUp.PopupContent = new SerialLineIoScannerChannelAdvancedAssistant(popUp)
            {
                DataContext = selectedChannelAdvancedAssistantViewModel
            };

            popUp.ShowDialog();
        }
    }
}
