namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// The viewport monitor of one rung: the visible ladder rows, or the visible IL pixel range.
    /// </summary>
    public interface ILadderIlViewportMonitor : IViewportMonitor
    {
        int FirstLadderCellDisplayed { get; }

        int LastLadderCellDisplayed { get; }

        /// <summary>
        /// Scrolls by half a ladder cell, or a whole one when particularCell is set.
        /// </summary>
        void ChangeLadderCell(bool up, bool particularCell = false);
    }
}
