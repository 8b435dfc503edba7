/*
 * Drives the project properties dialog, which has five pages, each loaded from and applied to the
 * current project's GlobalProperties. Apply is enabled while any page is modified. It first runs
 * CanChange on the project protection and on both application passwords; CanChange may ask the
 * view for the current password or alert about a bad new one. If any check fails, Apply returns
 * before writing anything. Only then are the information pages applied, the protections set or
 * cleared, the modification date stamped, and every page reloaded, which clears the modified flags
 * and recomputes the global status. Cancel only reloads.
 */
using System;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties
{
    /// <summary>
    /// The project properties and protections. Apply checks every page first: a new password
    /// must have the allowed length and be typed twice alike, and turning a protection off or
    /// changing its password needs the current password; if any check fails nothing is applied.
    /// </summary>
    public class ModulePropertiesController : BaseController<IModulePropertiesView>
    {
        /// <summary>
        /// The bounds are inclusive, so a password of 4 to 32 characters is accepted. For example,
        /// "abc" (3) or a 33-character password makes CanChange reject it.
        /// </summary>
        public const int PasswordMinLength = 4;
        public const int PasswordMaxLength = 32;

        /// <summary>
        /// The page currently shown; it starts on the user information page.
        /// </summary>
        private PropertiesViewModel _currentPropertiesViewModel;

        public ModulePropertiesController()
            : this(SoMachineBasicContext.Instance)
        {
        }

        public ModulePropertiesController(ISoMachineBasicContext context)
            : base(context)
        {
            UserInformationsViewModel = new UserInformationsViewModel();
            CompanyInformationsViewModel = new CompanyInformationsViewModel();
            ProjectInformationsViewModel = new ProjectInformationsViewModel();
            ProjectProtectionViewModel = new ProjectProtectionViewModel();
            ApplicationProtectionViewModel = new ApplicationProtectionViewModel();
            _currentPropertiesViewModel = UserInformationsViewModel;
            // Fills every page at construction, so each starts with the project's values and
            // IsModified false.
            Load();
        }

        public UserInformationsViewModel UserInformationsViewModel { get; private set; }

        public CompanyInformationsViewModel CompanyInformationsViewModel { get; private set; }

        public ProjectInformationsViewModel ProjectInformationsViewModel { get; private set; }

        public ProjectProtectionViewModel ProjectProtectionViewModel { get; private set; }

        public ApplicationProtectionViewModel ApplicationProtectionViewModel { get; private set; }

        public PropertiesViewModel CurrentPropertiesViewModel
        {
            get { return _currentPropertiesViewModel; }
            set
            {
                _currentPropertiesViewModel = value;
                RaisePropertyChanged("CurrentPropertiesViewModel");
            }
        }

        /// <summary>
        /// Builds a new array on each access, in a fixed order that Load, Apply's enable check and
        /// Cancel all walk.
        /// </summary>
        private PropertiesViewModel[] Pages
        {
            get { return new PropertiesViewModel[] { UserInformationsViewModel, CompanyInformationsViewModel, ProjectInformationsViewModel, ProjectProtectionViewModel, ApplicationProtectionViewModel }; }
        }

        public bool ApplyCommandCanExecute(object parameter = null)
        {
            // The same test enables Cancel.
            return Pages.Any(p => p.IsModified);
        }

        public void ApplyCommandExecute(object parameter = null)
        {
            GlobalProperties properties = CurrentProject.GlobalProperties;
            ProjectProtectionViewModel project = ProjectProtectionViewModel;
            ApplicationProtectionViewModel application = ApplicationProtectionViewModel;
            // Captured now because Load, near the end, resets IsModified, and the closing alert
            // still needs to know whether this page was edited.
            bool applicationChanged = application.IsModified;

            // The verifier compares a typed password with the stored project password and passes
            // the stored CheckCase flag to SStringHelper.IsSame.
            if (project.IsModified && !CanChange(PasswordType.Protection, properties.ProjectProtection.Active, project.Active, project.Password, project.ConfirmPassword, p => SStringHelper.IsSame(properties.ProjectProtection.Password, p, properties.ProjectProtection.CheckCase)))
            {
                return;
            }

            // Because of the short-circuit ||, a failed read-password check skips the download
            // check, so the user is not asked twice.
            if (applicationChanged
                && (!CanChange(PasswordType.Protection, properties.ApplicationProtection.Active, application.Active, application.Password, application.ConfirmPassword, p => properties.ApplicationProtection.CheckPassword(PasswordType.Protection, p))
                    || !CanChange(PasswordType.Download, properties.ApplicationProtection.DownloadActive, application.DownloadActive, application.DownloadPassword, application.ConfirmDownloadPassword, p => properties.ApplicationProtection.CheckPassword(PasswordType.Download, p))))
            {
                return;
            }

            // Reached only when every check has passed. The three information pages are applied
            // even when unmodified, which rewrites the values they loaded.
            UserInformationsViewModel.Apply(properties);
            CompanyInformationsViewModel.Apply(properties);
            ProjectInformationsViewModel.Apply(properties);
            if (project.IsModified)
            {
                // Turning protection off clears it. An active page with an empty password can only
                // get here if protection was already on, because CanChange rejects a missing new
                // password when turning it on. In that case the stored password is kept.
                if (!project.Active)
                {
                    properties.ProjectProtection.Clear();
                }
                else if (!string.IsNullOrEmpty(project.Password))
                {
                    properties.ProjectProtection.SetPassword(project.Password);
                }
            }

            if (applicationChanged)
            {
                // Each application password follows the off-clears, empty-keeps rule on its own,
                // so one can change while the other stays.
                ApplyApplicationPassword(properties.ApplicationProtection, PasswordType.Protection, application.Active, application.Password);
                ApplyApplicationPassword(properties.ApplicationProtection, PasswordType.Download, application.DownloadActive, application.DownloadPassword);
            }

            // The date is local time.
            properties.ProjectInformations.LastModificationDate = DateTime.Now;
            // Reloading blanks the password fields, clears every page's modified flag and
            // refreshes the global status.
            Load();
            // Warns only when this Apply touched the application page and left its read protection
            // off, even if download protection is on.
            if (applicationChanged && !properties.ApplicationProtection.Active && AttachedView != null)
            {
                AttachedView.AlertApplicationNotProtected();
            }
        }

        public bool CancelCommandCanExecute(object parameter = null)
        {
            return ApplyCommandCanExecute();
        }

        public void CancelCommandExecute(object parameter = null)
        {
            Load();
        }

        /// <summary>
        /// Reads every page from the project and sets the protection status it gives.
        /// </summary>
        private void Load()
        {
            // Project is assigned before the loop because the project information page reads the
            // name from it during its Load.
            GlobalProperties properties = CurrentProject.GlobalProperties;
            ProjectInformationsViewModel.Project = CurrentProject;
            foreach (PropertiesViewModel page in Pages)
            {
                page.Load(properties);
            }

            // The status is Warning unless the project protection is on and at least one
            // application protection is on. For example, project on with read off and download on
            // gives NoMessage, while project off always gives Warning.
            bool applicationProtected = properties.ApplicationProtection.Active || properties.ApplicationProtection.DownloadActive;
            ApplicationContext.GlobalPropertiesStatus = !applicationProtected || !properties.ProjectProtection.Active ? MessageLevel.Warning : MessageLevel.NoMessage;
        }

        /// <summary>
        /// Gets its answer in three steps. A new password is wanted when the protection is being
        /// turned on, or stays on and a password was typed. The current password is required,
        /// through the view's prompt and the verifier, when a protection that was on is turned off
        /// or given a new password; with no view attached, that step fails. Then any new password
        /// must have a valid length and match its confirmation. For example, wasActive true, active
        /// true and password "" gives newPassword false, so there is no prompt and the result is
        /// true.
        /// </summary>
        private bool CanChange(PasswordType type, bool wasActive, bool active, string password, string confirmation, Func<string, bool> verifier)
        {
            bool newPassword = active && (!wasActive || !string.IsNullOrEmpty(password));
            if (wasActive && (!active || newPassword)
                && (AttachedView == null || !AttachedView.AskPassword(type, verifier)))
            {
                return false;
            }

            // A null password counts as a bad expression, so turning protection on with nothing
            // typed fails here.
            if (newPassword && (password == null || password.Length < PasswordMinLength || password.Length > PasswordMaxLength))
            {
                if (AttachedView != null)
                {
                    AttachedView.AlertBadPasswordExpression(PasswordMinLength, PasswordMaxLength);
                }

                return false;
            }

            // The != comparison is ordinal and case-sensitive, and a null confirmation never
            // matches a non-null password.
            if (newPassword && password != confirmation)
            {
                if (AttachedView != null)
                {
                    AttachedView.AlertBadPasswordConfirmation();
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Off clears only this password type. On with an empty password leaves the stored one
        /// untouched.
        /// </summary>
        private static void ApplyApplicationPassword(ApplicationProtection protection, PasswordType type, bool active, string password)
        {
            if (!active)
            {
                protection.Clear(type);
            }
            else if (!string.IsNullOrEmpty(password))
            {
                protection.SetPassword(type, password);
            }
        }
    }
}
