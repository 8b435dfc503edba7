namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// A channel of a scanned device: its name and its register exchange.
    /// </summary>
    public class IoScannerChannelViewModel
    {
        public IoScannerChannelViewModel(int channelId, string name)
        {
            ChannelId = channelId;
            Name = name;
            ChannelAdvancedAssistantViewModel = new IoScannerChannelAdvancedAssistantViewModel { ViewModelParent = this };
        }

        /// <summary>
        /// The position of the channel in its device's list.
        /// </summary>
        public int ChannelId { get; private set; }

        public string Name { get; set; }

        public IoScannerChannelAdvancedAssistantViewModel ChannelAdvancedAssistantViewModel { get; private set; }
    }
}
