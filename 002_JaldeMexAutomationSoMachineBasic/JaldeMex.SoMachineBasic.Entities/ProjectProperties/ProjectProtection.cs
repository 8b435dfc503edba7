namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// Protection of the project file: once active, the project opens only with its password.
    /// </summary>
    public class ProjectProtection
    {
        public bool Active { get; set; }

        public string PasswordHash { get; set; }

        /// <summary>
        /// The password as it was set; the locker of the project compares a typed password with
        /// it, with or without case as CheckCase says.
        /// </summary>
        public string Password { get; private set; }

        public bool CheckCase { get; set; } = true;

        public void SetPassword(string password)
        {
            PasswordHash = ProjectProperties.PasswordHash.Create(password);
            Password = password;
            Active = true;
        }

        public void Clear()
        {
            PasswordHash = null;
            Password = null;
            Active = false;
        }

        /// <summary>
        /// True when the project is not protected or the password matches.
        /// </summary>
        public bool CheckPassword(string password)
        {
            return !Active || ProjectProperties.PasswordHash.Verify(PasswordHash, password);
        }
    }
}
