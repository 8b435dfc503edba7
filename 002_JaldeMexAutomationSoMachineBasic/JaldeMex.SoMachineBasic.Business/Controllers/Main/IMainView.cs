/*
 * Extends ICommonView with the navigation targets of the main window; each method takes nothing
 * and returns nothing, so it only asks the view to bring up one window or view.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main
{
    /// <summary>
    /// The main window: the places other modules send the user to.
    /// </summary>
    public interface IMainView : ICommonView
    {
        void NavigateToConfigErrorWindow();

        void NavigateToSoftwareErrorWindow();

        void NavigateToDisplayErrorWindow();

        void NavigateToSoftwareManagementLevelWindow();

        void NavigateToApplicationProtectionView();

        void NavigateToEthernetConfigurationView();

        void NavigateToConnectionView();

        void NavigateToTraceView();
        void NavigateToConfigSerialLineWindow();
    }
}
