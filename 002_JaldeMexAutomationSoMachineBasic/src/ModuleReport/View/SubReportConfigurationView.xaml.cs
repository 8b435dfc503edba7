/*
 * Code-behind for a view that only loads its XAML; its behavior comes from the markup and its data
 * context.
 */
using System.Windows.Controls;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.View
{
    /// <summary>
    /// Interaction logic for SubReportConfigurationView.xaml
    /// </summary>
    public partial class SubReportConfigurationView : UserControl
    {
        public SubReportConfigurationView()
        {
            InitializeComponent();
        }
    }
}
