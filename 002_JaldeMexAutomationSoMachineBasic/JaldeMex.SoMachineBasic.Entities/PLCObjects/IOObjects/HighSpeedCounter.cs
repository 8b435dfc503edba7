using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects
{
    /// <summary>
    /// A high-speed counter of the controller; counter n counts on input n (and n + 1 in dual phase).
    /// </summary>
    public class HighSpeedCounter : IoObject
    {
        public HscViewModelTypeEnum Type { get; set; }

        public int Preset { get; set; }

        private readonly ObservableCollection<Threshold> _thresholds = new ObservableCollection<Threshold>();

        public ObservableCollection<Threshold> Thresholds
        {
            get { return _thresholds; }
        }
    }
}
