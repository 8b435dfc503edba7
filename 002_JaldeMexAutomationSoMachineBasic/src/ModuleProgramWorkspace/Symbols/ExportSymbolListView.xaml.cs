using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Symbols
{
    /// <summary>
    /// The content of the symbol export popup: the folder and name of the CSV file to write.
    /// </summary>
    public partial class ExportSymbolListView : UserControl
    {
        /// <summary>
        /// The popup window is accepted but not used: the commands close it through the presenter.
        /// </summary>
        public ExportSymbolListView(Window owner)
        {
            InitializeComponent();
        }
    }
}
