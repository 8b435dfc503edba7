/*
 * Prism event that hands subscribers a shared command type together with the display controller
 * that raised it.
 */
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display
{
    public class CommandEvent : CompositePresentationEvent<CommandEventArgs>
    {

    }
    public class CommandEventArgs : EventArgs
    {
        /// <summary>
        /// Both values are fixed at construction; the private setters keep the args unchanged while
        /// they pass through every subscriber.
        /// </summary>
        public CommandEventArgs(IDisplayController sender, SharedCommandType commandType)
        {
            Sender = sender;
            CommandType = commandType;
        }

        public IDisplayController Sender { get; private set; }
        public SharedCommandType CommandType { get; private set; }
    }
}
