using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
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
    }
}
