namespace JaldeMex.Automation.SoMachineBasic.Business.Resources.Display.Label
{
    /// <summary>
    /// The keys of the built-in labels that page buttons show.
    /// </summary>
    public static class Library
    {
        public static string AlarmVisuButton
        {
            get { return "LBL_ALARM"; }
        }
    }
}
