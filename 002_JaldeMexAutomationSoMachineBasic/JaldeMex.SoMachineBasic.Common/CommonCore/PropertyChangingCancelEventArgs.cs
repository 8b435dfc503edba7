using System.ComponentModel;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore
{
    /// <summary>
    /// Tells listeners that a value is about to change; a listener sets Cancel to refuse it.
    /// </summary>
    public class PropertyChangingCancelEventArgs : CancelEventArgs
    {
        public PropertyChangingCancelEventArgs(object newValue, object oldValue)
        {
            NewValue = newValue;
            OldValue = oldValue;
        }

        public object NewValue { get; private set; }

        public object OldValue { get; private set; }
    }
}
