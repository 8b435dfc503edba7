using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.CheckPlc;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.CheckPlc
{
    /// <summary>
    /// Interaction logic for CheckPlcView.xaml
    /// </summary>
    public partial class CheckPlcView : ICheckPlcView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CheckPlcView"/> class.
        /// </summary>
        public CheckPlcView()
        {
            InitializeComponent();
            // The presenter is looked up on Loaded because the data context is typically set after
            // construction.
            Loaded += CheckPlcViewLoaded;
        }

        /// <summary>
        /// Checks the plc view loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CheckPlcViewLoaded(object sender, RoutedEventArgs e)
        {
            // A data context of any other type leaves the presenter without an attached view, so
            // its messages have nowhere to show.
            var presenter = DataContext as CheckPlcPresenter;
            if (presenter != null)
            {
                // Specify the attached view
                presenter.AttachedView = this;
            }
        }

        #region ICommonView Members

        /// <summary>
        /// Displays the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        public void Display(string message, string title, InformationLevel level)
        {
            // Messages go through the shared dialog helper so they look the same as the rest of
            // the application.
            DialogBoxHelper.Display(message, title, level);
        }

        /// <summary>
        /// Shows the question.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        /// <param name="possibleResponses">The possible responses.</param>
        /// <returns>The question responses.</returns>
        public QuestionResponses Ask(string message, string title, InformationLevel level,
                                     QuestionResponses possibleResponses)
        {
            // Questions are not supported from this view; a presenter calling Ask here gets an
            // exception.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Shows the report messages.
        /// </summary>
        /// <param name="messages">The messages.</param>
        /// <param name="reportName">The report name.</param>
        /// <param name="allowSave">If true the user is allowed to save the message.</param>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            // Reports are owned by the main window so they stay on top of the application rather
            // than this view.
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        #endregion
    }
}
