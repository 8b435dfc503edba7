using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree
{
    /// <summary>
    /// Interaction logic for ModuleCommissioningTreeView.xaml
    /// </summary>
    public partial class ModuleCommissioningTreeView:ICommonView
    {
        /// <summary>
        /// Gets the presenter.
        /// </summary>
        /// <value>The presenter.</value>
        public ModuleCommissioningTreePresenter Presenter
        {
            get;
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleCommissioningTreeView"/> class.
        /// </summary>
        public ModuleCommissioningTreeView()
        {
            // The presenter is fetched from the resources after InitializeComponent, because
            // resources declared in XAML exist only once it has run.
            InitializeComponent();

            // Set the presenter, stored in Shell.Infrastructure at load time, as a view model.
            Presenter = this.Resources["PresenterKey"] as ModuleCommissioningTreePresenter;
            
            // We also link the presenter to the view for interaction
            if (Presenter != null)
            {
                // Without a presenter from resources the view has no data context and the
                // selection handler below does nothing.
                Presenter.AttachedView = this;
                DataContext = Presenter;

            }
        }        

        /// <summary>
        /// Handles the SelectedItemChanged event of the TreeViewSelectedItemChanged control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedPropertyChangedEventArgs{T}"/> instance containing the event data.</param>
        private void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Nodes that are not tree item view models, and selections made before a presenter
            // exists, are ignored.
            if (e.NewValue is CommissioningTreeItemViewModel && Presenter != null)
            {
                // The presenter publishes the change, and its handler then sets the selection
                // again; the equality check in the setter ends that cycle.
                Presenter.SelectedItem = e.NewValue as CommissioningTreeItemViewModel;
            }
        }

        /// <summary>
        /// Displays the specified message.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        public void Display(string message, string title, InformationLevel level)
        {
            // This view only raises report messages; plain messages and questions are not
            // supported here and throw.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Shows the question.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="title">The title.</param>
        /// <param name="level">The level.</param>
        /// <param name="possibleResponses">The possible responses.</param>
        /// <returns>The question responses.</returns>
        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Shows the report messages.
        /// </summary>
        /// <param name="messages">The messages.</param>
        /// <param name="reportName">The report name.</param>
        /// <param name="allowSave">If true the user is allowed to save the message.</param>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            // Reports are owned by the main window, not by this control, so they stay open
            // independently of the tree.
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }
    }
}
