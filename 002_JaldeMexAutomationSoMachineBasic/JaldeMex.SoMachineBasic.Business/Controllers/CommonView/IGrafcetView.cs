using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView
{
    /// <summary>
    /// The view of a Grafcet chart as its controller sees it.
    /// </summary>
    public interface IGrafcetView
    {
        /// <summary>
        /// Raised with the mouse position, in chart coordinates, when it moves over the chart.
        /// </summary>
        event EventHandler<MousePointEventArgs> MouseMoved;

        /// <summary>
        /// True when the view only renders the chart for a report (no editing, no POU editors).
        /// </summary>
        bool DoExport { get; }

        IList<IGrafcetElement> GetSelectedElements();

        /// <summary>
        /// Asks whether the chart may be widened to the given column count to convert it.
        /// </summary>
        bool ConfirmIncreaseColumnCountForConversion(int minColumn);
    }
}
