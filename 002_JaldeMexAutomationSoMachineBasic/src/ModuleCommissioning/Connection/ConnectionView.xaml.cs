/*
 * Connects the commissioning connection screen to the shared ConnectionPresenter and opens the
 * modal popups that screen needs. On load and on every focus event, the view hands itself to the
 * presenter through OnViewLoaded, so the presenter can call back into it. The presenter then uses
 * these callbacks to open the IP address, serial line and download settings popups, to show
 * messages and questions, and to show reports. Each popup is built, subscribed to F1 help, shown
 * with ShowDialog, and then focus is returned to this view. The modem and download settings
 * windows are kept in fields, so the matching Close methods can shut them from outside.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection
{
    using System.Windows;
    using System.Windows.Controls;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using JaldeMex.Automation.SoMachineBasic.Entities;
    using JaldeMex.Automation.SoMachineBasic.UI.Controls;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCompareProjects;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection.DownloadSettings;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;

    /// <summary>
    /// Interaction logic for ConnectionView.xaml
    /// </summary>
    public partial class ConnectionView : IModuleCommissioningView, ICommonView
    {
        #region "Private variables"

        /// <summary>
        ///  Private controler which contain all business logic for this presenter
        /// </summary>
        private readonly ConnectionPresenter _presenter;

        /// <summary>
        /// Modem configuration window
        /// </summary>
        private PopupWindows _modemConfigurationWindow;

        /// <summary>
        /// Download settings window
        /// </summary>
        private PopupWindows _downloadSettingsWindow;

        #endregion

        #region "Constructor"

        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionView"/> class.
        /// </summary>
        public ConnectionView()
        {
            // The generated component setup runs first, so the named child elements such as
            // ConnectionMode exist before any handler can use them.
            this.InitializeComponent();

            // Loaded and GotFocus both end in OnViewLoaded, so the presenter is attached on first
            // display and again whenever focus enters the view.
            this.Loaded += this.ConnectionViewLoaded;
            this.GotFocus += this.OnGotFocus;

            // The readonly field holds the shared static Instance, so every ConnectionView talks
            // to the same presenter. The null checks in the handlers cover the case where Instance
            // has not been set.
            this._presenter = ConnectionPresenter.Instance;
        }

        #endregion

        #region "Event handler"

        /// <summary>
        /// Occurs when the element receives focus.
        /// </summary>
        /// <param name="sender">The element which receive the focus is the sender</param>
        /// <param name="routedEventArgs">The parameter</param>
        private void OnGotFocus(object sender, RoutedEventArgs routedEventArgs)
        {
            // GotFocus is a bubbling routed event, so it also fires when a child element such as a
            // password box takes focus. Each such focus change attaches this view to the presenter
            // again.
            if (this._presenter != null)
            {
                this._presenter.OnViewLoaded(this);
            }
        }

        /// <summary>
        /// Called when [connection view loaded].
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">Event parameter.</param>
        private void ConnectionViewLoaded(object sender, RoutedEventArgs e)
        {
            // SetFocus runs before the presenter is told that the view is loaded.
            this.SetFocus();

            if (this._presenter != null)
            {
                this._presenter.OnViewLoaded(this);
            }
        }

        #endregion

        #region "Interface's Methods"

        /// <summary>
        /// Sets the focus on the view.
        /// </summary>
        public void SetFocus()
        {
            // With no ConnectionMode child, there are no password boxes to look at, so the method
            // stops here.
            if (this.ConnectionMode == null)
            {
                return;
            }

            if (this.ConnectionMode.UserPasswordBox != null && this.ConnectionMode.UserPasswordBox.IsFocused)
            {
                return;
            }

            if (this.ConnectionMode.DownloadPasswordBox == null || this.ConnectionMode.DownloadPasswordBox.IsFocused)
            {
                return;
            }
        }

        /// <summary>
        /// DisplayIPAddressesConfiguration.
        /// </summary>
        public void DisplayIpAddressConfiguration(NetManageController netManageController, NetworkCpuViewModel device)
        {
            // Unlike the modem and download settings popups, this window is held only in a local
            // variable. The view therefore has no method to close it from outside.
            var ipAddressSettingWindow = new PopupWindows
                                             {
                                                 Owner = Application.Current.MainWindow,
                                                 WindowStyle = WindowStyle.None,
                                                 Height = 400,
                                                 Width = 640,
                                                 ResizeMode = ResizeMode.NoResize,
                                                 WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                                 Title = DisplayModules.Resources.LocalizationResources
                                                     .headerCommunicationParameter
                                             };

            // A new IpAddressConfigurationPresenter is built from the given controller and device
            // each time the dialog opens, so no edits carry over from an earlier opening. The
            // window itself is handed to its content control.
            var contentCommissioning = new IpAddressConfiguration(ipAddressSettingWindow)
                                           {
                                               DataContext = new IpAddressConfigurationPresenter(
                                                   netManageController,
                                                   device)
                                           };

            ipAddressSettingWindow.PopupContent = contentCommissioning;
            // The F1 help subscription has to be made before ShowDialog, because ShowDialog does
            // not return until the window closes.
            HelpSubscriptionHelper.SubscribeF1ToHelp(ipAddressSettingWindow);
            ipAddressSettingWindow.ShowDialog();
            // Focusing the view after the dialog closes raises GotFocus, which calls OnViewLoaded
            // again and reattaches this view to the presenter.
            this.Focus();
        }

        /// <summary>
        /// DisplaySerialLineConfiguration.
        /// </summary>
        public void DisplaySerialLineConfiguration(ModemCpuViewModel modemCpuViewModel)
        {
            // Each call replaces the field with a new window, so
            // CloseSerialLineConfigurationWindow always acts on the window opened most recently.
            this._modemConfigurationWindow = new PopupWindows
                                                 {
                                                     Owner = Application.Current.MainWindow,
                                                     WindowStyle = WindowStyle.None,
                                                     Height = 560,
                                                     Width = 600,
                                                     ResizeMode = ResizeMode.NoResize,
                                                     WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                                     Title = DisplayModules.Resources.LocalizationResources.headerModemConfiguration
                                                 };

            // The serial line content receives the popup window, and its presenter is built only
            // from the given modem view model.
            var contentCommissioning = new SerialLineConfigurationView(this._modemConfigurationWindow)
                                           {
                                               DataContext =
                                                   new SerialLineConfigurationPresenter(
                                                   modemCpuViewModel)
                                           };

            this._modemConfigurationWindow.PopupContent = contentCommissioning;
            HelpSubscriptionHelper.SubscribeF1ToHelp(this._modemConfigurationWindow);
            this._modemConfigurationWindow.ShowDialog();
            this.Focus();
        }

        /// <summary>
        /// Close SerialLineConfiguration.
        /// </summary>
        public void CloseSerialLineConfigurationWindow()
        {
            // The field stays null until the serial line popup has been opened once, so calling
            // this earlier does nothing.
            if (this._modemConfigurationWindow != null)
            {
                this._modemConfigurationWindow.Close();
            }
        }

        /// <summary>
        /// Show the download settings window
        /// </summary>
        /// <param name="isConnected">The current ApplicationContext is in state "Connected" or not.</param>
        /// <param name="canResetMemories"> Is memory reset possible </param>
        /// <param name="canSelectMetadata">Is controller Metadata selection possible </param>
        public void ShowDownloadSettingsWindow(bool isConnected, bool canResetMemories, bool canSelectMetadata)
        {
            // The content is set inside the initializer. DownloadSettingsView receives this view
            // together with a new DownloadSettingsPresenter built from the three flags, for
            // example isConnected false, canResetMemories true and canSelectMetadata false.
            this._downloadSettingsWindow = new PopupWindows
                                               {
                                                   Owner = Application.Current.MainWindow,
                                                   WindowStyle = WindowStyle.None,
                                                   Height = 520,
                                                   Width = 550,
                                                   ResizeMode = ResizeMode.NoResize,
                                                   WindowStartupLocation = WindowStartupLocation.CenterOwner,
                                                   Title = DisplayModules.Resources.LocalizationResources.buttonDownloadSettingsContent,
                                                   PopupContent =
                                                       new DownloadSettingsView(
                                                       this,
                                                       new DownloadSettingsPresenter(
                                                       isConnected,
                                                       canResetMemories,
                                                       canSelectMetadata))
                                               };

            HelpSubscriptionHelper.SubscribeF1ToHelp(this._downloadSettingsWindow);
            this._downloadSettingsWindow.ShowDialog();
            this.Focus();
        }

        /// <summary>
        /// Close the download setting window
        /// </summary>
        public void CloseDownloadSettingsWindow()
        {
            // The field is null until ShowDownloadSettingsWindow has run, so an earlier call has
            // no effect.
            if (this._downloadSettingsWindow != null)
            {
                this._downloadSettingsWindow.Close();
            }
        }

        /// <summary>
        /// Displays the PC and PLC differences.
        /// </summary>
        public void DisplayPcAndPlcDifferences(
            ProjectDescriptor project1,
            ProjectDescriptor project2)
        {
            // The argument order fixes the labels: project1 is shown as the Pc side and project2
            // as the Plc side. Swapping the arguments would swap the labels.
            CompareProjectsView.ShowComparison(project1, "Pc", project2, "Plc");
        }

        /// <summary>
        /// Display a message to the user.
        /// </summary>
        /// <param name="message">Message text/param>
        /// <param name="title">Title text.</param>
        /// <param name="level">The level.</param>
        public void Display(string message, string title, InformationLevel level)
        {
            // The message is forwarded with its level, and no owner window is passed.
            Common.CommonControls.DialogBoxHelper.Display(message, title, level);
        }

        /// <summary>
        /// Asks the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        /// <param name="possibleResponses">The possible responses.</param>
        /// <returns>Result response</returns>
        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        { 
            // This view is passed as the owner of the dialog. The chosen response goes back to the
            // caller; for example, UpdateFirmware in the connection mode control goes on to
            // disconnect only when the response equals OK.
            return Common.CommonControls.DialogBoxHelper.Ask(message, title, possibleResponses, this);
        }

        /// <summary>
        /// Display a report for build
        /// </summary>
        /// <param name="messages">List of messages to display</param>
        /// <param name="reportName">Report name</param>
        /// <param name="allowSave">Allows save to csv</param>
        public void ShowReportMessages(System.Collections.Generic.IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            // The report is owned by the application main window, not by this view. Saving to CSV
            // is offered only when allowSave is true, which is not the default.
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        #endregion
    }
}
