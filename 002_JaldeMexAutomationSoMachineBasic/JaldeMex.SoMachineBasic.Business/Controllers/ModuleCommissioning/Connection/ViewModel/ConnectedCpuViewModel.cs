using System;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel
{
    /// <summary>
    /// A controller found on a link (USB, Ethernet or modem), as listed for connection.
    /// </summary>
    public class ConnectedCpuViewModel : ViewModelBase
    {
        private string _name;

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
        /// Commercial reference of the controller.
        /// </summary>
        public string Reference { get; set; }

        public Version FirmwareVersion { get; set; }
    }
}
