/*
 * Code-behind of the system settings view. It creates its own presenter, attaches itself, and
 * binds the presenter as DataContext. It hooks the owner window's Closing event so that pending
 * changes can be applied or dropped before the window closes. Tree selection changes are passed to
 * the presenter as a settings type, except for None-type items.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings
{
    public partial class SystemSettingsView : ISystemSettingsView
    {
        public SystemSettingsPresenter Presenter { get; private set; }

        public SystemSettingsView(Window owner)
        {
            _owner = owner;
            // With no owner there is no prompt on close.
            if (_owner != null)
            {
                _owner.Closing += OwnerClosing;
            }

            InitializeComponent();

            Presenter = new SystemSettingsPresenter {AttachedView = this};
            DataContext = Presenter;
        }

        #region Public methods
        public void AskApplySettingsChanges()
        {
            // The question is asked only when apply can run. On No, cancel runs without any null
            // or can-execute check.
            if (Presenter != null && Presenter.ApplyCommand != null && Presenter.ApplyCommand.CanExecute(null))
            {
                var response = DialogBoxHelper.Ask(LocalizationResources.dlgApplySettingsChanges, LocalizationResources.dlgRemarkTitle,
                    Common.CommonCore.UserNotification.QuestionResponses.YesNo, this);
                if (response == Common.CommonCore.UserNotification.QuestionResponses.Yes)
                {
                    Presenter.ApplyCommand.Execute(null);
                }
                else
                {
                    Presenter.CancelCommand.Execute(null);
                }
            }
        }
        #endregion

        #region Private methods
        private void OwnerClosing(object sender, CancelEventArgs e)
        {
            // e.Cancel is not set, so the window closes whatever the user answers.
            AskApplySettingsChanges();
        }
        #endregion

        #region UI Events
        void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var systemSettingsTreeItemViewModel = e.NewValue as SystemSettingsTreeItemViewModel;
            if (systemSettingsTreeItemViewModel != null && Presenter != null)
            {
                // Selecting a None-type item leaves the presenter's selected type as it was.
                if (systemSettingsTreeItemViewModel.Type == SystemSettingsTreeItemType.None)
                {
                    e.Handled = true;
                }
                else
                {
                    Presenter.SelectedSystemSettingsTreeItemType = systemSettingsTreeItemViewModel.Type;
                }
            }
        }
        #endregion

        private readonly Window _owner;
    }
}
