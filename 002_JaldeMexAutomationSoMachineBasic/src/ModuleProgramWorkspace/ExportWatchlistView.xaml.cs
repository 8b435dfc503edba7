/*
 * Code-behind for the watchlist export control; its constructor only loads the content defined in
 * XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// Interaction logic for ExportWatchlistView.xaml
    /// </summary>
    public partial class ExportWatchlistView : UserControl
    {
        public ExportWatchlistView(Window owner)
        {
            InitializeComponent();
        }
    }
}
