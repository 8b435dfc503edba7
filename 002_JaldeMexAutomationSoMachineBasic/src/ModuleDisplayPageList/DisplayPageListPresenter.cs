using JaldeMex.Automation.SoMachineBasic.Entities;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList
{
    /// <summary>
    ///  <para> This class is a [Presenter] in the [Model-View-Presenter] architectural model </para>
    /// The presenter of the display page tree.
    /// </summary>
    public partial class DisplayPageListPresenter
    {
        /// <summary>
        /// The functional level of the current project, which decides the display steps the
        /// page tree offers (the default level when no project is open).
        /// </summary>
        public static ManagementLevel CurrentFunctionalLevel
        {
            get
            {
                var project = SoMachineBasicContext.Instance.CurrentProject;
                return project != null ? project.ManagementLevel : ManagementLevel.DefaultLevel;
            }
        }
    }
}
