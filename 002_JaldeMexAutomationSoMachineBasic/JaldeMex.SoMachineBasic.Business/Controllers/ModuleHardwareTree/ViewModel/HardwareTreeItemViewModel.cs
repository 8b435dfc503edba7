/*
 * Represents one node of the hardware tree. Name, IsSelected and IsInEditMode raise
 * PropertyChanged for binding, while the type, device wrapper, port number and entity are fixed at
 * construction. Children holds the sub-nodes. The tree controller reads Type to enable commands,
 * and renaming switches IsInEditMode and writes Name.
 */
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel
{
    /// <summary>
    /// A node of the hardware tree.
    /// </summary>
    public class HardwareTreeItemViewModel : ViewModelBase
    {
        private string _name;
        private bool _isSelected;
        private bool _isInEditMode;

        public HardwareTreeItemViewModel(string name, ModuleHardwareTreeItemType type, DeviceObject device, int portNumber = 0, object entity = null)
        {
            // Name is set through its setter, so a notification is raised even during
            // construction.
            Name = name;
            Type = type;
            // Each node wraps its device in a new HardwareDeviceViewModel, even when another node
            // wraps the same device.
            HardwareDeviceViewModel = new HardwareDeviceViewModel(device);
            // By default, nodes that are not ports get port number 0 and a null entity.
            PortNumber = portNumber;
            Entity = entity;
            Children = new ObservableCollection<HardwareTreeItemViewModel>();
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public ModuleHardwareTreeItemType Type { get; private set; }

        public HardwareDeviceViewModel HardwareDeviceViewModel { get; private set; }

        public int PortNumber { get; private set; }

        /// <summary>
        /// The serial line or Modbus entity a port node stands for.
        /// </summary>
        public object Entity { get; private set; }

        /// <summary>
        /// The scanned device a device node stands for.
        /// </summary>
        public SerialLineIoScannerDeviceEntity SelectedModbusIOScannerDevice { get; set; }

        public ObservableCollection<HardwareTreeItemViewModel> Children { get; private set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                _isInEditMode = value;
                OnPropertyChanged("IsInEditMode");
            }
        }
    }
}
