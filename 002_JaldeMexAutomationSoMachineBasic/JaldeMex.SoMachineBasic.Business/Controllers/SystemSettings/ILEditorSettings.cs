namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// The geometry of the IL editor.
    /// </summary>
    public static class ILEditorSettings
    {
        public const double InstructionLineHeight = 22;
    }
}
