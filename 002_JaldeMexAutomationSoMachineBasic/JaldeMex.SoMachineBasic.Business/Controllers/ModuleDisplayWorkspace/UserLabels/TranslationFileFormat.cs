namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels
{
    /// <summary>
    /// The file formats of exported translations: comma or tab separated.
    /// </summary>
    public enum TranslationFileFormat
    {
        Csv,
        Text
    }
}
