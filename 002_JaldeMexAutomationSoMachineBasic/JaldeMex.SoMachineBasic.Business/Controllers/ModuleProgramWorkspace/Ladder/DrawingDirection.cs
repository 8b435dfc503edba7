namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// The way a drawing stroke moves from one ladder cell to the next (No: it stays in the cell;
    /// None: no stroke started). Top and Bottom name the sides of a cell a stroke enters.
    /// </summary>
    public enum DrawingDirection
    {
        None,
        No,
        Left,
        Right,
        Up,
        Down,
        Top,
        Bottom
    }
}
