namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// The embedded discrete outputs of the controller.
    /// </summary>
    public partial class DiscretOutputsCpuConfiguration
    {
        public DiscretOutputsCpuConfiguration()
        {
            InitializeComponent();
        }
    }
}
