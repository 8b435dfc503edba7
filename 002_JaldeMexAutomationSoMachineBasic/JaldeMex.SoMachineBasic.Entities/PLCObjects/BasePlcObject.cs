using System.Collections.Generic;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{

    /// <summary>
    /// An object of the PLC memory or program, known by its address (%M0, %TM1, ...).
    /// </summary>
    public class BasePlcObject : BaseEntity
    {
        private string _address;
        private readonly List<string> _usages = new List<string>();
        private int _index;
        private bool _isAllocated;
        private string _symbol;
        private string _comment;
        private string _value = string.Empty;

        /// <summary>
        /// The program elements (rungs, blocks, counters) that use this object.
        /// </summary>
        public List<string> Usages
        {
            get { return _usages; }
        }

        /// <summary>
        /// Occurs when a value given to the object (e.g. typed to be written) has been checked.
        /// </summary>
        public event System.EventHandler<Events.ValueStatusEventArgs> ValueStatusChanged;

        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                OnPropertyChanged("Address");
            }
        }

        /// <summary>
        /// The number of the object in its kind (5 for %TM5).
        /// </summary>
        public int Index
        {
            get { return _index; }
            protected set
            {
                _index = value;
                OnPropertyChanged("Index");
            }
        }

        /// <summary>
        /// True when the object lies inside the memory the program reserves for its kind.
        /// </summary>
        public bool IsAllocated
        {
            get { return _isAllocated; }
            set
            {
                if (_isAllocated != value)
                {
                    _isAllocated = value;
                    OnPropertyChanged("IsAllocated");
                }
            }
        }

        public string Symbol
        {
            get { return _symbol; }
            set
            {
                _symbol = value;
                OnPropertyChanged("Symbol");
            }
        }

        public string Comment
        {
            get { return _comment; }
            set
            {
                _comment = value;
                OnPropertyChanged("Comment");
            }
        }

        /// <summary>
        /// True while the object keeps its default state: no symbol, no comment and no value of
        /// its own, so nothing of it needs saving.
        /// </summary>
        public virtual bool IsObjectByDefault()
        {
            return string.IsNullOrEmpty(Symbol) && string.IsNullOrEmpty(Comment);
        }

        /// <summary>
        /// Reports a value given to the object and whether it suits the object.
        /// </summary>
        public void ReportValueStatus(string value, bool isValid)
        {
            var handler = ValueStatusChanged;
            if (handler != null)
            {
                handler(this, new Events.ValueStatusEventArgs(value, isValid));
            }
        }

        /// <summary>
        /// The last value read from or written to the controller, as text; empty while none.
        /// </summary>
        public virtual string Value
        {
            get { return _value; }
            set
            {
                _value = value ?? string.Empty;
                OnPropertyChanged("Value");
            }
        }
    }
}
