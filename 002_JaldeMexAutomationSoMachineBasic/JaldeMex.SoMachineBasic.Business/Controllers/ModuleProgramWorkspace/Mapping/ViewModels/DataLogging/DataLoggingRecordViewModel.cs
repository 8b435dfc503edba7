/*
 * One row of the data logging grid. It holds a trimmed address and resolves it against the project
 * objects on every read to show a symbol and comment. Through IDataErrorInfo it reports the fault
 * set by the grid's last check, for the Address column only.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.DataLogging
{
    /// <summary>
    /// One column of a data logging record: the address of the object logged there (empty: not
    /// used), with the symbol and comment of that object.
    /// </summary>
    public class DataLoggingRecordViewModel : ViewModelBase, IDataErrorInfo
    {
        private readonly IEnumerable<BasePlcObject> _projectObjects;
        private string _address;
        private string _error;

        public DataLoggingRecordViewModel(int index, string address, IEnumerable<BasePlcObject> projectObjects)
        {
            Index = index;
            // Null becomes empty here, but unlike the setter the constructor does not trim.
            _address = address ?? string.Empty;
            _projectObjects = projectObjects;
        }

        public int Index { get; private set; }

        public string Address
        {
            get { return _address; }
            set
            {
                // Null becomes empty and spaces are cut, so a blank entry counts as unused. Symbol
                // and Comment follow the address, which is why their changes are raised too.
                _address = (value ?? string.Empty).Trim();
                OnPropertyChanged("Address");
                OnPropertyChanged("Symbol");
                OnPropertyChanged("Comment");
            }
        }

        public BasePlcObject PlcObject
        {
            // Searched afresh on each read, ignoring case; the first object with that address
            // wins, and the result is null when the address is blank or not found.
            get { return _address.Length == 0 ? null : _projectObjects.FirstOrDefault(o => string.Equals(o.Address, _address, StringComparison.OrdinalIgnoreCase)); }
        }

        public string Symbol
        {
            get { return PlcObject == null ? string.Empty : PlcObject.Symbol; }
        }

        public string Comment
        {
            get { return PlcObject == null ? string.Empty : PlcObject.Comment; }
        }

        /// <summary>The fault found by the last check of the grid, or null.</summary>
        public string Error
        {
            get { return _error; }
            internal set
            {
                _error = value;
                OnPropertyChanged("Error");
                // Raising Address makes bound views query the indexer again, so the new fault
                // shows on that cell.
                OnPropertyChanged("Address");
            }
        }

        public string this[string columnName]
        {
            get { return columnName == "Address" ? _error : null; }
        }
    }
}
