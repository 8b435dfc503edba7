/*
 * Code-behind for the watchlist import control; its constructor only calls the base constructor
 * and loads the XAML content.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// Interaction logic for ImportWatchlistView.xaml
    /// </summary>
    public partial class ImportWatchlistView : UserControl
    {
        public ImportWatchlistView(Window owner) :base()
        {
            InitializeComponent();
        }
    }
}
