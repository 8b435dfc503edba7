using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// A child element given a data item at an index of the grid's source.
    /// </summary>
    public class ChildAssignedEventArgs : ChildInOutEventArgs
    {
        public ChildAssignedEventArgs(FrameworkElement child, object dataItem, int index)
            : base(child)
        {
            DataItem = dataItem;
            Index = index;
        }

        public object DataItem { get; private set; }

        public int Index { get; private set; }
    }
}
