using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.CopyPaste
{
    /// <summary>
    /// Copies of watch lists on the clipboard, with copies of their watched objects.
    /// </summary>
    public class WatchListCopyPaste
    {
        public WatchListCopyPaste(IEnumerable<WatchListEntity> watchLists)
        {
            WatchLists = watchLists.Select(Copy).ToList();
        }

        public IList<WatchListEntity> WatchLists { get; private set; }

        /// <summary>
        /// A copy with a new identity, for copy and for each paste.
        /// </summary>
        public static WatchListEntity Copy(WatchListEntity watchList)
        {
            var copy = new WatchListEntity { Name = watchList.Name };
            foreach (var item in watchList.Items)
            {
                copy.Items.Add(new WatchListItemEntity { Address = item.Address, Symbol = item.Symbol });
            }
            return copy;
        }
    }
}
