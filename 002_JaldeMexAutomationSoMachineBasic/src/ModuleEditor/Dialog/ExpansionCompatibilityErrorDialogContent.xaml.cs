using System.Collections.Generic;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Dialog
{
    /// <summary>
    /// Lists the expansion modules the controller does not accept.
    /// </summary>
    public partial class ExpansionCompatibilityErrorDialogContent : UserControl
    {
        public ExpansionCompatibilityErrorDialogContent(IEnumerable<string> uncompatibleExpansions)
        {
            InitializeComponent();
            ItemsList.ItemsSource = uncompatibleExpansions;
        }
    }
}
