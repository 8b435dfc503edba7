using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{

    /// <summary>
    /// An object of the PLC memory or program, known by its address (%M0, %TM1, ...).
    /// </summary>
    public class BasePlcObject : INotifyPropertyChanged
    {
        private string _address;

        public event PropertyChangedEventHandler PropertyChanged;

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
