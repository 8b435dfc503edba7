namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// The power consumption of the configuration.
    /// </summary>
    public partial class ConsumptionInformation
    {
        public ConsumptionInformation()
        {
            InitializeComponent();
        }
    }
}
