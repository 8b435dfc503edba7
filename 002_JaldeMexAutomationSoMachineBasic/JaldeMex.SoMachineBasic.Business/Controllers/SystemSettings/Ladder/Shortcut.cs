namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder
{
    /// <summary>
    /// The key (and an optional second key) that runs a ladder action.
    /// </summary>
    public class Shortcut
    {
        public LadderAction Action { get; set; }

        public string ShortcutKey { get; set; }

        public string AlternativeShortcutKey { get; set; }
    }
}
