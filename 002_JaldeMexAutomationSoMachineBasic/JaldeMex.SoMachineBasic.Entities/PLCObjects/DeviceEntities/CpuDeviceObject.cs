using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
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

        /// <summary>
        /// Takes the state of another controller (a replacing one), keeping this object and its
        /// lists, which the views and the registry hold; the changed properties are announced.
        /// </summary>
        public void TakeFrom(CpuDeviceObject cpu)
        {
            Name = cpu.Name;
            Index = cpu.Index;
            MaxCartridge = cpu.MaxCartridge;
            AdditionalSerialLineConfiguration = cpu.AdditionalSerialLineConfiguration;
            Refill(DigitalInputs, cpu.DigitalInputs);
            Refill(DigitalOutputs, cpu.DigitalOutputs);
            Refill(AnalogInputs, cpu.AnalogInputs);
            Refill(AnalogOutputs, cpu.AnalogOutputs);
            Refill(PulseTrainOutputs, cpu.PulseTrainOutputs);
            Refill(HighSpeedCounters, cpu.HighSpeedCounters);
            Refill(FastCounters, cpu.FastCounters);
            TechnicalConfiguration = cpu.TechnicalConfiguration;
            EthernetConfiguration = cpu.EthernetConfiguration;
            Reference = cpu.Reference;
        }

        /// <summary>
        /// Puts the items of another list in place of those of a list.
        /// </summary>
        private static void Refill<T>(ObservableCollection<T> target, IEnumerable<T> items)
        {
            target.Clear();
            foreach (var item in items.ToList())
            {
                target.Add(item);
            }
        }
    }
}
