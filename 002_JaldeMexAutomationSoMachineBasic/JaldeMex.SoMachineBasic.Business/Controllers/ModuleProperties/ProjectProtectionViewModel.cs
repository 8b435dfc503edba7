/*
 * Holds the project protection's on/off state plus a new password and its confirmation. The stored
 * password is never loaded, so both fields start null. There is no Apply: the controller reads
 * Active, Password and ConfirmPassword itself and sets or clears the protection.
 * ApplicationProtectionViewModel derives from this class and reuses these members as its read
 * password.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties
{
    /// <summary>
    /// Project protection: on/off, and a new password typed twice.
    /// </summary>
    public class ProjectProtectionViewModel : PropertiesViewModel
    {
        private bool _active;
        private string _password;
        private string _confirmPassword;

        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
                Changed("Active");
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value;
                Changed("Password");
            }
        }

        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set
            {
                _confirmPassword = value;
                Changed("ConfirmPassword");
            }
        }

        public override void Load(GlobalProperties properties)
        {
            Active = properties.ProjectProtection.Active;
            // A null password means no new password, and the controller keeps the stored one while
            // protection stays on.
            Password = null;
            ConfirmPassword = null;
            IsModified = false;
        }
    }
}
