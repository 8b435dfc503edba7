namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram
{
    /// <summary>
    /// A kind of ladder element, as chosen in the toolbars and placed in a rung.
    /// </summary>
    public class LadderProgramElement : ILadderProgramElement
    {
        public LadderProgramElement(ProgramElementTypes elementType)
        {
            ElementType = elementType;
        }

        public LadderProgramElement(ProgramElementTypes elementType, string elementName)
            : this(elementType)
        {
            ElementName = elementName;
        }

        public ProgramElementTypes ElementType { get; private set; }

        public string ElementName { get; private set; }
    }
}
