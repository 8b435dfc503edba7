using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Interaction logic for HardwareTabStatusIcon.xaml
    /// </summary>
    public partial class HardwareTabStatusIcon : UserControl
    {
        public HardwareTabStatusIcon()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Handles the Click event of the IconStatus control.
        /// Handle error tree errors icon status clicked event
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnIconStatusClick(object sender, MouseButtonEventArgs e)
        {
            // Get the main presenter from the DataContext
            var presenter = DataContext as MainPresenter;
            // Without a MainPresenter as DataContext, clicking the icon does nothing.
            if (presenter != null)
            {
                // Opens the configuration-error view, unlike the other tab icons, which open
                // connection or display errors.
                presenter.AttachedView.NavigateToConfigErrorWindow();
            }
        }
    }
}
