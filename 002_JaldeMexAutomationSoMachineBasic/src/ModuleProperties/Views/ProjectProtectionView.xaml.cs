/*
 * Code-behind that only loads the XAML for the project protection view.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Views
{
    public partial class ProjectProtectionView
    {
        public ProjectProtectionView()
        {
            InitializeComponent();
        }
    }
}
