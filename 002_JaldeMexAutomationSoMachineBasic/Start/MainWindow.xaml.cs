using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.View;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

namespace JaldeMex.Automation.SoMachineBasic.Start
{
    /// <summary>
    /// The main window: the Properties, Configuration, Programming, Display and Commissioning tabs,
    /// each with its tree and workspace; the places the other modules send the user to.
    /// </summary>
    public partial class MainWindow : Window, IMainView
    {
        private readonly MainPresenter _presenter;

        /// <summary>
        /// Attaches the window to the main presenter, which the tab icons take as data context,
        /// makes the views of the tabs and subscribes F1 to the help.
        /// </summary>
        public MainWindow(MainPresenter presenter)
        {
            _presenter = presenter;
            _presenter.AttachedView = this;
            DataContext = _presenter;
            InitializeComponent();
            this.SubscribeF1ToHelp();
            CommandBindings.Add(new CommandBinding(ApplicationCommands.Help, HelpSubscriptionHelper.StartHelpExecute));
        }

        #region ICommonView

        /// <summary>
        /// Shows a message box.
        /// </summary>
        public void Display(string message, string title, InformationLevel level)
        {
            DialogBoxHelper.Display(message, title, level);
        }

        /// <summary>
        /// Asks a question over this window.
        /// </summary>
        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            return DialogBoxHelper.Ask(message, title, possibleResponses, this);
        }

        /// <summary>
        /// Shows a report of messages over this window.
        /// </summary>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            ReportMessageHelper.ShowReportMessages(messages, this, reportName, allowSave);
        }

        #endregion

        #region IMainView

        /// <summary>
        /// The Configuration tab with the configuration errors in its workspace.
        /// </summary>
        public void NavigateToConfigErrorWindow()
        {
            ConfigurationTab.IsSelected = true;
            PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs { Type = ModuleHardwareTreeItemType.TreeView, Sender = _presenter });
        }

        /// <summary>
        /// The Programming tab with the program messages.
        /// </summary>
        public void NavigateToSoftwareErrorWindow()
        {
            ProgrammingTab.IsSelected = true;
            PresenterHelper.Publish<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(new ProgramTreeSelectionChangeEventArgs { ProgramTreeItemType = ProgramTreeItemType.Debug });
        }

        /// <summary>
        /// The Display tab.
        /// </summary>
        public void NavigateToDisplayErrorWindow()
        {
            DisplayTab.IsSelected = true;
        }

        /// <summary>
        /// The Programming tab, where the management level applies.
        /// </summary>
        public void NavigateToSoftwareManagementLevelWindow()
        {
            ProgrammingTab.IsSelected = true;
        }

        /// <summary>
        /// The Properties tab with the application protection page.
        /// </summary>
        public void NavigateToApplicationProtectionView()
        {
            PropertiesTab.IsSelected = true;
            PresenterHelper.Publish<PropertiesTreeSelectionChangeEvent, PropertiesTreeSelectionChangeEventArgs>(new PropertiesTreeSelectionChangeEventArgs { PropertiesTreeItemType = PropertiesTreeItemType.ApplicationProtection });
        }

        /// <summary>
        /// The Configuration tab with the Ethernet configuration.
        /// </summary>
        public void NavigateToEthernetConfigurationView()
        {
            ConfigurationTab.IsSelected = true;
            PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs { Type = ModuleHardwareTreeItemType.Ethernet, Sender = _presenter });
        }

        /// <summary>
        /// The Commissioning tab with the connection page.
        /// </summary>
        public void NavigateToConnectionView()
        {
            CommissioningTab.IsSelected = true;
            PresenterHelper.Publish<CommissioningTreeSelectionChangeEvent, CommissioningTreeSelectionChangeEventArgs>(new CommissioningTreeSelectionChangeEventArgs { CommissioningTreeItemType = CommissioningTreeItemType.Connection });
        }

        /// <summary>
        /// The Programming tab, where the trace is.
        /// </summary>
        public void NavigateToTraceView()
        {
            ProgrammingTab.IsSelected = true;
        }

        /// <summary>
        /// The Configuration tab with the page of the serial line SL1; a caller that wants another
        /// item of the configuration publishes it next.
        /// </summary>
        public void NavigateToConfigSerialLineWindow()
        {
            ConfigurationTab.IsSelected = true;
            PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs { Type = ModuleHardwareTreeItemType.SerialLine, SerialLinePortNumber = 1, Sender = _presenter });
        }

        #endregion

        /// <summary>
        /// Opens the system settings in a popup over this window.
        /// </summary>
        private void OnSystemSettingsClick(object sender, RoutedEventArgs e)
        {
            var popup = CreatePopup(900, 650, LocalizationResources.headerSettingsSystem);
            popup.PopupContent = new SystemSettingsView(popup);
            popup.ShowDialog();
        }

        /// <summary>
        /// Opens the preview of the project report in a popup over this window, as the system
        /// settings are; the preview is disposed when the popup closes.
        /// </summary>
        private void OnReportClick(object sender, RoutedEventArgs e)
        {
            var preview = new ReportPreviewView();
            var popup = CreatePopup(1000, 750, string.Format(LocalizationResources.ReportHeader, string.Empty));
            popup.PopupContent = preview;
            popup.Closed += (s, args) => preview.Dispose();
            popup.ShowDialog();
        }

        /// <summary>
        /// A borderless popup of the given size and title, centred over this window, with F1 help.
        /// </summary>
        private PopupWindows CreatePopup(double width, double height, string title)
        {
            var popup = new PopupWindows
            {
                Owner = this,
                WindowStyle = WindowStyle.None,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Width = width,
                Height = height,
                Title = title
            };
            popup.SubscribeF1ToHelp();
            return popup;
        }
    }
}
