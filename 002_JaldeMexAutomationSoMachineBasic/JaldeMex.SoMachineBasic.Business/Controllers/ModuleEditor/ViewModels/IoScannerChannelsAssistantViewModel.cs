/*
 * Holds the channel list of a scanned device for the channels assistant. Channels are added at the
 * end, and each takes its position as its id. Clone, SameAs and CopyFrom work channel by channel,
 * on names and register settings.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The channels of a scanned device, as the channels assistant edits them (names and register
    /// exchanges).
    /// </summary>
    public class IoScannerChannelsAssistantViewModel : IoScannerAssistantViewModel<IoScannerChannelsAssistantViewModel>
    {
        private ICommand _cancelCommand;
        private ICommand _addChannelCommand;

        public IoScannerChannelsAssistantViewModel()
        {
            Channels = new ObservableCollection<IoScannerChannelViewModel>();
        }

        public ObservableCollection<IoScannerChannelViewModel> Channels { get; private set; }

        public ICommand CancelChannelsAssistantCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(CancelEdits)); }
        }

        /// <summary>
        /// Adds a channel named after its position, as the assistant's "+" does.
        /// </summary>
        public ICommand AddChannelCommand
        {
            // Example: with two channels, the new one is named Channel2 and gets id 2.
            get { return _addChannelCommand ?? (_addChannelCommand = new RelayCommand(() => AddChannel("Channel" + Channels.Count))); }
        }

        /// <summary>
        /// Adds a channel at the end; its id is its position.
        /// </summary>
        public IoScannerChannelViewModel AddChannel(string name)
        {
            // The id is the count before adding, so ids run 0, 1, 2 in list order.
            var channel = new IoScannerChannelViewModel(Channels.Count, name);
            Channels.Add(channel);
            return channel;
        }

        public override object Clone()
        {
            var copy = new IoScannerChannelsAssistantViewModel();
            copy.CopyFrom(this);
            return copy;
        }

        public override bool SameAs(IoScannerChannelsAssistantViewModel other)
        {
            // The count check comes first because Zip stops at the shorter list. Channels are
            // compared by position, so a reordered list counts as different.
            return Channels.Count == other.Channels.Count
                && Channels.Zip(other.Channels, (a, b) => a.Name == b.Name && a.ChannelAdvancedAssistantViewModel.SameAs(b.ChannelAdvancedAssistantViewModel)).All(same => same);
        }

        public override void CopyFrom(IoScannerChannelsAssistantViewModel other)
        {
            // Builds new channel objects instead of sharing the other list's, so edits to one list
            // do not reach the other; ids are renumbered from 0. Each new channel must already
            // have an advanced view model to copy into.
            Channels.Clear();
            foreach (var channel in other.Channels)
            {
                var copy = AddChannel(channel.Name);
                copy.ChannelAdvancedAssistantViewModel.CopyFrom(channel.ChannelAdvancedAssistantViewModel);
            }
        }
    }
}
