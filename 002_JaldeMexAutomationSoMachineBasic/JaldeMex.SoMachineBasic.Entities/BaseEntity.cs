using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// An entity known by its identifier that tells its listeners when a property changes.
    /// </summary>
    public abstract class BaseEntity : EntityId, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Drops every listener, e.g. from a memberwise copy.
        /// </summary>
        protected void ClearPropertyChangedListeners()
        {
            PropertyChanged = null;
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
