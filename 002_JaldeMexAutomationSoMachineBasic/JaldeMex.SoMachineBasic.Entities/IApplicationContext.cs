using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{

    public interface IApplicationContext : INotifyPropertyChanged
    {
        bool AreMonitoredValuesInHexadecimal { get; }
    }
}
