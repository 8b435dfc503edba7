namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation
{
    /// <summary>
    /// An IL line whose escape pairs were replaced by placeholders, with what puts them back.
    /// </summary>
    public class ConvertedInstruction
    {
        public ConvertedInstruction(string instruction, ConvertedExpression convertedExpression)
        {
            Instruction = instruction;
            ConvertedExpression = convertedExpression;
        }

        public string Instruction { get; private set; }

        public ConvertedExpression ConvertedExpression { get; private set; }
    }
}
