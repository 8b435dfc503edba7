using System.Windows;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters;

namespace JaldeMex.Automation.SoMachineBasic.Start
{
    /// <summary>
    /// The application: registers the services, creates the new project, then shows the main window.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Sets everything going, in order: the services (the program workspace presenter needs the
        /// running application, and the event aggregator is first made here, on the UI thread), the
        /// user's saved ladder editor settings, the
        /// new project with its controller (the first command-line argument when it names a controller
        /// of the catalogue, else the default one),
        /// the main presenter, then the main window, whose views are made in its constructor. The
        /// controller link is a stand-in with no device driver: two controllers of the project's
        /// reference are simulated, one on Ethernet (or USB) and one through a modem, so the
        /// commissioning scan finds controllers to connect to.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            StartServices.Register(() => new ProgramWorkspacePresenter());
            StartServices.ApplySavedSettings();
            StartProject.CreateNew(StartProject.ControllerReference(e.Args));
            StartProject.SimulateControllers();
            var presenter = new MainPresenter();
            PresenterHelper.Presenter = presenter;
            ConnectionPresenter.Instance.MainController = presenter;
            MainWindow = new MainWindow(presenter);
            MainWindow.Show();
        }
    }
}
