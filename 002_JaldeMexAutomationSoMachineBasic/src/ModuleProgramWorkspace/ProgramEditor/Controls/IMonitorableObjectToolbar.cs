/*
 * Toolbar contract exposing one IMonitorableSingleObject through a read-only MonitorableObject
 * property.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Monitoring;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    public interface IMonitorableObjectToolbar
    {
        IMonitorableSingleObject MonitorableObject { get; }
    }
}
