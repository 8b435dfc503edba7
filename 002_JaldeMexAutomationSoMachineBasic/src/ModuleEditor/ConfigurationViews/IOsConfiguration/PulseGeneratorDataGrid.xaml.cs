namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// The pulse generators of the controller.
    /// </summary>
    public partial class PulseGeneratorDataGrid
    {
        public PulseGeneratorDataGrid()
        {
            InitializeComponent();
        }
    }
}
