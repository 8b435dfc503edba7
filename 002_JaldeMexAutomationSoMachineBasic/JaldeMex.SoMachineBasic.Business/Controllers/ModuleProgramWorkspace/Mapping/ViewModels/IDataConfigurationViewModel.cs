using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The view model of the configuration of one program object, edited in an assistant.
    /// </summary>
    public interface IDataConfigurationViewModel
    {
        BasePlcObject BaseObject { get; }

        /// <summary>
        /// The view model whose properties the configuration form shows (itself, or the one a
        /// wrapper holds).
        /// </summary>
        IDataConfigurationViewModel ConcreteViewModel { get; }

        bool IsEditableOnline { get; }

        /// <summary>
        /// Some edited value differs from the object.
        /// </summary>
        bool DeepDirty { get; }

        bool IsValid { get; }

        bool Apply();

        void Cancel();

        void UnsubscribeEvent();
    }
}
