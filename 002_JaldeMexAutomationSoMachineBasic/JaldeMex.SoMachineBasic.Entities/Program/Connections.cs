using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The sides of a ladder cell that are wired to its neighbours. Top joins the cell's left
    /// edge to the row above, Bottom to the row below.
    /// </summary>
    [Flags]
    public enum Connections
    {
        None = 0,
        Left = 1,
        Right = 2,
        Top = 4,
        Bottom = 8,
        LeftConnected = Left,
        RightConnected = Right,
        UpperConnected = Top,
        LowerConnected = Bottom,
        VerticalUpConnection = Top,
        LeftRight = Left | Right,
        HorizontalConnection = LeftRight,
        UpDown = Top | Bottom,
        UpLeft = Top | Left,
        UpRight = Top | Right,
        UpLeftRight = Top | Left | Right,
        DownLeft = Bottom | Left,
        DownRight = Bottom | Right,
        DownLeftRight = Bottom | Left | Right,
        UpDownLeft = Top | Bottom | Left,
        UpDownRight = Top | Bottom | Right,
        UpDownLeftRight = Top | Bottom | Left | Right
    }
}
