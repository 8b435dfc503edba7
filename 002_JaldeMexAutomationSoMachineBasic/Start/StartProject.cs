using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Start
{
    /// <summary>
    /// The project the application starts with.
    /// </summary>
    public static class StartProject
    {
        /// <summary>
        /// The controller of a new project when the command line names none.
        /// </summary>
        public const string DefaultReference = "JM-C24TE";

        /// <summary>
        /// The controller the command line names (its first argument) when the catalogue has it as
        /// a controller, else the default one.
        /// </summary>
        public static string ControllerReference(string[] args)
        {
            return args.Length > 0 && CatalogHelper.IsCpu(args[0]) ? args[0] : DefaultReference;
        }

        /// <summary>
        /// Loads a new project into the current project (the loading events are raised), gives it
        /// the catalogue's controller <paramref name="reference"/> and a MAST POU open in the program
        /// editor, and leaves it with nothing to undo and nothing to save. The services must be
        /// registered first.
        /// </summary>
        public static void CreateNew(string reference)
        {
            var project = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject;
            var workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            project.Load(new ProjectDescriptor(), string.Empty);
            workspace.ReleaseRemovedPous();
            new HardwareConfigurationController().SetController(reference);
            workspace.AddNewMastPouCommandExecute();
            ServiceLocator.Current.GetInstance<ITransactionManager>().Clear();
            project.IsDirty = false;
        }

        /// <summary>
        /// Simulates, on the stand-in of the controller link, the controllers that the commissioning
        /// scan finds, both of the project's controller with the catalogue's firmware and clock: one
        /// on Ethernet with the project's IP address (on USB when the controller has no Ethernet),
        /// and one reached through a modem on a serial line, whose line settings the connection
        /// page edits.
        /// </summary>
        public static void SimulateControllers()
        {
            var cpu = SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu;
            var ethernet = cpu.EthernetConfiguration ?? new EthernetEntity { IpAddress = null };
            var firmware = CatalogHelper.GetFirmwareVersion(cpu.Reference);
            ConnectionPollingService.Instance.SimulateController(new SimulatedController("PLC1", cpu.Reference) { FirmwareVersion = firmware, HasRtc = cpu.TechnicalConfiguration.InternalRtc, IpAddress = ethernet.IpAddress, SubnetMask = ethernet.SubnetMask, Gateway = ethernet.Gateway });
            ConnectionPollingService.Instance.SimulateController(new SimulatedController("PLC2", cpu.Reference) { FirmwareVersion = firmware, HasRtc = cpu.TechnicalConfiguration.InternalRtc, PhoneNumber = "0123456789" });
        }
    }
}
