namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Display
{
    /// <summary>
    /// The screen of the remote graphic display, in pixels.
    /// </summary>
    public static class DisplaySettings
    {
        public static int DisplayWidth
        {
            get { return 128; }
        }

        public static int DisplayHeight
        {
            get { return 64; }
        }
    }
}
