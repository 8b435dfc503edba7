namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Which constants an export writes, and how: %KW as decimal or ASCII, %KD, %KF.
    /// </summary>
    public enum ConstantExportType
    {
        DecWord,
        AsciiWord,
        Double,
        Float
    }
}
