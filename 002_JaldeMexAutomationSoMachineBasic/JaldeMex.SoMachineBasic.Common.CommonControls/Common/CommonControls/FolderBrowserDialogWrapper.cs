/*
 * Wraps the Windows Forms folder chooser behind plain properties and a boolean result, so callers
 * need not handle DialogResult.
 */
using System.Windows.Forms;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{
    /// <summary>
    /// The system folder chooser, answering true when a folder was chosen.
    /// </summary>
    public class FolderBrowserDialogWrapper
    {
        private readonly FolderBrowserDialog _dialog = new FolderBrowserDialog();

        public bool ShowNewFolderButton
        {
            get { return _dialog.ShowNewFolderButton; }
            set { _dialog.ShowNewFolderButton = value; }
        }

        public string SelectedPath
        {
            get { return _dialog.SelectedPath; }
            set { _dialog.SelectedPath = value; }
        }

        public void Reset()
        {
            // Restores the dialog's default settings, including the path and the new-folder
            // button.
            _dialog.Reset();
        }

        public bool ShowDialog()
        {
            // Only OK counts as a choice; any other result, such as Cancel, gives false.
            return _dialog.ShowDialog() == DialogResult.OK;
        }
    }
}
