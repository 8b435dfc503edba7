/*
 * Prism event that hands subscribers a display page collection; the ObservableCollection reference
 * itself is carried, so later edits to it remain visible to anyone who kept it.
 */
using System;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display
{
    public class PagesListChangeEvent : CompositePresentationEvent<PagesListChangeEventArgs>
    {

    }
    public class PagesListChangeEventArgs : EventArgs
    {
        public ObservableCollection<DisplayPage> Pages { get; set; }
    }
}
