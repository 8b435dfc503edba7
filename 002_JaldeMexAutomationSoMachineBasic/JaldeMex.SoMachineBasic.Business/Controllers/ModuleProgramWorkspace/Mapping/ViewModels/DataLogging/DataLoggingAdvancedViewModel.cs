/*
 * Edits which project objects a data logging block records, using a fixed grid of rows. Load
 * builds one row per slot, up to DataLoggingBlock.MaxRecordedObjects, from the block's list.
 * ValidateGrid stores a fault in each row. Apply rewrites the block's list from the non-empty rows
 * once they all pass. Every row shares the project object list, which it uses to resolve symbols
 * and comments.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.DataLogging;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.DataLogging
{
    /// <summary>
    /// The data logging assistant: the objects of a record, one row each. A used row names a bit
    /// or word of the project (not a function block), and no two rows name the same one;
    /// Apply writes the used rows, in order, to the block, Cancel reads the block back.
    /// </summary>
    public class DataLoggingAdvancedViewModel : ViewModelBase
    {
        /// <summary>
        /// Accepts an address whose prefix is followed by a digit, ignoring case; the rest is not
        /// checked, so %MW10 and %IW0.1 pass while %TM0 or a symbol does not.
        /// </summary>
        private static readonly Regex LoggablePattern = new Regex(@"^%(M|MW|MD|MF|KW|KD|KF|S|SW|I|Q|IW|QW|IWM|QWM|IWE|QWE)\d", RegexOptions.IgnoreCase);

        private readonly DataLoggingBlock _block;
        private readonly IEnumerable<BasePlcObject> _projectObjects;
        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;

        public DataLoggingAdvancedViewModel(DataLoggingBlock block, IEnumerable<BasePlcObject> projectObjects)
        {
            _block = block;
            _projectObjects = projectObjects;
            Records = new ObservableCollection<DataLoggingRecordViewModel>();
            Load();
        }

        public ObservableCollection<DataLoggingRecordViewModel> Records { get; private set; }

        public bool IsValid
        {
            get { return Records.All(r => r.Error == null); }
        }

        /// <summary>The used rows differ from the block's recorded objects.</summary>
        public bool IsDirty
        {
            // Blank rows are dropped before comparing, and case is ignored but order is not.
            // Example: rows %MW0, blank, %MW2 equal a block list of %MW0, %MW2.
            get { return !UsedAddresses().SequenceEqual(_block.RecordedObjects, StringComparer.OrdinalIgnoreCase); }
        }

        public ICommand ApplyAllCommand
        {
            // Created on first access. Asking whether it can execute revalidates every row, so it
            // also refreshes the errors shown in the grid.
            get { return _applyAllCommand ?? (_applyAllCommand = new RelayCommand(Apply, () => IsDirty && ValidateGrid())); }
        }

        public ICommand CancelAllCommand
        {
            get { return _cancelAllCommand ?? (_cancelAllCommand = new RelayCommand(Load)); }
        }

        /// <summary>
        /// Checks every row, keeps each row's fault, and tells whether all rows are valid.
        /// </summary>
        public bool ValidateGrid()
        {
            foreach (var record in Records)
            {
                record.Error = Check(record);
            }
            OnPropertyChanged("IsValid");
            // IsValid reads the errors just stored rather than checking again.
            return IsValid;
        }

        private string Check(DataLoggingRecordViewModel record)
        {
            if (record.Address.Length == 0)
            {
                return null;
            }
            var plcObject = record.PlcObject;
            if (plcObject == null)
            {
                return string.Format("{0} is not an object of the project.", record.Address);
            }
            if (!LoggablePattern.IsMatch(record.Address))
            {
                return string.Format("{0} cannot be logged: only bits and words of memory, constants, system and I/O can.", record.Address);
            }
            // Only an earlier row with the same address counts, so the first occurrence stays
            // valid and each later copy is flagged; %MW0 in rows 1 and 4 marks only row 4.
            if (Records.Any(r => r != record && r.Index < record.Index && string.Equals(r.Address, record.Address, StringComparison.OrdinalIgnoreCase)))
            {
                return string.Format("{0} is already logged.", record.Address);
            }
            return null;
        }

        private void Apply()
        {
            // Nothing is written unless every row passes.
            if (!ValidateGrid())
            {
                return;
            }
            // The list is replaced as a whole, keeping row order and leaving out blank rows.
            _block.RecordedObjects.Clear();
            foreach (var address in UsedAddresses())
            {
                _block.RecordedObjects.Add(address);
            }
            OnPropertyChanged("IsDirty");
        }

        private void Load()
        {
            Records.Clear();
            // Block entries beyond MaxRecordedObjects get no row, and slots past the block's count
            // start blank. New rows carry no error, so IsValid is true right after loading.
            for (int i = 0; i < DataLoggingBlock.MaxRecordedObjects; i++)
            {
                var address = i < _block.RecordedObjects.Count ? _block.RecordedObjects[i] : string.Empty;
                Records.Add(new DataLoggingRecordViewModel(i, address, _projectObjects));
            }
            OnPropertyChanged("IsDirty");
            OnPropertyChanged("IsValid");
        }

        private string[] UsedAddresses()
        {
            return Records.Where(r => r.Address.Length > 0).Select(r => r.Address).ToArray();
        }
    }
}
