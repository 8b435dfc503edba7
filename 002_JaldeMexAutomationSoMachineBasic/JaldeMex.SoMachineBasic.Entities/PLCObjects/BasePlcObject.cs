using System.Collections.Generic;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{

    /// <summary>
    /// An object of the PLC memory or program, known by its address (%M0, %TM1, ...).
    /// </summary>
    public class BasePlcObject : INotifyPropertyChanged
    {
        private string _address;
        private readonly List<string> _usages = new List<string>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The program elements (rungs, blocks, counters) that use this object.
        /// </summary>
        public List<string> Usages
        {
            get { return _usages; }
        }

        public string Address
        {
            get { return _address; }
            set
            {
                _address = value;
                OnPropertyChanged("Address");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
