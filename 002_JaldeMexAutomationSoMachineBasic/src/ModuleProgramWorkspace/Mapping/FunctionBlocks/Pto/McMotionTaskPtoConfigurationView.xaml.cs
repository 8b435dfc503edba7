/*
 * Loads the markup and runs the shared grid setup, with no column resize step.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    using System.Diagnostics.CodeAnalysis;
    
    /// <summary>
    /// Interaction logic for McMotionTaskPtoConfigurationView.xaml
    /// </summary>
    public partial class McMotionTaskPtoConfigurationView
    {
        public McMotionTaskPtoConfigurationView()
        {
            // This must come first, because it creates the dataGrid used on the next line.
            this.InitializeComponent();
            this.InitializeDataGrid(this.dataGrid);
        }
    }
}
