/*
 * Code-behind that only loads the XAML for the application protection view.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Views
{
    public partial class ApplicationProtectionView
    {
        public ApplicationProtectionView()
        {
            InitializeComponent();

        }
    }
}
