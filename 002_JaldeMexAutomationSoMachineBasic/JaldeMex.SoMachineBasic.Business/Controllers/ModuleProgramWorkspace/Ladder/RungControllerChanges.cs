using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder
{
    /// <summary>
    /// Closes the ladder edits made by drag and drop in a rung: an add keeps the elements that fit
    /// and drops the rejected ones; a move and a drawn line are recorded for undo.
    /// </summary>
    public static class RungControllerChanges
    {
        private enum PendingChange { None, Adding, Moving }

        private static PendingChange _pending;

        /// <summary>The rung controllers by the id of their rung, each recording its changes in its own POU's history.</summary>
        private static readonly Dictionary<Guid, WeakReference> Rungs = new Dictionary<Guid, WeakReference>();

        /// <summary>Makes the rung the one that records the changes made to the rung of its id.</summary>
        internal static void Register(RungController rung)
        {
            Rungs[rung.Entity.Id] = new WeakReference(rung);
        }

        public static void BeginAddingLadderElements()
        {
            _pending = PendingChange.Adding;
        }

        public static void BeginMovingLadderElements()
        {
            _pending = PendingChange.Moving;
        }

        /// <summary>Validates the elements added to the rung and removes the rejected ones.</summary>
        public static void EndAddingLadderElements(Guid rungId, IList<LadderElementViewModel> added, IList<LadderElementViewModel> invalid)
        {
            if (_pending != PendingChange.Adding) return;
            _pending = PendingChange.None;
            foreach (var element in invalid)
            {
                var rung = element.ParentRung as RungController;
                if (rung != null && rung.Entity.Id == rungId) rung.RemoveElement(element);
            }

            foreach (var element in added.Where(e => !e.IsValidated))
            {
                var rung = element.ParentRung as RungController;
                if (rung != null && rung.Entity.Id == rungId) rung.ValidateElement(element);
            }
        }

        /// <summary>Records the move of the elements from their entities before to after.</summary>
        public static void EndMovingLadderElements(Guid rungId, IList<LadderElementViewModel> moved, IList<LadderEntity> before, IList<LadderEntity> after)
        {
            if (_pending != PendingChange.Moving) return;
            _pending = PendingChange.None;
            if (before == null || after == null) return;
            var elements = moved.Where(e => e.ParentRung != null && e.ParentRung.Entity.Id == rungId).ToList();
            Record(rungId, "Move ladder elements", () => Place(elements, before), () => Place(elements, after));
        }

        private static void Place(IEnumerable<LadderElementViewModel> elements, IList<LadderEntity> state)
        {
            foreach (var element in elements)
            {
                var saved = state.FirstOrDefault(s => s.Id == element.Entity.Id);
                if (saved == null) continue;
                element.Entity.Row = saved.Row;
                element.Entity.Column = saved.Column;
                element.Entity.Connections = saved.Connections;
            }
        }

        /// <summary>
        /// Records a line drawn in the rung: the entities held the connections of
        /// <paramref name="previousElements"/> before the line and hold those of
        /// <paramref name="updatedElements"/> after it (their current ones when not given there).
        /// </summary>
        public static void DrawLine(Guid rungId, Dictionary<LadderEntity, Connections> previousElements, Dictionary<LadderEntity, Connections> updatedElements)
        {
            RecordConnections(rungId, "Draw line", previousElements, updatedElements);
        }

        /// <summary>Records a line erased in the rung, as <see cref="DrawLine"/> does.</summary>
        public static void EraseLine(Guid rungId, Dictionary<LadderEntity, Connections> previousElements, Dictionary<LadderEntity, Connections> updatedElements)
        {
            RecordConnections(rungId, "Erase line", previousElements, updatedElements);
        }

        /// <summary>
        /// Removes the elements from the rung; the removal of the validated ones can be undone,
        /// the never validated ones (<paramref name="invalid"/> or not) just go.
        /// </summary>
        public static void RemoveLadderElements(Guid rungId, IList<LadderElementViewModel> removed, IList<LadderElementViewModel> invalid)
        {
            foreach (var element in removed.Concat(invalid).ToList())
            {
                var rung = element.ParentRung as RungController;
                if (rung != null && rung.Entity.Id == rungId) rung.RemoveElement(element);
            }
        }

        private static void RecordConnections(Guid rungId, string description, Dictionary<LadderEntity, Connections> previous, Dictionary<LadderEntity, Connections> updated)
        {
            var entities = previous.Keys.Union(updated.Keys).ToList();
            Func<Dictionary<LadderEntity, Connections>, LadderEntity, Connections> of = (d, e) => { Connections c; return d.TryGetValue(e, out c) ? c : e.Connections; };
            var before = entities.Select(e => new KeyValuePair<LadderEntity, Connections>(e, of(previous, e))).ToList();
            var after = entities.Select(e => new KeyValuePair<LadderEntity, Connections>(e, of(updated, e))).ToList();
            Record(rungId, description, () => Connect(before), () => Connect(after));
        }

        private static void Connect(IEnumerable<KeyValuePair<LadderEntity, Connections>> state)
        {
            foreach (var pair in state)
            {
                pair.Key.Connections = pair.Value;
            }
        }

        private static void Record(Guid rungId, string description, Action undo, Action redo)
        {
            WeakReference reference;
            var rung = Rungs.TryGetValue(rungId, out reference) ? reference.Target as RungController : null;
            if (rung != null) rung.Record(description, undo, redo);
        }
    }
}
