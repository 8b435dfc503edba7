using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ConfigurationBehavior
{
    /// <summary>
    /// This class is the code behind class for the masttask configuration screen.
    /// </summary>
    public partial class MastTaskView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Fields bind through the element name to TaskEditorManager, declared outside this file.
        /// </summary>
        public MastTaskView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
