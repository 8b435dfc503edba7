using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;

using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    using System;
    using System.Linq;

    /// <summary>
    /// Interaction logic for DisplayTabStatusIcon.xaml
    /// </summary>
    public partial class DisplayTabStatusIcon : UserControl
    {
        public DisplayTabStatusIcon()
        {
            InitializeComponent();
            // The binding source is read once, here. If the current project or its serial line
            // configuration is replaced later, this icon keeps watching the old object.
            var visibilityBinding = new Binding
                                        {
                                            Source =
                                                SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.
                                                Plc.SerialLineConfiguration,
                                            Path = new PropertyPath("ModemReference"),
                                            UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,
                                            Converter = new ModemNameToVisibilityConverter(),
                                            Mode = BindingMode.TwoWay
                                        };
            // Setting Visibility this way replaces any Visibility set in XAML. The icon shows or
            // hides as the modem reference changes.
            SetBinding(VisibilityProperty, visibilityBinding);
        }

        /// <summary>
        /// Handles the Click event of the IconStatus control.
        /// Handle display errors icon status clicked event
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
                presenter.AttachedView.NavigateToDisplayErrorWindow();
            }
        }
    }
}
