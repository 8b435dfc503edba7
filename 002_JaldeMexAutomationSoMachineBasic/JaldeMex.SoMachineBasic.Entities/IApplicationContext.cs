using System.ComponentModel;
using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{

    public interface IApplicationContext : INotifyPropertyChanged
    {
        bool AreMonitoredValuesInHexadecimal { get; set; }

        bool IsRunning { get; set; }

        bool IsLocked { get; set; }

        bool IsConnected { get; set; }

        bool CanEditConfiguration { get; }

        /// <summary>
        /// The culture the application shows numbers, dates and texts in.
        /// </summary>
        CultureInfo ApplicationCulture { get; set; }
    }
}
