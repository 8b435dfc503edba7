/*
 * Code-behind of the properties view, acting as the view for its presenter. It takes the presenter
 * from its XAML resources, attaches itself, and sets the presenter as DataContext. The presenter
 * calls back into it to settle pending edits with a yes/no question, to show password and
 * protection warnings, and to ask for a password through a separate view. Each dialog method gives
 * focus back to this view afterwards.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using UserNotification = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleAskPassword;
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties
{
    public partial class ModulePropertiesView : IModulePropertiesView
    {
        public ModulePropertiesPresenter Presenter { get; private set; }

        public ModulePropertiesView()
        {
            InitializeComponent();

            // The resources are loaded by InitializeComponent, so the lookup has to come after it.
            // If the entry is missing or has another type, Presenter stays null, no DataContext is
            // set, and the methods below skip all presenter work.
            Presenter = this.Resources["PresenterKey"] as ModulePropertiesPresenter;
            if (Presenter != null)
            {
                Presenter.AttachedView = this;
                DataContext = Presenter;
            }
        }

        public void AskApplyChanges()
        {
            // If apply can run, the user is asked: Yes applies, and No cancels when cancel can
            // run. If apply cannot run but cancel can, cancel runs without asking.
            if (Presenter != null && Presenter.ApplyCommand != null && Presenter.ApplyCommand.CanExecute(null))
            {
                UserNotification.QuestionResponses response = DialogBoxHelper.Ask(LocalizationResources.SavePendingChangeQuestionMsg,
                    LocalizationResources.SavePendingChangeQuestionTitle, UserNotification.QuestionResponses.YesNo, this);
                if (response == UserNotification.QuestionResponses.Yes)
                {
                    Presenter.ApplyCommand.Execute(null);
                }
                else if (Presenter.CancelCommand != null && Presenter.CancelCommand.CanExecute(null))
                {
                    Presenter.CancelCommand.Execute(null);
                }
            }
            else if (Presenter != null && Presenter.CancelCommand != null && Presenter.CancelCommand.CanExecute(null))
            {
                Presenter.CancelCommand.Execute(null);
            }

            // Focus is restored on every path, including when no command ran.
            Focus();
        }

        public void AlertBadPasswordConfirmation()
        {
            DialogBoxHelper.Display(LocalizationResources.dlgBadConfirmationPassword, LocalizationResources.dlgRemarkTitle, UserNotification.InformationLevel.Warning);
            Focus();
        }

        public void AlertBadPasswordExpression(int minLenght, int maxLenght)
        {
            // The minimum and maximum lengths are passed as the first and second format arguments
            // of the localized message.
            DialogBoxHelper.Display(String.Format(LocalizationResources.dlgBadExpressionPassword, minLenght, maxLenght), LocalizationResources.dlgRemarkTitle, UserNotification.InformationLevel.Warning);
            Focus();
        }

        public bool AskPassword(PasswordType type, Func<string, bool> passwordVerifier)
        {
            // The result of PasswordView.AskPassword is returned unchanged, along with the type
            // and verifier given to it.
            return PasswordView.AskPassword(type, passwordVerifier);
        }

        public void AlertApplicationNotProtected()
        {
            DialogBoxHelper.Display(LocalizationResources.dlgApplicationNotProtected, LocalizationResources.dlgApplicationNotProtectedTitle, UserNotification.InformationLevel.Warning);
            Focus();
        }
    }
}
