using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties
{
    /// <summary>
    /// Application protection: the read password and the download password, each on/off with a
    /// new password typed twice.
    /// </summary>
    public class ApplicationProtectionViewModel : PropertiesViewModel
    {
        private bool _active;
        private bool _downloadActive;
        private string _password;
        private string _confirmPassword;
        private string _downloadPassword;
        private string _confirmDownloadPassword;

        public bool Active
        {
            get { return _active; }
            set
            {
                _active = value;
                Changed("Active");
            }
        }

        public bool DownloadActive
        {
            get { return _downloadActive; }
            set
            {
                _downloadActive = value;
                Changed("DownloadActive");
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

        public string DownloadPassword
        {
            get { return _downloadPassword; }
            set
            {
                _downloadPassword = value;
                Changed("DownloadPassword");
            }
        }

        public string ConfirmDownloadPassword
        {
            get { return _confirmDownloadPassword; }
            set
            {
                _confirmDownloadPassword = value;
                Changed("ConfirmDownloadPassword");
            }
        }

        public override void Load(GlobalProperties properties)
        {
            Active = properties.ApplicationProtection.Active;
            DownloadActive = properties.ApplicationProtection.DownloadActive;
            Password = ConfirmPassword = DownloadPassword = ConfirmDownloadPassword = null;
            IsModified = false;
        }
    }
}
