/*
 * Code-behind that only loads the XAML for the user information view.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties.Views
{
    public partial class UserInformationsView
    {
        public UserInformationsView()
        {
            InitializeComponent();
        }
    }
}
