/*
 * Exports the program's constant words to a separator-delimited CSV file and imports such a file
 * back as one undoable change. The view shows the popups and the file and folder choosers. The
 * properties here hold the user's choices: the import path, the export folder and name, the
 * separator, the header line and the export type. The import and export commands read those
 * choices when they run. Import works on the owner's software configuration and records its undo
 * with the owner's transaction manager; both commands close the CSV view when they finish.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Import and export of the program constants (%KW, %KD, %KF) as CSV files: one line per
    /// constant, "address;value;symbol".
    /// </summary>
    public class ConstantImportExportController : INotifyPropertyChanged
    {
        private readonly ProgramWorkspaceController _owner;
        private string _importFilePath;
        private string _exportDirectory;

        public ConstantImportExportController(ProgramWorkspaceController owner)
        {
            _owner = owner;
            // Defaults: a file named Constants, a header line, and the first offered separator,
            // the semicolon.
            ExportFileName = "Constants";
            IncludeHeaders = true;
            Separators = new[] { ";", ",", "\t" };
            Separator = Separators[0];
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string ImportFilePath
        {
            get { return _importFilePath; }
            set
            {
                _importFilePath = value;
                OnPropertyChanged("ImportFilePath");
            }
        }

        public string ExportDirectory
        {
            get { return _exportDirectory; }
            set
            {
                _exportDirectory = value;
                OnPropertyChanged("ExportDirectory");
            }
        }

        public string ExportFileName { get; set; }

        public bool IncludeHeaders { get; set; }

        public string[] Separators { get; private set; }

        public string Separator { get; set; }

        public ConstantExportType ExportType { get; set; }

        public string ExportFilePath
        {
            // A null directory counts as empty, giving the bare name, such as Constants.csv; .csv
            // is always appended to the name.
            get { return Path.Combine(ExportDirectory ?? string.Empty, ExportFileName + ".csv"); }
        }

        private IEnumerable<ConstantWord> Constants
        {
            get { return _owner.CurrentProject.SoftwareConfiguration.AllConstants; }
        }

        #region Popups

        public bool ImportConstantPopupCommandCanExecute()
        {
            // Import is refused while the application is running or when configuration editing is
            // off.
            return _owner.AttachedView != null && !_owner.ApplicationContext.IsRunning && _owner.ApplicationContext.CanEditConfiguration;
        }

        public void ImportConstantPopupCommandExecute()
        {
            _owner.AttachedView.ShowImportConstantsPopup();
        }

        public bool ExportConstantPopupCommandCanExecute()
        {
            // Export is offered only when the program has at least one constant.
            return _owner.AttachedView != null && Constants.Any();
        }

        public void ExportConstantPopupCommandExecute()
        {
            _owner.AttachedView.ShowExportConstantsPopup();
        }

        public bool CloseConstantCommandCanExecute()
        {
            return _owner.AttachedView != null;
        }

        public void CloseConstantCommandExecute()
        {
            _owner.AttachedView.CloseCsvView();
        }

        public bool ChooseExportDirectoryCommandCanExecute()
        {
            return _owner.AttachedView != null;
        }

        public void ChooseExportDirectoryCommandExecute()
        {
            var directory = _owner.AttachedView.GetDirectoryPath();
            // A null path from the view keeps the previous choice.
            if (directory != null)
            {
                ExportDirectory = directory;
            }
        }

        public bool ChooseImportFilePathCommandCanExecute()
        {
            return _owner.AttachedView != null;
        }

        public void ChooseImportFilePathCommandExecute()
        {
            var file = _owner.AttachedView.GetFilePath();
            if (file != null)
            {
                ImportFilePath = file;
            }
        }

        #endregion

        #region Import

        public bool ImportConstantCommandCanExecute()
        {
            // The file has to exist when the check runs; it is read only when the import executes.
            return !string.IsNullOrEmpty(ImportFilePath) && File.Exists(ImportFilePath) && _owner.ApplicationContext.CanEditConfiguration;
        }

        /// <summary>
        /// Sets the value (and symbol, when given) of every constant of the file, adding the
        /// constants the program lacks; lines that are not constants, such as a header, are
        /// skipped. The whole import is one undoable change.
        /// </summary>
        public void ImportConstantCommandExecute()
        {
            var software = _owner.CurrentProject.SoftwareConfiguration;
            // Snapshot of every constant's value and symbol before the import, keyed by address
            // regardless of case. Undo uses it to restore the values and to tell which constants
            // the import added.
            var before = Constants.ToDictionary(c => c.Address, c => Tuple.Create(c.Value, c.Symbol), StringComparer.OrdinalIgnoreCase);
            var imported = new List<Tuple<string, string, string>>();
            foreach (var line in File.ReadAllLines(ImportFilePath))
            {
                // Cells are split on the chosen separator and trimmed, keeping empty cells: "%KW3
                // ; 12 ; Speed" with ";" gives %KW3, 12 and Speed.
                var cells = line.Split(new[] { Separator }, StringSplitOptions.None).Select(c => c.Trim()).ToArray();
                // A line needs an address and a value, and its first cell must give a
                // ConstantWord; because the check goes through GetOrAddMemoryObject, a constant
                // the program lacks is added as the file is read.
                if (cells.Length < 2 || !(software.GetOrAddMemoryObject(cells[0]) is ConstantWord))
                {
                    continue;
                }
                // Addresses are stored upper-case. A missing third cell becomes null, so redo
                // leaves that constant's symbol as it is, while an empty third cell clears the
                // symbol.
                imported.Add(Tuple.Create(cells[0].ToUpperInvariant(), cells[1], cells.Length > 2 ? cells[2] : null));
            }

            Action redo = () =>
            {
                foreach (var item in imported)
                {
                    // On a redo after undo has removed an added constant, GetOrAddMemoryObject
                    // adds it again.
                    var constant = (ConstantWord)software.GetOrAddMemoryObject(item.Item1);
                    constant.Value = item.Item2;
                    if (item.Item3 != null)
                    {
                        constant.Symbol = item.Item3;
                    }
                }
            };
            Action undo = () =>
            {
                // Iterates over a copy, since constants missing from the snapshot are removed from
                // their lists during the loop.
                foreach (var constant in Constants.ToList())
                {
                    Tuple<string, string> old;
                    if (before.TryGetValue(constant.Address, out old))
                    {
                        constant.Value = old.Item1;
                        constant.Symbol = old.Item2;
                    }
                    else
                    {
                        // Every constant absent from the snapshot is removed, which includes those
                        // the import added.
                        software.GetConstantList(constant.Address).Remove(constant);
                    }
                }
            };
            redo();
            _owner.TransactionManager.Record(new UndoRedoCommand("Import constants", undo, redo));
            if (_owner.AttachedView != null)
            {
                _owner.AttachedView.CloseCsvView();
            }
        }

        #endregion

        #region Export

        public bool ExportConstantCommandCanExecute()
        {
            return !string.IsNullOrEmpty(ExportDirectory) && Directory.Exists(ExportDirectory) && !string.IsNullOrEmpty(ExportFileName);
        }

        /// <summary>
        /// Writes the constants of the chosen export type, in address order.
        /// </summary>
        public void ExportConstantCommandExecute()
        {
            // Double exports %KD and Float exports %KF; every other type, AsciiWord included,
            // exports %KW.
            string prefix = ExportType == ConstantExportType.Double ? "%KD" : ExportType == ConstantExportType.Float ? "%KF" : "%KW";
            var lines = new List<string>();
            if (IncludeHeaders)
            {
                lines.Add(string.Join(Separator, "Address", "Value", "Symbol"));
            }
            // Sorting by the number after the prefix rather than by text puts %KW2 before %KW10.
            foreach (var constant in Constants.Where(c => c.Address.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).OrderBy(c => AddressIndex(c.Address)))
            {
                // Only AsciiWord changes the value written; other types write it as stored.
                string value = ExportType == ConstantExportType.AsciiWord ? ToAscii(constant.Value) : constant.Value;
                lines.Add(string.Join(Separator, constant.Address, value, constant.Symbol ?? string.Empty));
            }
            // WriteAllLines replaces any existing file of the same name.
            File.WriteAllLines(ExportFilePath, lines);
            if (_owner.AttachedView != null)
            {
                _owner.AttachedView.CloseCsvView();
            }
        }

        private static int AddressIndex(string address)
        {
            int index;
            // Parses what follows the three-character prefix: "%KW12" gives 12. An address whose
            // rest is not a plain integer gives int.MaxValue and sorts last.
            return int.TryParse(address.Substring(3), NumberStyles.Integer, CultureInfo.InvariantCulture, out index) ? index : int.MaxValue;
        }

        /// <summary>
        /// A word as its two characters, high byte first ("16706" gives "AB").
        /// </summary>
        private static string ToAscii(string value)
        {
            int word;
            if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out word))
            {
                // A value that is not an integer is written unchanged.
                return value;
            }
            var bytes = new[] { (byte)((word >> 8) & 0xFF), (byte)(word & 0xFF) };
            // Zero bytes are dropped, so "65" gives the bytes 0 and 65 and is written as "A".
            return Encoding.ASCII.GetString(bytes.Where(b => b != 0).ToArray());
        }

        #endregion

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
