namespace JaldeMex.Automation.SoMachineBasic.Business
{
    /// <summary>
    /// A view that shows a watch list.
    /// </summary>
    public interface IWatchListView
    {
        /// <summary>
        /// Closes the view (a watch list window whose list was deleted).
        /// </summary>
        void Close();

        void OpenTraceView();
    }
}
