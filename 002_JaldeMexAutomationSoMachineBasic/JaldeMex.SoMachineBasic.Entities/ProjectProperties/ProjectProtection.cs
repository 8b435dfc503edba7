namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// Protection of the project file: once active, the project opens only with its password.
    /// </summary>
    public class ProjectProtection
    {
        public bool Active { get; set; }

        /// <summary>
        /// The password as it was set; the locker of the project and the properties page compare a
        /// typed password with it, with or without case as CheckCase says.
        /// </summary>
        public string Password { get; private set; }

        private readonly bool _checkCase = true;

        public bool CheckCase
        {
            get { return _checkCase; }
        }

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
