/*
 * Code-behind for the WPF control that shows the module properties tree. The constructor takes a
 * PropertiesTreePresenter from the control's XAML resources, links it back to this view and makes
 * it the data context, so every binding resolves against the presenter. Tree selection changes go
 * to the presenter's SelectedItem, which publishes the selection event. Of the ICommonView
 * members, only report messages are handled; the other two throw.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using Automation.SoMachineBasic.Business.Controllers.CommonView;
    using Automation.SoMachineBasic.Common.CommonCore.UserNotification;
    using Automation.SoMachineBasic.UI.DisplayModules.Helpers;
    using Microsoft.Practices.Prism.Events;
    using Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
    using Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree.ViewModels;
    using Automation.SoMachineBasic.Entities;
    using Automation.SoMachineBasic.UI.Presenters.Common;
    using Automation.SoMachineBasic.Business.Controllers.ModulePropertiesTree;

    /// <summary>
    /// Interaction logic for ModulePropertiesTreeView.xaml
    /// </summary>
    public partial class ModulePropertiesTreeView : UserControl, ICommonView
    {
      



        public PropertiesTreePresenter Presenter { get; private set; }

        public ModulePropertiesTreeView()
        {
            InitializeComponent();
            // InitializeComponent must run first so the resource dictionary exists. If
            // "PresenterKey" is missing or holds another type, Presenter stays null and the
            // control has no data context.
            this.Presenter = this.Resources["PresenterKey"] as PropertiesTreePresenter;
            if (this.Presenter != null)
            {
                this.Presenter.AttachedView = this;
                this.DataContext = this.Presenter;
            }
        }

        private void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // The as-cast filters out the null NewValue raised when the selection is cleared, and
            // any node of another type; in both cases the presenter keeps its previous selection.
            PropertiesTreeItemViewModel newItem = e.NewValue as PropertiesTreeItemViewModel;
            if (newItem != null && this.Presenter != null)
            {
                Presenter.SelectedItem = newItem;
            }
        }

        #region ICommonView Members

       



        /// <summary>
        /// Callers using ICommonView must not route plain messages or questions to this view,
        /// because both members throw NotSupportedException.
        /// </summary>
        public void Display(string message, string title, InformationLevel level)
        {
            throw new System.NotSupportedException();
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            throw new System.NotSupportedException();
        }

        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            // The report dialog is given the application's main window, not this control.
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        #endregion
    }
}
