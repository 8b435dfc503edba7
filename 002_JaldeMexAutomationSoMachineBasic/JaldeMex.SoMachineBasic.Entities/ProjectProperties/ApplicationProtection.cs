namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// Protection of the application stored in the controller: a password for reading it back
    /// (Active) and one for downloading over it (DownloadActive).
    /// </summary>
    public class ApplicationProtection
    {
        public bool Active { get; set; }

        public bool DownloadActive { get; set; }

        public string PasswordHash { get; set; }

        public string DownloadPasswordHash { get; set; }

        public void SetPassword(PasswordType type, string password)
        {
            if (type == PasswordType.Download)
            {
                DownloadPasswordHash = ProjectProperties.PasswordHash.Create(password);
                DownloadActive = true;
            }
            else
            {
                PasswordHash = ProjectProperties.PasswordHash.Create(password);
                Active = true;
            }
        }

        public void Clear(PasswordType type)
        {
            if (type == PasswordType.Download)
            {
                DownloadPasswordHash = null;
                DownloadActive = false;
            }
            else
            {
                PasswordHash = null;
                Active = false;
            }
        }

        /// <summary>
        /// True when that protection is off or the password matches.
        /// </summary>
        public bool CheckPassword(PasswordType type, string password)
        {
            return type == PasswordType.Download
                ? !DownloadActive || ProjectProperties.PasswordHash.Verify(DownloadPasswordHash, password)
                : !Active || ProjectProperties.PasswordHash.Verify(PasswordHash, password);
        }
    }
}
