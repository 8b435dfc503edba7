namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping
{
    /// <summary>
    /// Which memory or constant objects are shown: words (Real), double words (Input) or floats.
    /// The constants view picks its columns by the first names, the online grid behaviour reads
    /// the same kinds under the last two.
    /// </summary>
    public enum MemoryTypeEnum
    {
        Real,
        Input,
        Float,
        ConstantDoubleWords = Input,
        ConstantMemoryFloats = Float
    }
}
