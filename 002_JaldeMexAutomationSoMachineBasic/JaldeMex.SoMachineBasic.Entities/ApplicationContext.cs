using System;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{

    /// <summary>
    /// The application-wide settings and state shared by the modules.
    /// </summary>
    public class ApplicationContext : IApplicationContext
    {
        private bool _areMonitoredValuesInHexadecimal;

        private bool _isConnected;
        private bool _operationInProgress;
        private MessageLevel _globalPropertiesStatus = MessageLevel.NoMessage;

        public event PropertyChangedEventHandler PropertyChanged;

        public event EventHandler<GlobalPropertiesStatusEventArgs> GlobalPropertiesStatusChanged;

        public event EventHandler<ProgramStatusEventArgs> ProgramStatusChanged;

        private MessageLevel _programStatus = MessageLevel.NoMessage;

        public MessageLevel ProgramStatus
        {
            get { return _programStatus; }
            set
            {
                if (_programStatus != value)
                {
                    _programStatus = value;
                    OnPropertyChanged("ProgramStatus");
                    var handler = ProgramStatusChanged;
                    if (handler != null)
                    {
                        handler(this, new ProgramStatusEventArgs(value));
                    }
                }
            }
        }

        /// <summary>
        /// True while a controller is connected.
        /// </summary>
        public bool IsConnected
        {
            get { return _isConnected; }
            set
            {
                _isConnected = value;
                OnPropertyChanged("IsConnected");
                OnPropertyChanged("ConnectedAndSync");
            }
        }

        private bool _isSyncWithPlc;
        private readonly System.Collections.Generic.HashSet<Guid> _tracedWatchLists = new System.Collections.Generic.HashSet<Guid>();

        public bool IsSyncWithPlc
        {
            get { return _isSyncWithPlc; }
            set
            {
                _isSyncWithPlc = value;
                OnPropertyChanged("IsSyncWithPlc");
                OnPropertyChanged("ConnectedAndSync");
            }
        }

        public bool ConnectedAndSync
        {
            get { return IsConnected && IsSyncWithPlc; }
        }

        public bool CanAddWatchListTracing(Guid watchListId)
        {
            return !_tracedWatchLists.Contains(watchListId);
        }

        public void AddWatchListTracing(Guid watchListId)
        {
            _tracedWatchLists.Add(watchListId);
            OnPropertyChanged("IsTracing");
        }

        public void RemoveWatchListTracing(Guid watchListId)
        {
            _tracedWatchLists.Remove(watchListId);
            OnPropertyChanged("IsTracing");
        }

        /// <summary>
        /// True while a watch list is traced.
        /// </summary>
        public bool IsTracing
        {
            get { return _tracedWatchLists.Count > 0; }
        }

        /// <summary>
        /// True while the simulator stands for the controller.
        /// </summary>
        public bool IsSimuLaunched { get; set; }

        /// <summary>
        /// True while a long operation with the controller (download, backup...) runs.
        /// </summary>
        public bool OperationInProgress
        {
            get { return _operationInProgress; }
            set
            {
                _operationInProgress = value;
                OnPropertyChanged("OperationInProgress");
                OnPropertyChanged("CanEditMetadataObject");
            }
        }

        /// <summary>
        /// Worst state of the project and application protection settings.
        /// </summary>
        public MessageLevel GlobalPropertiesStatus
        {
            get { return _globalPropertiesStatus; }
            set
            {
                if (_globalPropertiesStatus != value)
                {
                    _globalPropertiesStatus = value;
                    var handler = GlobalPropertiesStatusChanged;
                    if (handler != null)
                    {
                        handler(this, new GlobalPropertiesStatusEventArgs(value));
                    }
                }
            }
        }

        public bool AreMonitoredValuesInHexadecimal
        {
            get { return _areMonitoredValuesInHexadecimal; }
            set
            {
                _areMonitoredValuesInHexadecimal = value;
                OnPropertyChanged("AreMonitoredValuesInHexadecimal");
            }
        }

        /// <summary>
        /// True while the PLC runs the program.
        /// </summary>
        public bool IsRunning { get; set; }

        /// <summary>
        /// True while the project is protected against changes.
        /// </summary>
        public bool IsLocked
        {
            get { return _isLocked; }
            set
            {
                _isLocked = value;
                OnPropertyChanged("IsLocked");
                OnPropertyChanged("CanEditMetadataObject");
            }
        }

        private bool _isLocked;

        /// <summary>
        /// Names and comments may be edited while the project is not locked and no PLC operation runs.
        /// </summary>
        public bool CanEditMetadataObject
        {
            get { return !IsLocked && !OperationInProgress; }
        }

        public bool CanEditConfiguration
        {
            get { return !IsLocked; }
        }

        /// <summary>
        /// The program and the display may be edited while the project is not locked and no PLC
        /// operation is running.
        /// </summary>
        public bool CanEditProgram
        {
            get { return !IsLocked && !OperationInProgress; }
        }

        private JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.DeviceMessageLevel _displayStatus;

        public event EventHandler<DisplayStatusEventArgs> DisplayStatusChanged;

        /// <summary>
        /// Worst message level of the display application; a change is announced to the display tree.
        /// </summary>
        public JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.DeviceMessageLevel DisplayStatus
        {
            get { return _displayStatus; }
            set
            {
                if (_displayStatus == value)
                {
                    return;
                }
                _displayStatus = value;
                OnPropertyChanged("DisplayStatus");
                var handler = DisplayStatusChanged;
                if (handler != null)
                {
                    handler(this, new DisplayStatusEventArgs(value));
                }
            }
        }

        private CultureInfo _applicationCulture = CultureInfo.CurrentUICulture;

        public CultureInfo ApplicationCulture
        {
            get { return _applicationCulture; }
            set
            {
                _applicationCulture = value;
                OnPropertyChanged("ApplicationCulture");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
