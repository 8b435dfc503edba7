namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// How a watched value is shown. Decimal is the first member and so the default.
    /// </summary>
    public enum ValueRepresentationTypeEnum
    {
        Decimal,
        Hex,
        Bin,
        String,
        Boolean,
        Dword,
        Enumeration
    }
}
