/*
 * Every action goes through Run. Run checks the action's condition again, marks the shared context
 * busy while the action runs, and collects the outcome in a fresh ResultsReport that the view then
 * shows. Memory moves as whole arrays. Backups and images read the bit and word arrays within the
 * configured index ranges. Restores read both arrays, overwrite only the addresses the file names,
 * and write both back in one call.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement
{
    /// <summary>
    /// Memory management of the connected controller: back up and restore %M/%MW, erase the
    /// application, reset the memories, create a controller image and read one back. Each
    /// action is offered only while the controller allows it (connected, stopped, unlocked).
    /// Files are lines "%M5;1", "%MW3;120", and for an image "APP;name" and "FW;version".
    /// </summary>
    public class MemoryManagementController : BaseController<IMemoryManagementView>
    {
        public static string MessageTitle
        {
            get { return Resources.LocalizationResources.buttonMemoryManagementContent; }
        }
        /// <summary>
        /// The names are fixed, so each backup or image creation overwrites the previous file in
        /// the chosen folder.
        /// </summary>
        private const string MemoryFileName = "Memories.csv";
        private const string ImageFileName = "ControllerImage.img";

        private readonly ConnectionController _connection;
        private string _filePath;
        private string _folderPath;
        private string _firmwarePath;

        public MemoryManagementController(ConnectionController connectionController)
            : base(connectionController.Context)
        {
            _connection = connectionController;
            MemoryManagementVm = new MemoryManagementViewModel();
            ResultsReport = new List<ReportMessage>();
        }

        public MemoryManagementViewModel MemoryManagementVm { get; private set; }

        /// <summary>
        /// The messages of the last action, shown by the view's report.
        /// </summary>
        public List<ReportMessage> ResultsReport { get; private set; }

        public string Password { get; set; }

        public string DownloadPassword { get; set; }

        /// <summary>
        /// File read by a restore or an image read.
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                RaisePropertyChanged("FilePath");
            }
        }

        /// <summary>
        /// Folder written by a backup or an image creation.
        /// </summary>
        public string FolderPath
        {
            get { return _folderPath; }
            set
            {
                _folderPath = value;
                RaisePropertyChanged("FolderPath");
            }
        }

        /// <summary>
        /// Firmware file put into a created image, if any.
        /// </summary>
        public string FirmwarePath
        {
            get { return _firmwarePath; }
            set
            {
                _firmwarePath = value;
                RaisePropertyChanged("FirmwarePath");
            }
        }

        /// <summary>
        /// True only when both the shared context and the connection service report a link and no
        /// other action is running.
        /// </summary>
        private bool IsIdleAndConnected
        {
            get { return ApplicationContext.IsConnected && _connection.Service.IsConnected && !ApplicationContext.OperationInProgress; }
        }

        private bool IsStopped
        {
            // Any state other than Running counts as stopped, so the Empty and Unknown states also
            // allow the actions that need a stopped controller.
            get { return _connection.Service.PlcState != PlcStates.Running; }
        }

        public void SendPasswordCommandExecute()
        {
            _connection.TryToUnlockProtectedApplication(PasswordType.Protection, Password);
        }

        public void SendDownloadPasswordCommandExecute()
        {
            _connection.TryToUnlockProtectedApplication(PasswordType.Download, DownloadPassword);
        }

        public bool BackupCommandCanExecute()
        {
            // Backup only reads memory, so it needs the application unlock and valid ranges but
            // not a stopped controller. Directory.Exists returns false for null, so it stays
            // disabled until a folder is chosen.
            return IsIdleAndConnected && _connection.IsApplicationUnlocked && MemoryManagementVm.AreRangesValid && Directory.Exists(_folderPath);
        }

        public void BackupCommandExecute()
        {
            // The null guard keeps Path.Combine from throwing before Run can check the folder;
            // with no folder, Run refuses because the folder does not exist.
            string file = Path.Combine(_folderPath ?? string.Empty, MemoryFileName);
            Run(BackupCommandCanExecute, file, () =>
            {
                File.WriteAllLines(file, MemoryLines());
                ResultsReport.Add(new ReportMessage(DeviceMessageLevel.Info, "Memories saved."));
            });
        }

        public bool RestoreCommandCanExecute()
        {
            // Restore writes memory, so it needs a stopped controller and the download unlock
            // rather than the application unlock.
            return IsIdleAndConnected && IsStopped && _connection.IsDownloadUnlocked && File.Exists(_filePath);
        }

        public void RestoreCommandExecute()
        {
            Run(RestoreCommandCanExecute, _filePath, () =>
            {
                WriteMemoryLines(File.ReadAllLines(_filePath));
                ResultsReport.Add(new ReportMessage(DeviceMessageLevel.Info, "Memories restored."));
            });
        }

        public bool EraseCommandCanExecute()
        {
            return IsIdleAndConnected && IsStopped && _connection.IsDownloadUnlocked && _connection.Service.PlcState != PlcStates.Empty;
        }

        /// <summary>
        /// Erases the application after the user agrees.
        /// </summary>
        public void EraseCommandExecute()
        {
            // Without a view, or unless the answer is Yes, nothing happens and no report is shown;
            // the question comes before Run checks whether the erase is still allowed.
            if (AttachedView == null
                || AttachedView.Ask("Erase the application of the controller?", MessageTitle, InformationLevel.Question, QuestionResponses.YesNo) != QuestionResponses.Yes)
            {
                return;
            }

            Run(EraseCommandCanExecute, string.Empty, () =>
            {
                _connection.Service.EraseApplication();
                ApplicationContext.IsSyncWithPlc = false;
                ResultsReport.Add(new ReportMessage(DeviceMessageLevel.Info, "Application erased."));
            });
        }

        public bool CreateImageCommandCanExecute()
        {
            return IsIdleAndConnected && _connection.IsApplicationUnlocked && Directory.Exists(_folderPath);
        }

        public void CreateImageCommandExecute()
        {
            string file = Path.Combine(_folderPath ?? string.Empty, ImageFileName);
            Run(CreateImageCommandCanExecute, file, () =>
            {
                // The image holds the application line, then an optional firmware line carrying
                // the firmware file's first line, then the memory lines, for example APP;Pump,
                // FW;1.2, %M0;1, %MW0;5. An empty firmware file gives just FW;.
                var lines = new List<string> { "APP;" + _connection.Service.ReadApplicationName() };
                if (File.Exists(_firmwarePath))
                {
                    lines.Add("FW;" + File.ReadLines(_firmwarePath).FirstOrDefault());
                }

                // MemoryLines is lazy, so the controller's memory is read while the file is being
                // written, inside Run's error handling.
                File.WriteAllLines(file, lines.Concat(MemoryLines()));
                ResultsReport.Add(new ReportMessage(DeviceMessageLevel.Info, "Controller image created."));
            });
        }

        public bool ReadImageCommandCanExecute()
        {
            // Writing an image changes the controller's application and memory, so it uses the
            // restore conditions.
            return RestoreCommandCanExecute();
        }

        public void ReadImageCommandExecute()
        {
            Run(ReadImageCommandCanExecute, _filePath, () =>
            {
                string[] lines = File.ReadAllLines(_filePath);
                // The APP; and FW; lines may appear anywhere in the file; only the first of each
                // is used.
                string application = lines.FirstOrDefault(l => l.StartsWith("APP;", StringComparison.Ordinal));
                if (application == null)
                {
                    throw new InvalidDataException("The file is not a controller image.");
                }

                Version firmware;
                string firmwareLine = lines.FirstOrDefault(l => l.StartsWith("FW;", StringComparison.Ordinal));
                // Substring(3) drops the FW; prefix; a missing or unparsable firmware line skips
                // the update without a message.
                if (firmwareLine != null && Version.TryParse(firmwareLine.Substring(3), out firmware))
                {
                    // The firmware is written before the application, and the application before
                    // the memories.
                    _connection.Service.UpdateFirmware(firmware);
                }

                _connection.Service.WriteApplication(application.Substring(4));
                // This can only keep or clear the sync flag: it stays true only if it was true and
                // the controller returns an application after the write.
                ApplicationContext.IsSyncWithPlc = ApplicationContext.IsSyncWithPlc && _connection.Service.ReadApplication() != null;
                // The whole file is passed in; WriteMemoryLines ignores the APP; and FW; lines
                // because they do not start with %M.
                WriteMemoryLines(lines);
                ResultsReport.Add(new ReportMessage(DeviceMessageLevel.Info, "Controller image written."));
            });
        }

        public bool ResetCommandCanExecute()
        {
            return IsIdleAndConnected && IsStopped;
        }

        public void ResetCommandExecute()
        {
            Run(ResetCommandCanExecute, string.Empty, () =>
            {
                _connection.Service.ResetMemories();
                ResultsReport.Add(new ReportMessage(DeviceMessageLevel.Info, "Memories reset."));
            });
        }

        public bool ChangeFilePathCommandCanExecute()
        {
            return !ApplicationContext.OperationInProgress;
        }

        public void ChangeFilePathCommandExecute()
        {
            // A cancelled picker returns null, which keeps the previous path.
            string path = AttachedView == null ? null : AttachedView.GetSourceFile("Memory or image file|*.csv;*.img");
            if (path != null)
            {
                FilePath = path;
            }
        }

        public void ChangeFolderPathCommandExecute()
        {
            string path = AttachedView == null ? null : AttachedView.GetFolder();
            if (path != null)
            {
                FolderPath = path;
            }
        }

        public bool ChangeFirmwarePathCommandCanExecute()
        {
            return !ApplicationContext.OperationInProgress;
        }

        public void ChangeFirmwarePathCommandExecute()
        {
            string path = AttachedView == null ? null : AttachedView.GetFirmwareFile();
            if (path != null)
            {
                FirmwarePath = path;
            }
        }

        public bool CloseCommandCanExecute()
        {
            return !ApplicationContext.OperationInProgress;
        }

        public void CloseCommandExecute()
        {
            if (AttachedView != null)
            {
                AttachedView.CloseView();
            }
        }

        /// <summary>
        /// Runs an action the controller allows, collecting its result or refusal in the report.
        /// </summary>
        private void Run(Func<bool> canExecute, string file, Action action)
        {
            // A new list is created rather than the old one cleared, so a view still holding the
            // previous report keeps it; the notice at the end tells bindings to take the new list.
            ResultsReport = new List<ReportMessage>();
            // Checked again when the action runs; a refusal becomes an error line and the action
            // never starts.
            if (!canExecute())
            {
                ResultsReport.Add(new ReportMessage(DeviceMessageLevel.Error, "The controller does not allow this action now."));
            }
            else
            {
                ApplicationContext.OperationInProgress = true;
                try
                {
                    action();
                }
                catch (Exception e)
                {
                    // Only controller, file and number-format errors go into the report; any other
                    // exception propagates once finally has cleared the busy flag.
                    if (!(e is InvalidOperationException || e is IOException || e is FormatException))
                    {
                        throw;
                    }

                    ResultsReport.Add(new ReportMessage(DeviceMessageLevel.Error, e.Message));
                }
                finally
                {
                    ApplicationContext.OperationInProgress = false;
                }
            }

            RaisePropertyChanged("ResultsReport");
            if (AttachedView != null)
            {
                // The report is shown whether or not the action ran, with the file the action
                // used, or an empty string for erase and reset.
                AttachedView.ShowReport(file);
            }
        }

        /// <summary>
        /// Yields lines lazily. Both arrays are read on first enumeration. Then it yields bits from
        /// BitStart to BitEnd and words from WordStart to WordEnd, each cut off at the end of its
        /// array. For example, BitStart 2, BitEnd 10 and a four-element bit array give only %M2 and
        /// %M3.
        /// </summary>
        private IEnumerable<string> MemoryLines()
        {
            bool[] bits = _connection.Service.ReadMemoryBits();
            int[] words = _connection.Service.ReadMemoryWords();
            MemoryManagementViewModel vm = MemoryManagementVm;
            for (int i = vm.BitStart; i <= vm.BitEnd && i < bits.Length; i++)
            {
                yield return "%M" + i + ";" + (bits[i] ? "1" : "0");
            }

            for (int i = vm.WordStart; i <= vm.WordEnd && i < words.Length; i++)
            {
                yield return "%MW" + i + ";" + words[i].ToString(CultureInfo.InvariantCulture);
            }
        }

        private void WriteMemoryLines(IEnumerable<string> lines)
        {
            // The current arrays are read first, so addresses the file does not name keep their
            // present values when both arrays are written back.
            bool[] bits = _connection.Service.ReadMemoryBits();
            int[] words = _connection.Service.ReadMemoryWords();
            foreach (string line in lines.Where(l => l.StartsWith("%M", StringComparison.Ordinal)))
            {
                string[] parts = line.Split(';');
                // %MW also starts with %M, so this test tells words from bits. For %MW3;120 the
                // text after three characters is 3, and word 3 becomes 120. For %M5;1 the text
                // after two characters is 5, and bit 5 becomes true.
                bool isWord = parts[0].StartsWith("%MW", StringComparison.Ordinal);
                int index = int.Parse(parts[0].Substring(isWord ? 3 : 2), CultureInfo.InvariantCulture);
                // An index past the end of its array is skipped silently; a malformed number
                // throws FormatException, which Run reports.
                if (isWord && index < words.Length)
                {
                    words[index] = int.Parse(parts[1], CultureInfo.InvariantCulture);
                }
                else if (!isWord && index < bits.Length)
                {
                    // Only the exact text 1 sets a bit; any other value clears it.
                    bits[index] = parts[1] == "1";
                }
            }

            // Both arrays are written in one call after every line has been applied, so a parse
            // error stops the restore before anything reaches the controller.
            _connection.Service.WriteMemories(bits, words);
        }
    }
}
