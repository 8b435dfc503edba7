namespace JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization
{
    /// <summary>
    /// What a virtualizing grid shows: the rungs of an IL/Ladder POU, or the lines of an IL rung.
    /// </summary>
    public enum VirtualizableElement
    {
        ILLadder,
        ILGraphicalLadder
    }
}
