/*
 * Holds a scanner channel's read and write register ranges as plain properties. It gives the
 * generic assistant base its Clone, SameAs and CopyFrom, all working on the four register values.
 */
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels
{
    /// <summary>
    /// The register exchange of a scanner channel: the registers read and written on the device.
    /// </summary>
    public class IoScannerChannelAdvancedAssistantViewModel : IoScannerAssistantViewModel<IoScannerChannelAdvancedAssistantViewModel>
    {
        private ICommand _cancelCommand;

        /// <summary>
        /// The channel these settings belong to.
        /// </summary>
        public IoScannerChannelViewModel ViewModelParent { get; set; }

        /// <summary>
        /// Plain auto-properties, so changing them raises no change notification.
        /// </summary>
        public int ReadOffset { get; set; }

        public int ReadLength { get; set; }

        public int WriteOffset { get; set; }

        public int WriteLength { get; set; }

        public ICommand CancelChannelAdvancedAssistantCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(CancelEdits)); }
        }

        public override object Clone()
        {
            // The clone shares the parent reference; only the four register values are copied.
            var copy = new IoScannerChannelAdvancedAssistantViewModel { ViewModelParent = ViewModelParent };
            copy.CopyFrom(this);
            return copy;
        }

        public override bool SameAs(IoScannerChannelAdvancedAssistantViewModel other)
        {
            // ViewModelParent is not compared, so the settings of two channels are equal whenever
            // their four register values match.
            return ReadOffset == other.ReadOffset && ReadLength == other.ReadLength && WriteOffset == other.WriteOffset && WriteLength == other.WriteLength;
        }

        public override void CopyFrom(IoScannerChannelAdvancedAssistantViewModel other)
        {
            ReadOffset = other.ReadOffset;
            ReadLength = other.ReadLength;
            WriteOffset = other.WriteOffset;
            WriteLength = other.WriteLength;
        }
    }
}
