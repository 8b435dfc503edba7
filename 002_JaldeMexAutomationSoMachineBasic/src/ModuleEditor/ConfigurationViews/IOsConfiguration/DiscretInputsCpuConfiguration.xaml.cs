namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// The embedded discrete inputs of the controller.
    /// </summary>
    public partial class DiscretInputsCpuConfiguration
    {
        public DiscretInputsCpuConfiguration()
        {
            InitializeComponent();
        }
    }
}
