namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// The EtherNet/IP adapter settings of the controller.
    /// </summary>
    public partial class EthernetIpConfiguration
    {
        public EthernetIpConfiguration()
        {
            InitializeComponent();
        }
    }
}
