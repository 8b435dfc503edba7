/*
 * Two-value choice between Pto and CwCcw, with explicit values 0 and 1.
 */
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.Converters
{
    public enum PtoVsCwCcwEnum
    {
        Pto = 0,
        CwCcw = 1
    }
}
