using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program
{
    public class VirtualizingGridBringIntoViewArgs : EventArgs
    {
        /// <summary>
        /// This is an offset inside the grid; the code gives it no unit or origin.
        /// </summary>
        public double LocalOffset
        {
            get; 
            private set;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VirtualizingGridBringIntoViewArgs"/> class.
        /// </summary>
        /// <param name="localOffset">The local offset.</param>
        public VirtualizingGridBringIntoViewArgs(double localOffset)
        {
            // The value is set only here, so the args cannot change after publishing.
            LocalOffset = localOffset;
        }
    }
}
