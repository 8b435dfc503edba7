namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile
{
    /// <summary>
    /// A saved action of the display: what a button of a page does.
    /// </summary>
    public class KP_Action
    {
        public string Button { get; set; }

        public string Action { get; set; }

        public string Destination { get; set; }

        public KP_Action Clone()
        {
            return (KP_Action)MemberwiseClone();
        }
    }
}
