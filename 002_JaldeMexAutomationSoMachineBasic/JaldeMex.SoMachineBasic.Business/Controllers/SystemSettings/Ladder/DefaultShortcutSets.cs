/*
 * Defines five fixed shortcut sets as shared static instances. Each is a name plus LadderShortcut
 * entries that bind a LadderAction to a key with optional modifiers. All returns them in a fixed
 * order, and FromName resolves a stored name back to a set, falling back to the SoMachine set.
 * Sets bind different subsets of actions, so an action a set does not list gets no shortcut from
 * that set. A name is what a saved setting refers to, so renaming a set makes the old saved name
 * resolve to the SoMachine set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// The predefined ladder shortcut sets, one per editing habit the settings offer.
    /// </summary>
    public static class DefaultShortcutSets
    {
        /// <summary>
        /// Short aliases that keep the entries below on one line each.
        /// </summary>
        private const ModifierKeys Shift = ModifierKeys.Shift;
        private const ModifierKeys Ctrl = ModifierKeys.Control;

        /// <summary>
        /// Plain function keys F2 to F9 place the basic element, and Shift with the same key places
        /// its parallel or opposite variant. The BranchMode entry passes an extra true argument to
        /// LadderShortcut. The set's name, "SoMachine", matches the default stored by
        /// LadderEditorSettingsViewModel.
        /// </summary>
        public static readonly ShortcutSet SoMachineShortcutSet = new ShortcutSet("SoMachine", new[]
        {
            new LadderShortcut(LadderAction.ContactNO, Key.F2),
            new LadderShortcut(LadderAction.ParallelContactNO, Key.F2, Shift),
            new LadderShortcut(LadderAction.ContactNC, Key.F3),
            new LadderShortcut(LadderAction.ParallelContactNC, Key.F3, Shift),
            new LadderShortcut(LadderAction.PositiveTransitionDetection, Key.F4),
            new LadderShortcut(LadderAction.NegativeTransitionDetection, Key.F4, Shift),
            new LadderShortcut(LadderAction.Coil, Key.F5),
            new LadderShortcut(LadderAction.ReverseCoil, Key.F5, Shift),
            new LadderShortcut(LadderAction.PositiveEdge, Key.F6),
            new LadderShortcut(LadderAction.NegativeEdge, Key.F6, Shift),
            new LadderShortcut(LadderAction.FunctionBlock, Key.F7),
            new LadderShortcut(LadderAction.OperationBlock, Key.F8),
            new LadderShortcut(LadderAction.HorizontalLink, Key.F9),
            new LadderShortcut(LadderAction.VerticalLink, Key.F9, Shift),
            new LadderShortcut(LadderAction.BranchMode, Key.B, Ctrl, true),
        });

        /// <summary>
        /// Shifts the basic elements to F5 through F10, and puts the transition detections on
        /// Shift+F7 and Shift+F8.
        /// </summary>
        public static readonly ShortcutSet MelsoftShortcutSet = new ShortcutSet("Melsoft", new[]
        {
            new LadderShortcut(LadderAction.ContactNO, Key.F5),
            new LadderShortcut(LadderAction.ParallelContactNO, Key.F5, Shift),
            new LadderShortcut(LadderAction.ContactNC, Key.F6),
            new LadderShortcut(LadderAction.ParallelContactNC, Key.F6, Shift),
            new LadderShortcut(LadderAction.Coil, Key.F7),
            new LadderShortcut(LadderAction.FunctionBlock, Key.F8),
            new LadderShortcut(LadderAction.HorizontalLink, Key.F9),
            new LadderShortcut(LadderAction.VerticalLink, Key.F10),
            new LadderShortcut(LadderAction.PositiveTransitionDetection, Key.F7, Shift),
            new LadderShortcut(LadderAction.NegativeTransitionDetection, Key.F8, Shift),
        });

        /// <summary>
        /// Uses letter keys without modifiers. Or adds a second binding, so ContactNO answers to
        /// both C and Shift+C.
        /// </summary>
        public static readonly ShortcutSet SysmacShortcutSet = new ShortcutSet("Sysmac", new[]
        {
            new LadderShortcut(LadderAction.ContactNO, Key.C).Or(Key.C, Shift),
            new LadderShortcut(LadderAction.ContactNC, Key.X),
            new LadderShortcut(LadderAction.ParallelContactNO, Key.W),
            new LadderShortcut(LadderAction.ParallelContactNC, Key.Z),
            new LadderShortcut(LadderAction.Coil, Key.O),
            new LadderShortcut(LadderAction.ReverseCoil, Key.Q),
            new LadderShortcut(LadderAction.FunctionBlock, Key.I),
            new LadderShortcut(LadderAction.HorizontalLink, Key.H),
            new LadderShortcut(LadderAction.VerticalLink, Key.V),
        });

        /// <summary>
        /// Every key needs Ctrl, and the last three entries open menus instead of placing an
        /// element.
        /// </summary>
        public static readonly ShortcutSet BasicLiteShortcutSet = new ShortcutSet("BasicLite", new[]
        {
            new LadderShortcut(LadderAction.ContactNO, Key.F2, Ctrl),
            new LadderShortcut(LadderAction.ContactNC, Key.F3, Ctrl),
            new LadderShortcut(LadderAction.Coil, Key.F7, Ctrl),
            new LadderShortcut(LadderAction.OpenFunctionBlockMenu, Key.F8, Ctrl),
            new LadderShortcut(LadderAction.OpenXorMenu, Key.F9, Ctrl),
            new LadderShortcut(LadderAction.OpenOthersMenu, Key.F10, Ctrl),
        });

        /// <summary>
        /// Every key needs Shift and Ctrl together, on F2 through F7.
        /// </summary>
        public static readonly ShortcutSet RockwellShortcutSet = new ShortcutSet("Rockwell", new[]
        {
            new LadderShortcut(LadderAction.ContactNO, Key.F2, Shift | Ctrl),
            new LadderShortcut(LadderAction.ContactNC, Key.F3, Shift | Ctrl),
            new LadderShortcut(LadderAction.Coil, Key.F4, Shift | Ctrl),
            new LadderShortcut(LadderAction.PositiveEdge, Key.F5, Shift | Ctrl),
            new LadderShortcut(LadderAction.NegativeEdge, Key.F6, Shift | Ctrl),
            new LadderShortcut(LadderAction.FunctionBlock, Key.F7, Shift | Ctrl),
        });

        /// <summary>
        /// Each call returns a new array, so changing it does not affect other callers or FromName.
        /// </summary>
        public static IList<ShortcutSet> All
        {
            get { return new[] { SoMachineShortcutSet, MelsoftShortcutSet, SysmacShortcutSet, BasicLiteShortcutSet, RockwellShortcutSet }; }
        }

        /// <summary>
        /// Gets the set saved under a name in the settings; an unknown or empty name gives the
        /// default (SoMachine) set.
        /// </summary>
        public static ShortcutSet FromName(string name)
        {
            // The match ignores case, so "melsoft" gives the Melsoft set. Null, empty or unknown
            // names match nothing and give the SoMachine set.
            return All.FirstOrDefault(s => string.Equals(s.Name, name, StringComparison.OrdinalIgnoreCase)) ?? SoMachineShortcutSet;
        }
    }
}
