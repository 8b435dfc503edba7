using System.Collections.Generic;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator
{
    /// <summary>
    /// A part of the display application that checks itself and keeps the messages found.
    /// </summary>
    public interface IDisplayValidator
    {
        DisplayPage Page { get; }

        IDisplayValidator Parent { get; }

        List<DisplayMessage> Messages { get; }

        void AddInformation(string message);

        void AddWarning(string message, bool usePage = true);

        void AddError(string message);

        /// <summary>
        /// Checks again what it holds, its messages renewed.
        /// </summary>
        void Validate();
    }
}
