/*
 * Code-behind that only loads the XAML for the project information view.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Views
{
    public partial class ProjectInformationsView
    {
        public ProjectInformationsView()
        {
            InitializeComponent();
        }
    }
}
