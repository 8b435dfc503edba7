/*
 * Edits the fallback value of a network word, checks it only once it has been edited, and writes
 * it back on Store.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// A row of the Modbus TCP registers or EtherNet/IP assemblies: symbol, comment and, for the
    /// words the controller receives, a fallback value that must fit a signed word.
    /// </summary>
    public class NetworkWordViewModel : DataConfigurationViewModelBase<NetworkWord>
    {
        public NetworkWordViewModel(NetworkWord word)
            : base(word)
        {
        }

        public bool HasFallback
        {
            // Only words the controller receives carry a fallback.
            get { return Object.IsReceived; }
        }

        public int FallbackValue
        {
            get { return Get("FallbackValue", Object.FallbackValue); }
            set { Set("FallbackValue", value, Object.FallbackValue); }
        }

        protected override string Validate(string propertyName)
        {
            // An unedited value is never reported, so a word the controller sends raises a fault
            // only if its fallback was changed.
            if ((propertyName == "FallbackValue" || propertyName == string.Empty) && IsEdited("FallbackValue"))
            {
                if (!HasFallback)
                {
                    return string.Format("{0} is sent by the controller and has no fallback value.", Object.Address);
                }
                // The value must fit a signed 16-bit word, -32768 to 32767; 40000, for instance,
                // is rejected.
                if (FallbackValue < short.MinValue || FallbackValue > short.MaxValue)
                {
                    return string.Format("The fallback value must be between {0} and {1}.", short.MinValue, short.MaxValue);
                }
            }
            return null;
        }

        protected override void Store()
        {
            base.Store();
            Object.FallbackValue = FallbackValue;
        }
    }
}
