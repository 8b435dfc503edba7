/*
 * Prism event announcing which display page is selected and under which application owner type.
 * The args cannot change once built, but the page-taking constructor may replace the requested
 * owner type for one specific page name when the current functional level lacks display step 3
 * support.
 */
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList;
using System;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display
{
    public class SelectedPageChangeEvent : CompositePresentationEvent<SelectedPageChangeEventArgs>
    {

    }
    public class SelectedPageChangeEventArgs : EventArgs
    {
        public SelectedPageChangeEventArgs(ApplicationOwnerType selectedType)
        {
            Sender = null;
            Page = null;
            Type = selectedType;
        }

        public SelectedPageChangeEventArgs(DisplayPage selectedPage, ApplicationOwnerType selectedType)
        {
            Sender = null;
            Page = selectedPage;
            Type = selectedType;
            if (Page != null)
            {
                
                // Exact, case-sensitive match on a single page name; every other page keeps the
                // requested type.
                if (Page.PageName == "D#AlmV")
                {
                    // Example: ProgramDisplayPage requested and SupportsDisplayStep3 false gives
                    // DeviceManagementPage; any other requested type, or support present, leaves
                    // Type as passed. The level is read from the static presenter at construction
                    // time.
                    Type = Type == ApplicationOwnerType.ProgramDisplayPage && !(Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel)) ?
                        ApplicationOwnerType.DeviceManagementPage : Type;
                }
            }
        }
        /// <summary>
        /// Runs the remapping constructor first, then overwrites the null Sender it set.
        /// </summary>
        public SelectedPageChangeEventArgs(IDisplayController sender, DisplayPage selectedPage, ApplicationOwnerType selectedType)
            : this(selectedPage, selectedType)
        {
            Sender = sender;
        }

        public IDisplayController Sender { get; private set; }
        public DisplayPage Page { get; private set; }
        public ApplicationOwnerType Type { get; private set; }
    }
}
