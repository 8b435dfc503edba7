namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// The ladder editor's settings: the grid cell size in pixels and the keyboard shortcut set in use.
    /// </summary>
    public static class LadderSettings
    {
        public const int CellWidth = 100;

        public const int CellHeight = 20;

        /// <summary>
        /// The shortcut set chosen in the system settings; null until one is chosen.
        /// </summary>
        public static ShortcutSet ShortcutSet { get; set; }
    }
}
