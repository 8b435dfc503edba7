namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram
{
    /// <summary>
    /// A kind of ladder element, as chosen in the toolbars and placed in a rung.
    /// </summary>
    public class LadderProgramElement
    {
        public LadderProgramElement(ProgramElementTypes elementType)
        {
            ElementType = elementType;
        }

        public ProgramElementTypes ElementType { get; private set; }
    }
}
