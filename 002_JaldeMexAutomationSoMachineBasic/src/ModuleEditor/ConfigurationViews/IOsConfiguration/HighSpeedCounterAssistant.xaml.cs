/*
 * Hosts the editor for the selected high-speed counter inside an owner window and works through
 * the HighSpeedCountersPresenter found in its DataContext. The constructor listens for DataContext
 * changes and for the owner's Closing event. When the owner closes by any route other than the
 * apply button, the presenter's cancel command runs if it can execute. Combo box selection changes
 * refresh the help section id on this control and on its top-level parent.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// Interaction logic for HighSpeedCounterAssistant.xaml
    /// </summary>
    public partial class HighSpeedCounterAssistant : UserControl
    {
        readonly Window _owner;
        /// <summary>
        /// Holds the last non-null presenter seen. It is kept when the DataContext later changes to
        /// something that is not a presenter.
        /// </summary>
        HighSpeedCountersPresenter _presenter;

        public HighSpeedCounterAssistant(Window owner)
        {
            InitializeComponent();
            DataContextChanged += HighSpeedCounterAssistantDataContextChanged;
            _owner = owner;

            // With a null owner, closing the window never triggers the cancel command.
            if (_owner != null)
            {
                _owner.Closing += OwnerClosing;
            }
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox != null && _presenter != null && 
                _presenter.SelectedDataObjectVm != null && 
                _presenter.SelectedDataObjectVm.HscAdvancedViewModel != null)
            {
                // The help id comes from the advanced view model's type, not from the combo box;
                // the sender is only checked for null.
                string id = _presenter.GetHelpId(_presenter.SelectedDataObjectVm.HscAdvancedViewModel.ViewModelType);
                HelpProperty.SetSectionId(this, id);
                HelpProperty.SetSectionId(this.TopLevelParent(), id);
            }
        }

        private void HighSpeedCounterAssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var presenter = DataContext as HighSpeedCountersPresenter;
            if (presenter != null)
            {
                _presenter = presenter;
            }
        }

        private void OwnerClosing(object sender, CancelEventArgs e)
        {
            if (_presenter != null && 
                _presenter.CancelSelectedCommand != null && _presenter.CancelSelectedCommand.CanExecute(null))
            {
                _presenter.CancelSelectedCommand.Execute(null);
            }
        }

        private void ApplyCancelButtons_ApplyButtonClick(object sender, RoutedEventArgs e)
        {
            // Unsubscribing first stops OwnerClosing from running the cancel command as part of an
            // apply.
            _owner.Closing -= OwnerClosing;
            _owner.Close();
        }
    }
}
