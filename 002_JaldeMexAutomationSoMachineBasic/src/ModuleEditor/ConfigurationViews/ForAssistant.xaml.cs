/*
 * Code-behind for an assistant shown inside an owner window. It remembers the
 * ForAssistantViewModel from its DataContext. When the owner closes by any route other than its OK
 * or Cancel buttons, it runs the view model's CancelForAssistantCommand. Both buttons detach that
 * Closing handler before they close the owner, so the command does not run for them.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// Interaction logic for ForAssistant.xaml
    /// </summary>
    public partial class ForAssistant : UserControl
    {
        private readonly Window _owner;
        

        private ForAssistantViewModel _viewModel;

        public ForAssistant(Window owner)
        {
            InitializeComponent();
            // A DataContext assigned after construction, as in an object initializer, reaches
            // _viewModel through this handler.
            DataContextChanged += ForAssistantDataContextChanged;

            _owner = owner;

            if (_owner != null)
            {
                _owner.Closing += OwnerClosing;
            }
        }

        /// <summary>
        /// on Data Context Changed of the For Assitant 
        /// </summary>
        void ForAssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = DataContext as ForAssistantViewModel;
            if (viewModel != null)
            {
                // A later DataContext that is not a ForAssistantViewModel leaves the previous view
                // model in place.
                _viewModel = viewModel;
            }
        }

        private void OwnerClosing(object sender, CancelEventArgs e)
        {
            if (_viewModel != null && _viewModel.CancelForAssistantCommand != null)
            {
                _viewModel.CancelForAssistantCommand.Execute(null);
            }
        }

        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            // Detaching first keeps OwnerClosing, and with it the cancel command, from running on
            // this close.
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
