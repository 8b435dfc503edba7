/*
 * Display editor view contract: display and common view members plus one prompt confirming that
 * multilingual support is disabled.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor
{
    public interface IDisplayEditorView : IDisplayView, ICommonView
    {
        void ShowMultilingualSupportDisabledConfirmation();
    }
}
