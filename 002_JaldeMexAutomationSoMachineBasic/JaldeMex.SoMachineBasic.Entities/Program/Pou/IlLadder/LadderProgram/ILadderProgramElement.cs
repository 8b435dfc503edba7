namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram
{
    /// <summary>
    /// A kind of ladder element with the name it is placed under (e.g. a function block instance).
    /// </summary>
    public interface ILadderProgramElement
    {
        ProgramElementTypes ElementType { get; }

        string ElementName { get; }
    }
}
