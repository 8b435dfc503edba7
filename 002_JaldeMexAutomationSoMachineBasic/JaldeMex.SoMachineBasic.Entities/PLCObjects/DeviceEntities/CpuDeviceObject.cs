using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// The controller: its embedded I/O, high-speed counters and network ports.
    /// </summary>
    public class CpuDeviceObject : DeviceObject
    {
        public CpuDeviceObject()
        {
            HighSpeedCounters = new ObservableCollection<HighSpeedCounter>();
            FastCounters = new ObservableCollection<FastCounter>();
        }

        public ObservableCollection<HighSpeedCounter> HighSpeedCounters { get; private set; }

        /// <summary>
        /// The fast counters %FCi, one on the counting input of each high-speed counter.
        /// </summary>
        public ObservableCollection<FastCounter> FastCounters { get; private set; }

        /// <summary>
        /// How many cartridges the controller takes.
        /// </summary>
        public int MaxCartridge { get; set; }

        /// <summary>
        /// The Ethernet port; null when the controller has none.
        /// </summary>
        private EthernetEntity _ethernetConfiguration;

        public EthernetEntity EthernetConfiguration
        {
            get { return _ethernetConfiguration; }
            set
            {
                _ethernetConfiguration = value;
                OnPropertyChanged("EthernetConfiguration");
            }
        }
    }
}
