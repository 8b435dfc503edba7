/*
 * Holds the name and items of a watch list; renaming raises PropertyChanged every time, even for
 * the same name.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// A named list of watched addresses.
    /// </summary>
    public class WatchListEntity : EntityId, INotifyPropertyChanged
    {
        private string _name;

        public WatchListEntity()
        {
            // Items is created once here and has a private setter, so it is never null and only
            // its contents change, reported by the collection's own events.
            Items = new ObservableCollection<WatchListItemEntity>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                var handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Name"));
                }
            }
        }

        public ObservableCollection<WatchListItemEntity> Items { get; private set; }
    }
}
