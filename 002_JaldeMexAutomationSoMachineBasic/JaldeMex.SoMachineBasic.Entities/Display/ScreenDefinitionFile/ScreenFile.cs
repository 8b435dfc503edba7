namespace JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile
{
    /// <summary>
    /// The screen definition sent to the display, kept in its serialized form once written.
    /// </summary>
    public class ScreenFile
    {
        public string SerializedContent { get; set; }
    }
}
