using System.ComponentModel;
using System.Globalization;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{

    /// <summary>
    /// The application-wide settings and state shared by the modules.
    /// </summary>
    public class ApplicationContext : IApplicationContext
    {
        private bool _areMonitoredValuesInHexadecimal;

        public event PropertyChangedEventHandler PropertyChanged;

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
        public bool IsLocked { get; set; }

        /// <summary>
        /// True while the application is connected to a controller.
        /// </summary>
        public bool IsConnected { get; set; }

        public bool CanEditConfiguration
        {
            get { return !IsLocked; }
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
