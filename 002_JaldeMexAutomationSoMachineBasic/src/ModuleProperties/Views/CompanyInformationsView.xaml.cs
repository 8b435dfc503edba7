/*
 * Code-behind that only loads the XAML for the company information view.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Views
{
    public partial class CompanyInformationsView
    {
        public CompanyInformationsView()
        {
            InitializeComponent();
        }
    }
}
