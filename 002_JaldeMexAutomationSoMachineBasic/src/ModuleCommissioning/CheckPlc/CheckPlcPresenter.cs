using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.CheckPlc;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.CheckPlc
{
    /// <summary>
    /// Adds nothing to the controller; it exists so the view can find its presenter by this type.
    /// </summary>
    public class CheckPlcPresenter : CheckPlcController
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckPlcPresenter"/> class.
        /// </summary>
        /// <param name="connectionController">The connection controller.</param>
        public CheckPlcPresenter(ConnectionController connectionController)
            : base(connectionController)
        {
        }

        #endregion
    }
}
