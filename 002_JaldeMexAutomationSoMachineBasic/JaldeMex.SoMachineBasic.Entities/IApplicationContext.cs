using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{

    public interface IApplicationContext : INotifyPropertyChanged
    {
        bool AreMonitoredValuesInHexadecimal { get; set; }

        bool IsRunning { get; set; }

        bool IsLocked { get; set; }

        bool IsConnected { get; set; }

        bool CanEditConfiguration { get; }
    }
}
