/*
 * Code-behind for the commissioning view, implementing IModuleCommissioningView for its presenter.
 * The constructor takes the presenter from the XAML resource "PresenterKey", registers this view
 * on it, and uses it as the DataContext so bindings read the presenter's properties. Messages and
 * report lists are passed on to shared helper classes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning
{
    /// <summary>
    /// Interaction logic for ModuleCommissioningView.xaml
    /// </summary>
    public partial class ModuleCommissioningView : IModuleCommissioningView
    {
        #region Variables

        /// <summary>
        /// Null when the "PresenterKey" resource is missing or is not a
        /// ModuleCommissioningPresenter.
        /// </summary>
        private readonly ModuleCommissioningPresenter _presenter;

        #endregion

        #region Constructor

        public ModuleCommissioningView()
        {
            InitializeComponent();

            // The as cast gives null rather than throwing when the resource has another type.
            _presenter = Resources["PresenterKey"] as ModuleCommissioningPresenter;
            if (_presenter == null)
            {
                // Without a presenter, AttachedView and DataContext are left unset, so the view
                // shows no bound data.
                return;
            }

            // The view need to access the properties of the presenter.
            _presenter.AttachedView = this;
            // The value of the controls in the view is bind to the presenter.
            DataContext = _presenter;
        }

        #endregion

        #region IModuleCommissioningView Members

        public void Display(string message, string title, InformationLevel level)
        {
            // Passes the message, title and level straight to the shared dialog helper.
            DialogBoxHelper.Display(message, title, level);
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            throw new NotImplementedException();
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            // The application's main window is passed as the owner of the report display.
            ReportMessageHelper.ShowReportMessages(messages, System.Windows.Application.Current.MainWindow, reportName, allowSave);
        }

        public void SetFocus()
        {
            // The bool result of Focus is not used, so a failed focus attempt is silent.
            Focus();
        }

        #region IP tools specific

#pragma warning disable 1591
        public void DisplayIpAddressConfiguration(NetManageController netManageController, NetworkCpuViewModel device)
        {
            throw new NotImplementedException();
        }
#pragma warning restore 1591

        #endregion

        #region Serial line specific

#pragma warning disable 1591
        public void DisplaySerialLineConfiguration(ModemCpuViewModel modemCpuViewModel)
        {
            throw new NotImplementedException();
        }

        public void CloseSerialLineConfigurationWindow()
        {
            throw new NotImplementedException();
        }
#pragma warning restore 1591

        #endregion

        public void ShowDownloadSettingsWindow(bool isConnected, bool canResetMemories, bool canSelectMetadata)
        {
        }

        public void CloseDownloadSettingsWindow()
        {
        }

        
        #endregion

        public void DisplayPcAndPlcDifferences(ProjectDescriptor project1, ProjectDescriptor project2)
        {
            
        }
    }
}
