namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    /// <summary>
    /// The language a new unit is written in.
    /// </summary>
    public enum LanguageType
    {
        IlLadder,
        Grafcet,
        ST,
        FBD,
        LD = IlLadder,
        Il = IlLadder
    }
}
