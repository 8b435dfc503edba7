using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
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
        /// new project with its controller (the first command-line argument when it names a controller
        /// of the catalogue, else the default one),
        /// the main presenter, then the main window, whose views are made in its constructor. The
        /// controller link is a stand-in with no device driver: one controller of the project's
        /// reference is simulated, with the catalogue's firmware, clock and Ethernet port, so the
        /// commissioning scan finds a controller to connect to.
        /// </summary>
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            StartServices.Register(() => new ProgramWorkspacePresenter());
            var reference = StartProject.ControllerReference(e.Args);
            StartProject.CreateNew(reference);
            var cpu = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu;
            var ethernet = cpu.EthernetConfiguration ?? new EthernetEntity { IpAddress = null };
            ConnectionPollingService.Instance.SimulateController(new SimulatedController("PLC1", reference) { FirmwareVersion = CatalogHelper.GetFirmwareVersion(reference), HasRtc = cpu.TechnicalConfiguration.InternalRtc, IpAddress = ethernet.IpAddress, SubnetMask = ethernet.SubnetMask, Gateway = ethernet.Gateway });
            var presenter = new MainPresenter();
            PresenterHelper.Presenter = presenter;
            ConnectionPresenter.Instance.MainController = presenter;
            MainWindow = new MainWindow(presenter);
            MainWindow.Show();
        }
    }
}
