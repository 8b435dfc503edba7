/*
 * Bit flags for port priority; each value is a power of two so they combine, for example
 * StepAlignment | LoopPort is 9.
 */
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet
{
    [Flags]
    public enum PortPriorityEnum
    {
        None = 0,
        StepAlignment = 1,
        MultiPortAlignment = 2,
        NoLoopPort = 4,
        LoopPort = 8
    }
}
