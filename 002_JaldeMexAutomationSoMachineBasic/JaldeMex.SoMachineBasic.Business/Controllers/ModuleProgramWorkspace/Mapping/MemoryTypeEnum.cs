namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// How the memory or constant words are shown: as words, input-like values, floats, or as the
    /// double words / floats of the constants.
    /// </summary>
    public enum MemoryTypeEnum
    {
        Real,
        Input,
        Float,
        ConstantDoubleWords,
        ConstantMemoryFloats
    }
}
