namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// A subroutine run when an event (an input edge or a counter threshold) occurs.
    /// </summary>
    public class EventPou : Subroutine
    {
        /// <summary>
        /// The address of the event source, such as %I0.2 or %HSC0.TH1.
        /// </summary>
        public string EventAddress { get; set; }
    }
}
