using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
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
        /// Loads a new project into the current project (the loading events are raised), gives it
        /// the catalogue's controller <paramref name="reference"/> and a MAST POU, and leaves it
        /// with nothing to undo and nothing to save. The services must be registered first.
        /// </summary>
        public static void CreateNew(string reference)
        {
            var project = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject;
            var workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            project.Load(new ProjectDescriptor(), string.Empty);
            workspace.ReleaseRemovedPous();
            new HardwareConfigurationController().SetController(reference);
            workspace.AddNewMastPou(LanguageType.IlLadder, -1);
            ServiceLocator.Current.GetInstance<ITransactionManager>().Clear();
            project.IsDirty = false;
        }
    }
}
