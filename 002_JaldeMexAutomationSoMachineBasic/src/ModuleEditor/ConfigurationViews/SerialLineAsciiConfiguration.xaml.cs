namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// The ASCII protocol settings of a serial line.
    /// </summary>
    public partial class SerialLineAsciiConfiguration
    {
        public SerialLineAsciiConfiguration()
        {
            InitializeComponent();
        }
    }
}
