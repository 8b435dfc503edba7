using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// The content of the symbol import popup: the CSV file to read.
    /// </summary>
    public partial class ImportSymbolListView : UserControl
    {
        /// <summary>
        /// The popup window is accepted but not used: the commands close it through the presenter.
        /// </summary>
        public ImportSymbolListView(Window owner)
        {
            InitializeComponent();
        }
    }
}
