/*
 * Keeps a separate copy of a modem's phone number, baud rate and initialization string and leaves
 * the modem view model untouched until Apply. Apply copies the three values onto the modem and
 * sends it through the shared polling service. Cancel reloads the copy from the modem, as the
 * constructor does.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection
{
    /// <summary>
    /// Edits a copy of a modem's line settings; Apply writes them to the modem and its controller,
    /// Cancel reverts.
    /// </summary>
    public class SerialLineConfigurationController : ViewModelBase
    {
        private readonly ModemCpuViewModel _modem;
        private string _phoneNumber;
        private int _baudRate;
        private string _initializationString;

        public SerialLineConfigurationController(ModemCpuViewModel modemCpuViewModel)
        {
            _modem = modemCpuViewModel;
            // Loads the copy through the property setters, so change notices are raised for all
            // three values at construction.
            Revert();
        }

        public string PhoneNumber
        {
            get { return _phoneNumber; }
            set
            {
                _phoneNumber = value;
                OnPropertyChanged("PhoneNumber");
            }
        }

        public int BaudRate
        {
            get { return _baudRate; }
            set
            {
                _baudRate = value;
                OnPropertyChanged("BaudRate");
            }
        }

        public string InitializationString
        {
            get { return _initializationString; }
            set
            {
                _initializationString = value;
                OnPropertyChanged("InitializationString");
            }
        }

        private bool IsModified
        {
            // Compares each field with the modem's value; strings are compared by value, so null
            // and an empty string count as different.
            get { return _phoneNumber != _modem.PhoneNumber || _baudRate != _modem.BaudRate || _initializationString != _modem.InitializationString; }
        }

        public bool ApplyAllCommandCanExcecute(object parameter)
        {
            // Apply needs a change, a phone number with at least one non-space character and a
            // positive baud rate; for example, a changed number with baud rate 0 keeps it
            // disabled.
            return IsModified && !string.IsNullOrWhiteSpace(_phoneNumber) && _baudRate > 0;
        }

        public void ApplyAllCommandExcecute(object parameter)
        {
            // The modem's properties are set before WriteModem runs, so the write carries the new
            // values, and IsModified is false again afterwards.
            _modem.PhoneNumber = _phoneNumber;
            _modem.BaudRate = _baudRate;
            _modem.InitializationString = _initializationString;
            Services.ConnectionPollingService.Instance.WriteModem(_modem);
        }

        public bool CancelAllCommandCanExcecute(object parameter)
        {
            return IsModified;
        }

        public void CancelAllCommandExecute(object parameter)
        {
            Revert();
        }

        private void Revert()
        {
            PhoneNumber = _modem.PhoneNumber;
            BaudRate = _modem.BaudRate;
            InitializationString = _modem.InitializationString;
        }
    }
}
