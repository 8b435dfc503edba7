using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor
{
    /// <summary>
    ///     Common class to work with the Single Screen or Page Screen editor. If we ever need to maintain a set of
    ///     displays with a common interface, we can push that down to here. Right now it's just a way to work with
    ///     either Single Screen or Page Screen editors.
    /// </summary>
    public class DisplayControllerBase<TView> : BaseController<IDisplayView>, IDisplayController where TView : IDisplayView
    {
    }
}
