namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Navigation;

    using JaldeMex.Automation.SoMachineBasic.UI.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;

    /// <summary>
    /// Interaction logic for ConnectionModeUserControl.xaml
    /// </summary>
    public partial class ConnectionModeUserControl
    {
        /// <summary>
        /// The maximum width configuration dependency property.
        /// </summary>
        public static readonly DependencyProperty MaxWidthConfProperty = DependencyProperty.Register("MaxWidthConf", typeof(int), typeof(ConnectionModeUserControl));

        #region Private  variables

        /// <summary>
        ///  Private controler which contain all business logic for this presenter 
        /// </summary>
        private ConnectionPresenter _presenter;

        /// <summary>
        /// The send password command.
        /// </summary>
        private ICommand _sendPasswordCommand;

        /// <summary>
        /// The send download password command.
        /// </summary>
        private ICommand _sendDownloadPasswordCommand;

        #endregion

        /// <summary>
        /// Gets the maximum width configuration of the control.
        /// </summary>
        public int MaxWidthConf
        {
            get
            {
                return (int)this.GetValue(MaxWidthConfProperty);
            }

            set
            {
                this.SetValue(MaxWidthConfProperty, value);
            }
        }

        /// <summary>
        /// Gets the presenter linked to the view which is a member of the presentation layer.
        /// </summary>
        public ConnectionPresenter ConnectionPresenter
        {
            get
            {
                return this._presenter;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionModeUserControl"/> class.
        /// </summary>
        public ConnectionModeUserControl()
        {
            InitializeComponent();
            this.DataContextChanged += this.OnDataContextChanged;
            this.Loaded += this.ConnectionModeUserControlOnLoaded;
            this.Unloaded += this.ConnectionModeUserControlOnUnloaded;
        }

        /// <summary>
        /// Event for user control unloaded
        /// </summary>
        /// <param name="sender">The control</param>
        /// <param name="e">Event args</param>
        private void ConnectionModeUserControlOnUnloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing here keeps the shared presenter from holding this control alive and
            // from clearing the password boxes of a control that is no longer shown.
            if (this._presenter != null)
            {
                this._presenter.ConnectStarted -= this.OnConnectStarted;
            }
        }

        /// <summary>
        /// Event for user control loaded
        /// </summary>
        /// <param name="sender">The control</param>
        /// <param name="e">Event args</param>
        private void ConnectionModeUserControlOnLoaded(object sender, RoutedEventArgs e)
        {
            if (this._presenter != null)
            {
                // Removing before adding keeps exactly one handler, even if Loaded fires several
                // times, for example when the control is moved to another parent.
                this._presenter.ConnectStarted -= this.OnConnectStarted;
                this._presenter.ConnectStarted += this.OnConnectStarted;
            }
        }

        /// <summary>
        /// Called when [data context changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this._presenter != null)
            {
                // The handler is detached from the old presenter before the field is replaced;
                // otherwise that reference is lost and the handler can never be removed.
                this._presenter.ConnectStarted -= this.OnConnectStarted;
            }

            // If DataContext is not a ConnectionPresenter, the field becomes null and every
            // hyperlink handler does nothing.
            this._presenter = this.DataContext as ConnectionPresenter;

            // While not loaded, the subscription is left to the Loaded handler, so a DataContext
            // set before load does not subscribe twice.
            if (this._presenter != null && this.IsLoaded)
            {
                this._presenter.ConnectStarted += this.OnConnectStarted;
            }
        }

        /// <summary>
        /// Handles the ConnectStarted event.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OnConnectStarted(object sender, System.EventArgs e)
        {
            // Both typed passwords are cleared as soon as a connect starts, so no earlier input
            // stays in the boxes.
            this.UserPasswordBox.Password = string.Empty;
            this.DownloadPasswordBox.Password = string.Empty;

            IInputElement focusedElement = Keyboard.FocusedElement;
            if (focusedElement != null)
            {
                // Clearing the focused element of the focus scope takes logical focus away, which
                // can be a password box the user was typing in. The cast assumes the focused
                // element is a DependencyObject.
                DependencyObject scope = FocusManager.GetFocusScope((DependencyObject)focusedElement);
                FocusManager.SetFocusedElement(scope, null);
            }
        }

        /// <summary>
        /// Sends the password command.
        /// </summary>
        public ICommand SendPasswordCommand
        {
            get
            {
                // Created on first read and cached, so bindings always get the same command
                // instance.
                return this._sendPasswordCommand
                       ?? (this._sendPasswordCommand =
                           new CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand(this.SendPasswordCommandExecute));
            }
        }

        /// <summary>
        /// Send the password
        /// </summary>
        private void SendPasswordCommandExecute()
        {
            // This reads DataContext directly instead of the _presenter field, so it works even
            // before Loaded has subscribed anything.
            var controller = this.DataContext as ConnectionPresenter;
            if (controller != null)
            {
                // The unlock attempt reads the box before it is cleared. Clearing first would send
                // an empty password.
                controller.TryToUnlockProtectedApplication(Entities.ProjectProperties.PasswordType.Protection, this.UserPasswordBox.Password);

                // Set the in memory password
                controller.UserPassword = this.UserPasswordBox.Password;

                // Cleared after storing, so the password stays only in the presenter's memory and
                // not in the box.
                this.UserPasswordBox.Password = string.Empty;
            }
        }

        /// <summary>
        /// Sends the download password command.
        /// </summary>
        public ICommand SendDownloadPasswordCommand
        {
            get
            {
                return this._sendDownloadPasswordCommand
                       ?? (this._sendDownloadPasswordCommand =
                           new CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand(this.SendDownloadPasswordCommandExecute));
            }
        }

        /// <summary>
        /// Send the download password
        /// </summary>
        private void SendDownloadPasswordCommandExecute()
        {
            var controller = this.DataContext as ConnectionPresenter;
            if (controller != null)
            {
                // The same order as the user password: unlock, store in memory, then clear the
                // box.
                controller.TryToUnlockProtectedApplication(Entities.ProjectProperties.PasswordType.Download, this.DownloadPasswordBox.Password);

                // Set the in memory password
                controller.DownloadPassword = this.DownloadPasswordBox.Password;

                this.DownloadPasswordBox.Password = string.Empty;
            }
        }

        /// <summary>
        /// Configurations the hyperlink_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RequestNavigateEventArgs" /> instance containing the event data.</param>
        private void ConfigurationHyperlink_Click(object sender, RequestNavigateEventArgs e)
        {
            if (this._presenter != null && this._presenter.MainController != null && this._presenter.MainController.AttachedView != null)
            {
                this._presenter.MainController.AttachedView.NavigateToConfigErrorWindow();
            }
        }

        /// <summary>
        /// Programs the hyperlink_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RequestNavigateEventArgs" /> instance containing the event data.</param>
        private void ProgramHyperlink_Click(object sender, RequestNavigateEventArgs e)
        {
            if (this._presenter != null && this._presenter.MainController != null && this._presenter.MainController.AttachedView != null)
            {
                this._presenter.MainController.AttachedView.NavigateToSoftwareErrorWindow();
            }
        }

        /// <summary>
        /// Displays the hyperlink_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RequestNavigateEventArgs" /> instance containing the event data.</param>
        private void DisplayHyperlink_Click(object sender, RequestNavigateEventArgs e)
        {
            if (this._presenter != null && this._presenter.MainController != null && this._presenter.MainController.AttachedView != null)
            {
                this._presenter.MainController.AttachedView.NavigateToDisplayErrorWindow();
            }
        }

        /// <summary>
        /// Managements the hyperlink_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RequestNavigateEventArgs" /> instance containing the event data.</param>
        private void ManagementHyperlink_Click(object sender, RequestNavigateEventArgs e)
        {
            if (this._presenter != null && this._presenter.MainController != null && this._presenter.MainController.AttachedView != null)
            {
                this._presenter.MainController.AttachedView.NavigateToSoftwareManagementLevelWindow();
            }
        }

        /// <summary>
        /// Application protection hyperlink_A click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RequestNavigateEventArgs" /> instance containing the event data.</param>
        private void ApplicationProtectionHyperlink_Click(object sender, RequestNavigateEventArgs e)
        {
            if (this._presenter != null && this._presenter.MainController != null && this._presenter.MainController.AttachedView != null)
            {
                this._presenter.MainController.AttachedView.NavigateToApplicationProtectionView();
            }
        }

        /// <summary>
        /// Ethernets the configuration hyperlink_ click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RequestNavigateEventArgs" /> instance containing the event data.</param>
        private void EthernetConfigurationHyperlink_Click(object sender, RequestNavigateEventArgs e)
        {
            if (this._presenter != null && this._presenter.MainController != null && this._presenter.MainController.AttachedView != null)
            {
                this._presenter.MainController.AttachedView.NavigateToEthernetConfigurationView();
            }
        }
        
        /// <summary>
        /// Updates the firmware.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RequestNavigateEventArgs" /> instance containing the event data.</param>
        private void UpdateFirmware(object sender, RequestNavigateEventArgs e)
        {
            // Firmware update is offered only when a disconnect is possible. If it is not, the
            // link does nothing, with no message. ConnectionPresenter is dereferenced without a
            // null check.
            if (this.ConnectionPresenter.DisconnectCommandCanExecute())
            {
                Common.CommonCore.UserNotification.QuestionResponses result = this.ConnectionPresenter.AttachedView.Ask(DisplayModules.Resources.LocalizationResources.DisconnectionPopupMessage, DisplayModules.Resources.LocalizationResources.QuestionMessageTitle, Common.CommonCore.UserNotification.InformationLevel.Warning, Common.CommonCore.UserNotification.QuestionResponses.OK | Common.CommonCore.UserNotification.QuestionResponses.Cancel);
                if (result == Common.CommonCore.UserNotification.QuestionResponses.OK)
                {
                    // The firmware update runs in the completion callback, not right after this
                    // call, because the disconnect may finish later. The callback checks again,
                    // and a disconnect that leaves the context connected skips the update.
                    this.ConnectionPresenter.DisconnectCommandExecute(
                        false,
                        () =>
                            {
                                if (!this.ConnectionPresenter.ApplicationContext.IsConnected)
                                {
                                    this.ConnectionPresenter.VersioningController.AutomaticallyUpdateFirmware();
                                }
                            });
                }
            }
        }

        /// <summary>
        /// Compares the PC and PLC projects.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RequestNavigateEventArgs" /> instance containing the event data.</param>
        private void ComparePcAnPlcProjects(object sender, RequestNavigateEventArgs e)
        {
            if (this.ConnectionPresenter.ComparePcAnPlcProjectsCommandCanExecute())
            {
                this.ConnectionPresenter.ComparePcAnPlcProjectsCommandExecute();
            }
        }
    }
}
