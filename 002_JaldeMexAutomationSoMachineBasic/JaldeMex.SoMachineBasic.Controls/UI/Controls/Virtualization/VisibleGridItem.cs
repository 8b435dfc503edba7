namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// The visible part of an item of a virtualizing grid, in offsets from the item's own start.
    /// </summary>
    public class VisibleGridItem
    {
        public VisibleGridItem(object dataItem, double startOffset, double endOffset)
        {
            DataItem = dataItem;
            StartOffset = startOffset;
            EndOffset = endOffset;
        }

        public object DataItem { get; private set; }

        public double StartOffset { get; private set; }

        public double EndOffset { get; private set; }
    }
}
