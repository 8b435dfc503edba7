namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters
{
    /// <summary>
    /// The one presenter of the connection to the PLC, shared by the modules.
    /// </summary>
    public class ConnectionPresenter
    {
        private static readonly ConnectionPresenter _instance = new ConnectionPresenter();

        protected ConnectionPresenter()
        {
        }

        public static ConnectionPresenter Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// True when the next build must compile the whole program again, even if the
        /// program seems unchanged (a user function's signature changed).
        /// </summary>
        public bool IsNextCompilationForced { get; set; }

        public void ForceNextCompilation()
        {
            IsNextCompilationForced = true;
        }
    }
}
