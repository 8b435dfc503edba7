using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;
using System.Diagnostics.CodeAnalysis;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    /// <summary>
    /// Interaction logic for CommissioningTabStatusIcon.xaml
    /// </summary>
    public partial class CommissioningTabStatusIcon : UserControl
    {
        public CommissioningTabStatusIcon()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the Click event of the IconStatus control.
        /// Handle advanced connection configuration communication icon status clicked event
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnIconStatusClick(object sender, MouseButtonEventArgs e)
        {
            // DataContext may be anything or null; the click does nothing unless it is a
            // MainPresenter, so the icon stays inert outside the main window.
            var presenter = DataContext as MainPresenter;
            if (presenter != null)
            {
                // Opens the connection view; this assumes the presenter already has an
                // AttachedView.
                presenter.AttachedView.NavigateToConnectionView();
            }
        }
    }
}
