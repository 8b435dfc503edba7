/*
 * Carries one mouse position as a WPF Point, fixed when the event data is created, so that event
 * handlers can receive it.
 */
using System;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet
{
    /// <summary>
    /// A mouse position in chart coordinates.
    /// </summary>
    public class MousePointEventArgs : EventArgs
    {
        public MousePointEventArgs(Point mousePoint)
        {
            MousePoint = mousePoint;
        }

        public Point MousePoint { get; private set; }
    }
}
