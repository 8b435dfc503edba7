namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls.Toolbars
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for GrafcetEditorToolbar.xaml
    /// </summary>
    public partial class GrafcetEditorToolbar : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GrafcetEditorToolbar"/> class.
        /// </summary>
        public GrafcetEditorToolbar()
        {
            // Loads the palette defined in the XAML; this control adds no code of its own.
            this.InitializeComponent();
        }
    }
}
