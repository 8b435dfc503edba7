/*
 * Lists the backup files handed in with their project informations, newest write time first, and
 * lets the bound view delete or open the selected one. Selection drives both commands. Delete
 * removes the file from disk when it still exists, drops the entry from Backups and clears
 * Selection. Open only publishes the chosen file through FileToOpen and a change notice, leaving
 * the actual opening to whoever listens.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main
{
    /// <summary>
    /// The automatic backups found at start-up, newest first: the user opens one or deletes it.
    /// </summary>
    public class BackupFoundController : ViewModelBase
    {
        private KeyValuePair<FileInfo, ProjectInformations>? _selection;

        public BackupFoundController(Dictionary<FileInfo, ProjectInformations> files)
        {
            // The dictionary is copied into the collection once, sorted by LastWriteTime
            // descending, so a backup written at 11:00 lists before one written at 10:00; later
            // changes to the dictionary are not seen here.
            Backups = new ObservableCollection<KeyValuePair<FileInfo, ProjectInformations>>(files.OrderByDescending(f => f.Key.LastWriteTime));
        }

        public ObservableCollection<KeyValuePair<FileInfo, ProjectInformations>> Backups { get; private set; }

        public KeyValuePair<FileInfo, ProjectInformations>? Selection
        {
            get { return _selection; }
            set
            {
                _selection = value;
                OnPropertyChanged("Selection");
            }
        }

        /// <summary>
        /// The backup file the user chose to open, once Open has run.
        /// </summary>
        public FileInfo FileToOpen { get; private set; }

        public bool DeleteCommandCanExecute(object parameter)
        {
            return _selection != null;
        }

        /// <summary>
        /// Deletes the selected backup file and removes it from the list.
        /// </summary>
        public void DeleteCommandExecute(object parameter)
        {
            if (_selection == null)
            {
                return;
            }

            // The pair is taken out of the nullable before deleting; Remove then finds the entry
            // by comparing its key and value, which are the same objects held in Backups.
            KeyValuePair<FileInfo, ProjectInformations> backup = _selection.Value;
            if (backup.Key.Exists)
            {
                backup.Key.Delete();
            }

            Backups.Remove(backup);
            // Clearing goes through the setter so the view is notified, and both commands stay
            // unavailable until a new pick.
            Selection = null;
        }

        public bool OpenCommandCanExecute(object parameter)
        {
            return _selection != null && _selection.Value.Key.Exists;
        }

        public void OpenCommandExecute(object parameter)
        {
            // The check is repeated here because the file may have vanished after the command was
            // enabled; a missing file leaves FileToOpen unchanged and raises no notice.
            if (OpenCommandCanExecute(parameter))
            {
                FileToOpen = _selection.Value.Key;
                OnPropertyChanged("FileToOpen");
            }
        }
    }
}
