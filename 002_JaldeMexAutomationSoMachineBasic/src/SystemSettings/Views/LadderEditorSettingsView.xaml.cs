namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings.Views
{
    using Microsoft.Practices.ServiceLocation;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Controls;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

    /// <summary>
    /// Interaction logic for LadderEditorSettingsView.xaml
    /// </summary>
    public partial class LadderEditorSettingsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LadderEditorSettingsView" /> class.
        /// </summary>
        public LadderEditorSettingsView()
        {
            // Loads the markup, including the shortcutsControl item list; the view has no other
            // setup in code.
            InitializeComponent();
        }
    }
}
