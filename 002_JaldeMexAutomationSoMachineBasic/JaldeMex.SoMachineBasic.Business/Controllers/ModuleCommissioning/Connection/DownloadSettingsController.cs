/*
 * Holds working copies of two download options taken from the connection controller and lets a
 * popup edit them. The copies are written back only on Apply. Cancel reloads them from the
 * connection before closing, so a reopened popup starts from the stored values.
 */
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    /// <summary>
    /// The download options of the connection, edited in a popup and written back on Apply.
    /// </summary>
    public class DownloadSettingsController : BaseController<IDownloadSettingsView>
    {
        private readonly ConnectionController _connection;
        private bool _resetMemories;
        private bool _downloadMetadata;

        /// <summary>
        /// The three flags come from the caller and stay fixed while the popup is open. The working
        /// copies start equal to the connection's values, so Apply stays disabled until something
        /// changes.
        /// </summary>
        public DownloadSettingsController(ConnectionController connection, bool isConnected, bool canResetMemories, bool canSelectMetadata)
            : base(connection.Context)
        {
            _connection = connection;
            IsConnected = isConnected;
            CanResetMemories = canResetMemories;
            CanSelectMetadata = canSelectMetadata;
            _resetMemories = connection.ResetMemoriesAfterDownload;
            _downloadMetadata = connection.DownloadMetadata;
        }

        public bool IsConnected { get; private set; }

        public bool CanResetMemories { get; private set; }

        public bool CanSelectMetadata { get; private set; }

        public bool ResetMemories
        {
            get { return _resetMemories; }
            set
            {
                _resetMemories = value;
                RaisePropertyChanged("ResetMemories");
            }
        }

        public bool DownloadMetadata
        {
            get { return _downloadMetadata; }
            set
            {
                _downloadMetadata = value;
                RaisePropertyChanged("DownloadMetadata");
            }
        }

        public bool ApplyCommandCanExcecute()
        {
            // Enabled when either working copy differs from its stored value; for example, stored
            // false/true and edited true/true enables Apply.
            return _resetMemories != _connection.ResetMemoriesAfterDownload || _downloadMetadata != _connection.DownloadMetadata;
        }

        public void ApplyCommandExcecute()
        {
            // An option the caller marked as not selectable is never written back, even when its
            // working copy was changed.
            if (CanResetMemories)
            {
                _connection.ResetMemoriesAfterDownload = _resetMemories;
            }

            if (CanSelectMetadata)
            {
                _connection.DownloadMetadata = _downloadMetadata;
            }

            ClosePopup();
        }

        public bool CancelCommandCanExcecute()
        {
            return true;
        }

        public void CancelCommandExecute()
        {
            ResetMemories = _connection.ResetMemoriesAfterDownload;
            DownloadMetadata = _connection.DownloadMetadata;
            ClosePopup();
        }

        /// <summary>
        /// Does nothing when no view is attached.
        /// </summary>
        private void ClosePopup()
        {
            if (AttachedView != null)
            {
                AttachedView.NotifyClosePopup();
            }
        }
    }
}
