using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// A named list of watched addresses.
    /// </summary>
    public class WatchListEntity : EntityId
    {
        public WatchListEntity()
        {
            Items = new ObservableCollection<WatchListItemEntity>();
        }

        public string Name { get; set; }

        public ObservableCollection<WatchListItemEntity> Items { get; private set; }
    }
}
