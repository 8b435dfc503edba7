namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// The settings of the serial link to an HMI panel.
    /// </summary>
    public partial class SerialLineDisplayConfiguration
    {
        public SerialLineDisplayConfiguration()
        {
            InitializeComponent();
        }
    }
}
