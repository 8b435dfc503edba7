namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// The serial line settings of the selected port (its presenter is the data context).
    /// </summary>
    public partial class SerialLineConfiguration
    {
        public SerialLineConfiguration()
        {
            InitializeComponent();
        }
    }
}
