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

        /// <summary>
        /// The first fault of the edited values, or null.
        /// </summary>
        string Error { get; }

        bool Apply();

        void Cancel();

        /// <summary>Writes the edited values to the object (as Apply).</summary>
        void SaveCurrentViewModel();

        /// <summary>Drops the edited values (as Cancel).</summary>
        void CleanCurrentViewModel();

        void UnsubscribeEvent();

        /// <summary>
        /// A function block row whose settings can be copied to another row of its kind.
        /// </summary>
        bool HasCopyableConfiguration { get; }

        /// <summary>
        /// Takes the settings (not the address, symbol or comment) of another row of the same kind
        /// as edits; false when the rows differ in kind.
        /// </summary>
        bool CopyConfigurationFrom(IDataConfigurationViewModel source);
    }
}
