/*
 * Marks the RtcTime view and adds no members to the common view.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.RtcTime
{
    public interface IRtcTimeView : ICommonView
    {
    }
}
