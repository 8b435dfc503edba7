/*
 * Lock icon that, on a left click, asks for the project protection password and unlocks the
 * current project when the entry matches. The click is marked handled first, so it goes no further
 * up the element tree. PasswordView.AskPassword receives a checker lambda that compares each entry
 * with the stored protection password, following its case-sensitivity setting. When the project
 * has no protection, every entry fails.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleAskPassword;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules
{
    /// <summary>
    /// Interaction logic for PropertiesLockerIcon.xaml
    /// </summary>
    public partial class PropertiesLockerIcon : UserControl
    {
        public PropertiesLockerIcon()
        {
            InitializeComponent();
        }

        void OnMouseLeftClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;

            var mainPresenter = DataContext as MainPresenter;
            if (mainPresenter != null)
            {
                if (PasswordView.AskPassword(PasswordType.Protection,
                        password =>
                        {
                            // The protection settings are read on every check instead of being
                            // captured once before the prompt.
                            var protection = mainPresenter.CurrentProject.GlobalProperties.ProjectProtection;
                            return protection != null &&
                                   SStringHelper.IsSame(protection.Password, password, protection.CheckCase);
                        }))
                {
                    // Only a true result from AskPassword clears the lock; otherwise
                    // IsPasswordLocked keeps its current value.
                    mainPresenter.CurrentProject.IsPasswordLocked = false;
                }
            }
        }

    }
}
