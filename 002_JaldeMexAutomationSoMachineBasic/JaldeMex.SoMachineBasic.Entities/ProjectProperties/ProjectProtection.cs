namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// Protection of the project file: once active, the project opens only with its password.
    /// </summary>
    public class ProjectProtection
    {
        /// <summary>
        /// A new protection compares passwords with their case.
        /// </summary>
        public ProjectProtection()
        {
            CheckCase = true;
        }

        public bool Active { get; set; }

        /// <summary>
        /// The password as it was set; the locker of the project and the properties page compare a
        /// typed password with it, with or without case as CheckCase says.
        /// </summary>
        public string Password { get; private set; }

        public bool CheckCase { get; private set; }

        public void SetPassword(string password)
        {
            Password = password;
            Active = true;
        }

        public void Clear()
        {
            Password = null;
            Active = false;
        }
    }
}
