using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.DragAndDrop
{
    /// <summary>
    /// An address dropped on a contact or coil of a rung, with the operand it replaced.
    /// </summary>
    public class ConfigurationDroppedEventArgs : EventArgs
    {
        public ConfigurationDroppedEventArgs(Guid rungId, DeviceBasedLadderElementViewModel element, string previousDescriptor)
        {
            RungId = rungId;
            Element = element;
            PreviousDescriptor = previousDescriptor;
        }

        public Guid RungId { get; private set; }

        public DeviceBasedLadderElementViewModel Element { get; private set; }

        public string PreviousDescriptor { get; private set; }
    }
}
