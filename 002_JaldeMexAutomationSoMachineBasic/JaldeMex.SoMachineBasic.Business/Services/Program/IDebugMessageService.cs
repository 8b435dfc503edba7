using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// The messages of the program check.
    /// </summary>
    public interface IDebugMessageService
    {
        /// <summary>
        /// True when no message is an error.
        /// </summary>
        bool IsValidForCompilation { get; }

        /// <summary>
        /// True when no message stops a rung from being converted to IL.
        /// </summary>
        bool CanConvertAllRungsInIl { get; }

        /// <summary>
        /// Selects the first message about the rung of this controller.
        /// </summary>
        void SelectMessageByRungController(RungController rungController);
    }
}
