/*
 * Code-behind for the fast task configuration screen; it keeps the CPU load warning no wider than
 * the scroll viewer allows.
 */
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ConfigurationBehavior
{
    /// <summary>
    /// This class is the code behind class for the fasttask configuration screen.
    /// </summary>
    public partial class FastTaskView : UserControl
    {
        #region Constructor

        public FastTaskView()
        {
            InitializeComponent();
        }

        #endregion

        #region Event behavior

        private void WarningCpuLoadRisk_LayoutUpdated(object sender, System.EventArgs e)
        {
            // For example, an ActualWidth of 200 gives a MaxWidth of 170.
            WarningCpuLoadRisk.MaxWidth = FastTaskScrollViewer.ActualWidth - 30;
            
            // If MinWidth were 180 in that example, MaxWidth is raised to 180, so it never ends
            // below MinWidth.
            if (WarningCpuLoadRisk.MaxWidth < WarningCpuLoadRisk.MinWidth)
            {
                WarningCpuLoadRisk.MaxWidth = WarningCpuLoadRisk.MinWidth;
            }
        }
        #endregion
    }
}
