namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// The Ethernet settings of the controller.
    /// </summary>
    public partial class EthernetConfiguration
    {
        public EthernetConfiguration()
        {
            InitializeComponent();
        }
    }
}
