// Stands in for Xceed.Wpf.DataGrid's selection change event data, its SelectionInfo and its handler.
using System;
using System.Collections.Generic;

namespace Xceed.Wpf.DataGrid
{
    public delegate void DataGridSelectionChangedEventHandler(object sender, DataGridSelectionChangedEventArgs e);

    public class DataGridSelectionChangedEventArgs : EventArgs
    {
        public DataGridSelectionChangedEventArgs(IList<SelectionInfo> selectionInfos)
        {
            SelectionInfos = selectionInfos;
        }

        public IList<SelectionInfo> SelectionInfos { get; private set; }
    }

    /// <summary>
    /// Unlike Xceed's, this carries no DataGridContext or range lists, only the added and removed
    /// items.
    /// </summary>
    public class SelectionInfo
    {
        public SelectionInfo(IList<object> addedItems, IList<object> removedItems)
        {
            AddedItems = addedItems;
            RemovedItems = removedItems;
        }

        public IList<object> AddedItems { get; private set; }

        public IList<object> RemovedItems { get; private set; }
    }
}
