using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    /// <summary>
    /// The choice of the language of a new POU, bound to a LanguageSelectorViewModel.
    /// </summary>
    public partial class LanguageSelector : UserControl
    {
        public LanguageSelector()
        {
            InitializeComponent();
        }
    }
}
