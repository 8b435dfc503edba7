/*
 * Manages which free subroutines the FAST task and event sources run, with undo for each change.
 * The FAST task's unit is moved between the free and periodic lists by MoveSubroutine. An event is
 * tied to its subroutine by a number string stored on the digital input or counter threshold found
 * through EventSources. UnassignedFreePous reads those numbers to decide what the assign command
 * may offer. Every command changes the model first and then records the matching undo and redo
 * actions with TransactionManager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree
{
    public partial class ProgramTreeController
    {
        #region Free units assigned to the FAST task and to events

        /// <summary>
        /// The event sources (inputs and counter thresholds) with the address the tree shows for
        /// them, and the setter of the subroutine number that the tree reads.
        /// </summary>
        private IEnumerable<KeyValuePair<string, BasePlcObject>> EventSources
        {
            get
            {
                var cpu = CurrentProject.HardwareConfiguration.Plc.Cpu;
                if (cpu == null)
                {
                    // With no controller configured there are no events, so nothing counts as used
                    // and the unassign-for-event command stays disabled.
                    return Enumerable.Empty<KeyValuePair<string, BasePlcObject>>();
                }
                // Inputs are keyed by their own address and thresholds by counter address plus
                // ".TH" and index. For example, threshold 1 of a counter at %HSC0 is keyed
                // "%HSC0.TH1", the exact key AssignFreePouCommandExecute looks up.
                return cpu.DigitalInputs.Select(i => new KeyValuePair<string, BasePlcObject>(i.Address, i))
                    .Concat(cpu.HighSpeedCounters.SelectMany(h => h.Thresholds.Select(t =>
                        new KeyValuePair<string, BasePlcObject>(h.Address + ".TH" + t.Index, t))));
            }
        }

        private static string GetSubroutineNumber(BasePlcObject source)
        {
            var input = source as Entities.PLCObjects.IOObjects.DiscretInput;
            // Anything that is not a DiscretInput is cast to Threshold, which holds only because
            // EventSources yields just these two kinds.
            return input != null ? input.SubroutineNumber : ((Entities.PLCObjects.IOObjects.Threshold)source).SubroutineNumber;
        }

        private static void SetSubroutineNumber(BasePlcObject source, string number)
        {
            var input = source as Entities.PLCObjects.IOObjects.DiscretInput;
            if (input != null)
            {
                input.SubroutineNumber = number;
            }
            else
            {
                ((Entities.PLCObjects.IOObjects.Threshold)source).SubroutineNumber = number;
            }
        }

        /// <summary>
        /// The free units that no event runs yet.
        /// </summary>
        public IList<FreePou> UnassignedFreePous
        {
            get
            {
                // Empty or null numbers mean the event runs nothing and are skipped.
                var used = EventSources.Select(s => GetSubroutineNumber(s.Value)).Where(n => !string.IsNullOrEmpty(n)).ToList();
                // Numbers are compared as invariant-culture strings, because that is how the event
                // sources store them. If an input holds "3", subroutine 3 is left out.
                return Software.AllSubroutines.Where(p => !used.Contains(p.Number.ToString(CultureInfo.InvariantCulture))).ToList();
            }
        }

        public bool AssignFreePouCommandCanExecute()
        {
            return CanEdit && UnassignedFreePous.Count > 0;
        }

        /// <summary>
        /// Lets the user pick an unassigned free unit: with no address it becomes the unit of the
        /// FAST task, else the input or threshold of that address runs it; undo takes it back.
        /// </summary>
        public void AssignFreePouCommandExecute(string eventAddress = null)
        {
            // No attached view or a cancelled choice ends the command with nothing changed or
            // recorded.
            var chosen = AttachedView != null ? AttachedView.AskFreePouSelection(UnassignedFreePous, null) : null;
            if (chosen == null)
            {
                return;
            }
            // A null address means the FAST task. The chosen unit must then be a FreePou, or the
            // cast throws.
            if (eventAddress == null)
            {
                MoveSubroutine<FreePou, PeriodicPou>((FreePou)chosen, Software.FreePous, Software.PeriodicPous, "Assign free POU");
                return;
            }
            // The lookup compares keys exactly. An address that matches no input or threshold
            // leaves everything unchanged.
            var source = EventSources.FirstOrDefault(s => s.Key == eventAddress).Value;
            if (source == null)
            {
                return;
            }
            // The previous number is captured before the overwrite so undo can restore whatever
            // the event ran before, even null.
            var before = GetSubroutineNumber(source);
            var number = chosen.Number.ToString(CultureInfo.InvariantCulture);
            SetSubroutineNumber(source, number);
            TransactionManager.Record(new UndoRedoCommand("Assign free POU",
                () => SetSubroutineNumber(source, before), () => SetSubroutineNumber(source, number)));
        }

        /// <summary>
        /// Moves a subroutine from one task's list to another's as a unit of that task: same id,
        /// name, number and rungs; undo moves it back.
        /// </summary>
        private void MoveSubroutine<TFrom, TTo>(TFrom source, IList<TFrom> from, IList<TTo> to, string description)
            where TFrom : Subroutine where TTo : Subroutine, new()
        {
            // The unit is rebuilt as the target task's type with the same id and number, so events
            // keep matching it by number.
            var moved = new TTo { Id = source.Id, Name = source.Name, Description = source.Description, Number = source.Number };
            // The same rung objects are attached, not copies, so edits made under either list
            // reach the same rungs.
            foreach (var rung in source.RungEntities)
            {
                moved.RungEntities.Add(rung);
            }
            // The position is read before redo removes the unit, letting undo reinsert it at its
            // old place.
            var index = from.IndexOf(source);
            Action redo = () =>
            {
                from.Remove(source);
                to.Add(moved);
                ProgramController.ReleaseRemovedPous();
            };
            Action undo = () =>
            {
                to.Remove(moved);
                from.Insert(index, source);
                ProgramController.ReleaseRemovedPous();
            };
            // The one moved instance is reused by every redo, so repeated undo and redo keep
            // referring to the same object.
            redo();
            TransactionManager.Record(new UndoRedoCommand(description, undo, redo));
        }

        public bool UnassignFreePouCommandForFastTaskCanExecute()
        {
            return Software.PeriodicPous.Count > 0;
        }

        public bool UnassignFreePouCommandForEventCanExecute()
        {
            return EventSources.Any(s => !string.IsNullOrEmpty(GetSubroutineNumber(s.Value)));
        }

        /// <summary>
        /// The FAST task's unit goes back among the free units; an event no longer runs its
        /// subroutine, which stays among the free ones.
        /// </summary>
        public void UnassignFreePouCommandExecute(Subroutine subroutine)
        {
            if (subroutine == null)
            {
                return;
            }
            var periodic = subroutine as PeriodicPou;
            if (periodic != null)
            {
                MoveSubroutine(periodic, Software.PeriodicPous, Software.FreePous, "Unassign free POU");
                return;
            }
            var number = subroutine.Number.ToString(CultureInfo.InvariantCulture);
            // A source matches by the subroutine's number or by its name. Each match is cleared,
            // so one subroutine can leave several events at once.
            var sources = EventSources.Select(s => s.Value).Where(s => GetSubroutineNumber(s) == number || GetSubroutineNumber(s) == subroutine.Name).ToList();
            // The old values are listed in the same order as the sources, which the index-based
            // undo below depends on.
            var before = sources.Select(GetSubroutineNumber).ToList();
            Action redo = () => sources.ForEach(s => SetSubroutineNumber(s, null));
            Action undo = () =>
            {
                for (int i = 0; i < sources.Count; i++)
                {
                    SetSubroutineNumber(sources[i], before[i]);
                }
            };
            redo();
            TransactionManager.Record(new UndoRedoCommand("Unassign free POU", undo, redo));
        }

        #endregion
    }
}
