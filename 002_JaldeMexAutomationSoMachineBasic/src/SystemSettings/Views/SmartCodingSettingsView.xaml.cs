namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings.Views
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for SmartCodingSettingsView.xaml
    /// </summary>
    public partial class SmartCodingSettingsView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SmartCodingSettingsView" /> class.
        /// </summary>
        public SmartCodingSettingsView()
        {
            // Loads the markup only; this view has no logic in code.
            InitializeComponent();
        }
    }
}
