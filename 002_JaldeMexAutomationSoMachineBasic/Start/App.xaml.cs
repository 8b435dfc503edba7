using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.Start
{
    /// <summary>
    /// The application: registers the services, creates the new project, then shows the main window.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Sets everything going, in order: the services (the program workspace presenter needs the
        /// running application), the new project with its controller (the first command-line
        /// argument, else the default one), then the main window.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            StartServices.Register(() => new ProgramWorkspacePresenter());
            StartProject.CreateNew(e.Args.Length > 0 ? e.Args[0] : StartProject.DefaultReference);
        }
    }
}
