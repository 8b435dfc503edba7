/*
 * Adds a second protection to the project protection page: besides the inherited read protection,
 * this page holds a download protection with its own on/off state, new password and confirmation.
 * Load copies both on/off states from the project's ApplicationProtection and clears IsModified
 * after the setters have run, so a freshly loaded page starts unmodified.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties
{
    /// <summary>
    /// Application protection: the read password (as the project protection) and the download
    /// password, each on/off with a new password typed twice.
    /// </summary>
    public class ApplicationProtectionViewModel : ProjectProtectionViewModel
    {
        private bool _downloadActive;
        private string _downloadPassword;
        private string _confirmDownloadPassword;

        public bool DownloadActive
        {
            get { return _downloadActive; }
            set
            {
                _downloadActive = value;
                Changed("DownloadActive");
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
            // Stored passwords are never read back. All four fields restart as null, and the
            // controller treats an empty password on an active protection as keeping the current
            // one.
            Password = ConfirmPassword = DownloadPassword = ConfirmDownloadPassword = null;
            IsModified = false;
        }
    }
}
