using System;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// The geometry of the ladder grid and the user's ladder choices (shortcut set, grid style)
    /// that every ladder view reads.
    /// </summary>
    public static class LadderSettings
    {
        public const double CellWidth = 90;
        public const double CellHeight = 60;
        public const double GridThickness = 1;
        public const double DashSize = 4;
        public const double DotRadius = 1.5;
        public const double MoveThreshold = 4;

        private static GridLinesStyle _gridLinesStyle = GridLinesStyle.Dot;
        private static ShortcutSet _shortcutSet = DefaultShortcutSets.SoMachineShortcutSet;

        static LadderSettings()
        {
            ColumnCount = IlLadderController.DefaultColumnCount;
        }

        /// <summary>
        /// Occurs when the grid lines style has changed, so that the views draw the grid again.
        /// </summary>
        public static event EventHandler GridLinesStyleChanged;

        /// <summary>
        /// Occurs when another shortcut set is chosen.
        /// </summary>
        public static event EventHandler ShortcutSetChanged;

        /// <summary>
        /// Gets or sets the number of columns of the ladder grid.
        /// </summary>
        public static int ColumnCount { get; set; }

        public static GridLinesStyle GridLinesStyle
        {
            get { return _gridLinesStyle; }
            set
            {
                if (_gridLinesStyle == value)
                    return;
                _gridLinesStyle = value;
                var handler = GridLinesStyleChanged;
                if (handler != null)
                {
                    handler(null, EventArgs.Empty);
                }
            }
        }

        public static ShortcutSet ShortcutSet
        {
            get { return _shortcutSet; }
            set
            {
                if (_shortcutSet == value)
                    return;
                _shortcutSet = value;
                var handler = ShortcutSetChanged;
                if (handler != null)
                {
                    handler(null, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Takes over the ladder editor page of the system settings: its shortcut set and whether
        /// the grid is shown (a hidden grid keeps the last drawn style to restore it).
        /// </summary>
        public static void Apply(LadderEditorSettingsViewModel settings)
        {
            ShortcutSet = DefaultShortcutSets.FromName(settings.ShortcutSetName);
            GridLinesStyle = settings.GridVisible ? (_gridLinesStyle == GridLinesStyle.None ? GridLinesStyle.Dot : _gridLinesStyle) : GridLinesStyle.None;
        }
    }
}
