/*
 * Marks the view of the controller check and adds nothing to the common view.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.CheckPlc
{
    public interface ICheckPlcView : ICommonView
    {
    }
}
