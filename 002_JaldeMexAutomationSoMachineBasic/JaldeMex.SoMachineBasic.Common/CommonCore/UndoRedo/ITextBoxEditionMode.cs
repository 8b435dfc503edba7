using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo
{
    /// <summary>
    /// Tells when a text starts or stops being typed somewhere in the editors.
    /// </summary>
    public interface ITextBoxEditionMode
    {
        event EventHandler<TextBoxEditionModeEventArgs> TextBoxEditionChanging;
    }
}
