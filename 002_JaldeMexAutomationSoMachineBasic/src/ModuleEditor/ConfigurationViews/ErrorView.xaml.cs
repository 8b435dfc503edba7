using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews
{
    /// <summary>
    /// The code behind of the error view.
    /// </summary>
    public partial class ErrorView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrorView()
        {
            // The error list binds to the DataContext supplied by its host.
            InitializeComponent();
        }
        #endregion
    }
}
