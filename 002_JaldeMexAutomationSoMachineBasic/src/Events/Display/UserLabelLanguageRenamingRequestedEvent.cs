/*
 * Prism event requesting a new name for a user label language; it carries the language view model
 * and the proposed name, and the args cannot change after construction.
 */
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display
{
    public class UserLabelLanguageRenamingRequested : CompositePresentationEvent<UserLabelLanguageRenamingRequestedEventArgs>
    { }

    public class UserLabelLanguageRenamingRequestedEventArgs : System.EventArgs
    {
        public UserLabelLanguageRenamingRequestedEventArgs(UserLabelLanguageViewModel language, string requestedNewName)
        {
            Language = language;
            RequestedNewName = requestedNewName;
        }

        public UserLabelLanguageViewModel Language { get; private set; }

        /// <summary>
        /// Holds only the requested name; nothing here applies it to Language.
        /// </summary>
        public string RequestedNewName { get; private set; }
    }
}
