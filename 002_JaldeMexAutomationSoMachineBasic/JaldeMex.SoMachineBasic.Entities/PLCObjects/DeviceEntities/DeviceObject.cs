using System.Collections.ObjectModel;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// A device of the hardware configuration (controller, expansion module or cartridge) with
    /// its embedded I/O.
    /// </summary>
    public class DeviceObject : INotifyPropertyChanged
    {
        private string _reference;
        private string _name;
        private TechnicalConfiguration _technicalConfiguration = new TechnicalConfiguration();

        public DeviceObject()
        {
            DigitalInputs = new ObservableCollection<DigitalInput>();
            DigitalOutputs = new ObservableCollection<DigitalOutput>();
            AnalogInputs = new ObservableCollection<AnalogInput>();
            AnalogOutputs = new ObservableCollection<AnalogOutput>();
            PulseTrainOutputs = new ObservableCollection<PulseTrainOutput>();
        }

        /// <summary>
        /// The catalogue reference of the device.
        /// </summary>
        public string Reference
        {
            get { return _reference; }
            set
            {
                _reference = value;
                OnPropertyChanged("Reference");
            }
        }

        public TechnicalConfiguration TechnicalConfiguration
        {
            get { return _technicalConfiguration; }
            set
            {
                _technicalConfiguration = value;
                OnPropertyChanged("TechnicalConfiguration");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The name the user gives the device; the hardware view shows it.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Position of the device on the I/O bus: 0 for the controller, 1.. for the expansions.
        /// </summary>
        public int Index { get; set; }

        /// <summary>
        /// The serial line the device adds to the controller, if any.
        /// </summary>
        public SerialLineEntity AdditionalSerialLineConfiguration { get; set; }

        public ObservableCollection<DigitalInput> DigitalInputs { get; private set; }

        public ObservableCollection<DigitalOutput> DigitalOutputs { get; private set; }

        public ObservableCollection<AnalogInput> AnalogInputs { get; private set; }

        public ObservableCollection<AnalogOutput> AnalogOutputs { get; private set; }

        /// <summary>
        /// The pulse generators of the device (embedded in a controller, or of a cartridge).
        /// </summary>
        public ObservableCollection<PulseTrainOutput> PulseTrainOutputs { get; private set; }
    }
}
