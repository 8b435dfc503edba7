using System;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Report
{
    /// <summary>
    /// Represents the event for the subreport activation changed
    /// </summary>
    internal class SubReportActivationChangedEvent : CompositePresentationEvent<SubReportActivationChangedEventArgs>
    { }

    /// <summary>
    /// Represents the event args of the subreport activation changed
    /// </summary>
    public class SubReportActivationChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the Guid.
        /// </summary>
        public Guid Id { get; set; }

        /// <summary>
        /// Gets or sets the IsActivated.
        /// </summary>
        public bool IsActivated { get; set; }
    }
}
