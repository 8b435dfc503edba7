using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services.Program
{
    /// <summary>
    /// Checks the ladder elements and the IL operands of the program and keeps their messages in
    /// the message service, once the objects the program uses are reserved; does nothing while
    /// validation is disabled (preview changes of the editors). Every change of the program passes
    /// through the undo history, so each change recorded, undone or redone, and each load that
    /// empties the history, checks the program again.
    /// </summary>
    public class ProgramValidationService : IProgramValidationService, IValidationService
    {
        /// <summary>IL operands that name no object to check: constants (%K), labels (%L) and subroutines (%SR).</summary>
        private static readonly Regex NoObject = new Regex(@"^%(K|L\d|SR\d)", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private readonly IProgramWorkspaceController _workspace;
        private readonly IDebugMessageService _messages;

        public ProgramValidationService(IProgramWorkspaceController workspace, IDebugMessageService messages)
        {
            _workspace = workspace;
            _messages = messages;
            ServiceLocator.Current.GetInstance<ITransactionManager>().StateChanged += (sender, args) => RunMainValidation();
        }

        public bool DisableValidation { get; set; }

        public void ValidateConsistency(LadderElementViewModel element, IRungController rung)
        {
            if (!DisableValidation)
            {
                _workspace.AllocateMemory();
                _messages.UpdateLadderMessage(rung, element);
                var rungController = rung as RungController;
                if (rungController != null)
                {
                    UpdateRungStatus(rungController);
                    UpdatePouStatus(rungController.PouController);
                }
            }
        }

        /// <summary>
        /// After a change of the configuration the operands may name other objects: every rung is
        /// checked again.
        /// </summary>
        public void UpdateProgramValidation()
        {
            RunMainValidation();
        }

        /// <summary>
        /// Checks again every element (in IL, every operand) of the rungs of the IL/ladder units open
        /// in the workspace, the Grafcet charts' step and transition units among them.
        /// </summary>
        public void RunMainValidation()
        {
            if (DisableValidation)
            {
                return;
            }
            _workspace.AllocateMemory();
            // The step and transition units of the Grafcet charts are IL/ladder units too.
            var units = _workspace.IlLadderControllers.Concat(_workspace.GrafcetControllers.SelectMany(g => g.GrafcetElementControllers).OfType<IlLadderController>()).ToList();
            var rungs = units.SelectMany(c => c.Rungs).ToList();
            // The message list is sorted once, after the whole run.
            _messages.SetMessagesOrdering(this, false);
            try
            {
                // Messages about elements no longer in any rung go.
                var elements = new HashSet<LadderEntity>(rungs.SelectMany(r => r.LadderElements).Select(e => e.Entity));
                foreach (var stale in _messages.Messages.Where(m => m.Element != null && !elements.Contains(m.Element)).ToList())
                {
                    _messages.Messages.Remove(stale);
                }
                foreach (var rung in rungs)
                {
                    foreach (var element in rung.LadderElements.Concat(IlOperands(rung)).ToList())
                    {
                        _messages.UpdateLadderMessage(rung, element);
                    }
                    UpdateRungStatus(rung);
                }
                // Each unit's status once all its rungs have theirs (a unit with no rung keeps its own).
                foreach (var unit in units.Where(u => u.Rungs.Any()))
                {
                    UpdatePouStatus(unit);
                }
            }
            finally
            {
                _messages.SetMessagesOrdering(this, true);
            }
            _messages.ReorderMessages();
        }

        /// <summary>
        /// The operands of an IL rung that name objects (none for a ladder rung), each as a contact of
        /// its own, so that it gets the check and the message of a ladder operand; their messages are
        /// about no element of a rung, so the next run drops them before it checks again.
        /// </summary>
        private static IEnumerable<LadderElementViewModel> IlOperands(RungController rung)
        {
            return rung.IsLadderSelected ? Enumerable.Empty<LadderElementViewModel>()
                : ProgramWorkspaceController.GetRungOperands(rung.Entity).Where(o => !NoObject.IsMatch(o))
                    .Select(o => new DeviceBasedLadderElementViewModel(new LadderEntity { Descriptor = o }, rung));
        }

        /// <summary>
        /// The rung's status icon shows the worst of its messages: errors, else warnings, else none.
        /// </summary>
        private void UpdateRungStatus(RungController rung)
        {
            var levels = _messages.Messages.Where(m => m.Rung == rung.Entity).Select(m => m.Level).ToList();
            rung.RungStatus = levels.Any(DebugMessageViewModel.IsError) ? MessageLevel.ERRORS
                : levels.Any(DebugMessageViewModel.IsWarning) ? MessageLevel.WARNINGS : MessageLevel.NoMessage;
        }

        /// <summary>
        /// The unit's status (its tree row, the Grafcet chart's status and default-transition check)
        /// is the worst of its rungs, in the terms its readers compare (Error, Warning, Success).
        /// </summary>
        private static void UpdatePouStatus(IlLadderController unit)
        {
            if (unit != null)
            {
                unit.PouStatus = unit.Rungs.Any(r => r.RungStatus == MessageLevel.ERRORS) ? MessageLevel.Error
                    : unit.Rungs.Any(r => r.RungStatus == MessageLevel.WARNINGS) ? MessageLevel.Warning : MessageLevel.Success;
            }
        }
    }
}
