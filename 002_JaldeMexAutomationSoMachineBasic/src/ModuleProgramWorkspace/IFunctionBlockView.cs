/*
 * Function block view contract: a WPF FrameworkElement to host, set up by Initialize with a
 * report-mode flag.
 */
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public interface IFunctionBlockView
    {
        FrameworkElement View { get; }
        void Initialize(bool reportMode);
    }
}
