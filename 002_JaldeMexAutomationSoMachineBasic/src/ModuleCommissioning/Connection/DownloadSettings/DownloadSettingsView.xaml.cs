/*
 * Code-behind for the download settings control. The constructor builds the XAML, makes the given
 * presenter the DataContext and registers itself as that presenter's attached view, so the
 * presenter can call back through IDownloadSettingsView. Only NotifyClosePopup acts. Display, Ask
 * and ShowReportMessages throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection.DownloadSettings
{
    /// <summary>
    /// Interaction logic for DownloadSettingsView.xaml
    /// </summary>
    public partial class DownloadSettingsView : UserControl, IDownloadSettingsView
    {
        #region IDownloadSettingsView Member

        public void Display(string message, string title, InformationLevel level)
        {
            throw new NotSupportedException();
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            throw new NotSupportedException();
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Closing is handed to the hosting commissioning view, which owns the download settings
        /// window. With a null view, the call does nothing.
        /// </summary>
        public void NotifyClosePopup()
        {
            if (_commissioningView != null)
            {
                _commissioningView.CloseDownloadSettingsWindow();
            }
        }

        #endregion
        #region Properties

        private readonly IModuleCommissioningView _commissioningView;

        #endregion


        public DownloadSettingsView(IModuleCommissioningView commissioningView, DownloadSettingsPresenter downloadSettingsPresenter)
        {
            this.InitializeComponent();
            // The view is kept so NotifyClosePopup can later ask it to close the window.
            _commissioningView = commissioningView;
            this.DataContext = downloadSettingsPresenter;
            // Registered last, after the XAML is built and bound, so the presenter's callbacks
            // reach a fully initialized control.
            downloadSettingsPresenter.AttachedView = this;
        }
    }
}
