/*
 * Two-member enum with implicit values: PlsAndPwm is 0 and OnlyPls is 1.
 */
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Converters
{
    public enum EnableColumnForTypeEnum
    {
        PlsAndPwm,
        OnlyPls
    }
}
