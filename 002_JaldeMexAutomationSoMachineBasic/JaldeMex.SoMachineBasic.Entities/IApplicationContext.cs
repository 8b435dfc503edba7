using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{

    public interface IApplicationContext : INotifyPropertyChanged
    {
        bool AreMonitoredValuesInHexadecimal { get; set; }

        bool IsRunning { get; set; }

        bool IsLocked { get; set; }

        bool IsConnected { get; set; }

        /// <summary>Connected to a controller that holds the project's application: online values may be forced and written.</summary>
        bool ConnectedAndSync { get; }

        bool CanEditConfiguration { get; }

        bool CanEditProgram { get; }

        /// <summary>
        /// Names and comments of program objects may be edited; changes are announced by PropertyChanged.
        /// </summary>
        bool CanEditMetadataObject { get; }

        JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.DeviceMessageLevel DisplayStatus { get; set; }

        event EventHandler<DisplayStatusEventArgs> DisplayStatusChanged;

        bool IsSimuLaunched { get; set; }

        /// <summary>
        /// True while the controller holds the application of the open project.
        /// </summary>
        bool IsSyncWithPlc { get; set; }

        /// <summary>
        /// A watch list may be traced once at a time.
        /// </summary>
        bool CanAddWatchListTracing(Guid watchListId);

        void AddWatchListTracing(Guid watchListId);

        void RemoveWatchListTracing(Guid watchListId);

        /// <summary>
        /// True while a watch list is traced; changes are announced by PropertyChanged.
        /// </summary>
        bool IsTracing { get; }

        bool OperationInProgress { get; set; }

        MessageLevel GlobalPropertiesStatus { get; set; }

        event EventHandler<GlobalPropertiesStatusEventArgs> GlobalPropertiesStatusChanged;

        /// <summary>
        /// The worst message level of the last program check; raises ProgramStatusChanged when it changes.
        /// </summary>
        MessageLevel ProgramStatus { get; set; }

        event EventHandler<ProgramStatusEventArgs> ProgramStatusChanged;
        /// <summary>
        /// The culture the application shows numbers, dates and texts in.
        /// </summary>
        CultureInfo ApplicationCulture { get; set; }
    }
}
