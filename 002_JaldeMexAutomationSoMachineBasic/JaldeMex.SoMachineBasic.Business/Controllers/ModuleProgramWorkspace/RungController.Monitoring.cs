using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The operands of the rung part on screen, which the online monitoring reads.
    /// </summary>
    public partial class RungController
    {
        private readonly ObservableCollection<string> _monitoredDescriptors = new ObservableCollection<string>();

        /// <summary>Gets the operands monitored for this rung, without repeats.</summary>
        public ObservableCollection<string> MonitoredDescriptors
        {
            get { return _monitoredDescriptors; }
        }

        private string _contentInController;

        /// <summary>
        /// True while connected and the rung is still the one the controller runs: the same
        /// elements, wiring and operands as when first asked since the connection (or since
        /// <see cref="MarkSynchronized"/>). Monitored values only mean something then.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                var context = ApplicationContext;
                if (context == null || !context.IsConnected)
                {
                    _contentInController = null;
                    return false;
                }
                if (_contentInController == null)
                    _contentInController = ContentSignature;
                return _contentInController == ContentSignature;
            }
        }

        /// <summary>Takes the rung as it is now as the one the controller runs (after a download).</summary>
        public void MarkSynchronized()
        {
            _contentInController = null;
            OnPropertyChanged("IsSynchronized");
        }

        private string ContentSignature
        {
            get { return string.Join(";", LadderElements.Select(e => string.Format("{0}@{1},{2}:{3}:{4}", e.ElementType, e.Row, e.Column, e.Connections, e.Descriptor))); }
        }

        /// <summary>Gets or sets the view that shows the rung.</summary>
        public IRungView AttachedView { get; set; }

        /// <summary>
        /// Monitors the operands of what is visible: in Ladder the elements that cross the rows
        /// from start on, in IL the lines whose serial number is from start on (count of them).
        /// Immediate values are not monitored. The online read of the shown operands follows the
        /// sync state from then on.
        /// </summary>
        public void UpdateMonitoredDescriptors(int start, int count)
        {
            int end = start + count;
            IEnumerable<string> operands = IsLadderSelected
                ? LadderElements.Where(e => e.Row < end && e.Row + Math.Max(1, e.Height) > start).Select(e => e.Descriptor)
                : InstructionLines.Where(l => l.SerialNumber >= start && l.SerialNumber < end).SelectMany(l => Operands(l.InstText));

            var wanted = operands.Where(o => !string.IsNullOrWhiteSpace(o) && !IsImmediate(o))
                .Select(o => o.Trim()).Distinct(StringComparer.OrdinalIgnoreCase).ToList();
            foreach (var gone in _monitoredDescriptors.Except(wanted).ToList())
                _monitoredDescriptors.Remove(gone);
            foreach (var added in wanted.Except(_monitoredDescriptors).ToList())
                _monitoredDescriptors.Add(added);
            Helpers.WatchListHelper.Instance.FollowRungOperands();
        }

        /// <summary>Lets the rung view show a clipboard action on the IL lines.</summary>
        private void Animate(IL.IlAction action)
        {
            if (AttachedView != null)
                AttachedView.StartIlAnimation(action);
        }

        /// <summary>Stops monitoring the rung's operands.</summary>
        public void StopMonitoring()
        {
            _monitoredDescriptors.Clear();
        }

        private static IEnumerable<string> Operands(string instruction)
        {
            if (string.IsNullOrWhiteSpace(instruction))
                return Enumerable.Empty<string>();
            var tokens = instruction.Replace('!', ' ').Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            return tokens.Skip(1);
        }

        private static bool IsImmediate(string operand)
        {
            return operand.IsNumeric(NumberStyles.Float) || operand.IsBool() || operand.IsHexadecimal() || operand.IsStrings();
        }
    }
}
