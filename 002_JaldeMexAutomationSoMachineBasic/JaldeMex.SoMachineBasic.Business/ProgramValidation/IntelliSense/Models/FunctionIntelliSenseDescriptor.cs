namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation.IntelliSense.Models
{
    /// <summary>
    /// A function offered by smart coding, with the contextual help section that documents it.
    /// </summary>
    public class FunctionIntelliSenseDescriptor
    {
        public string FunctionIdentifier { get; set; }

        public string HelpSectionId { get; set; }

        /// <summary>True when the arguments go in parentheses, as in ABS(%MW0); false as in INC %MW0.</summary>
        public bool UseParenthesis { get; set; }

        public override string ToString()
        {
            return FunctionIdentifier;
        }
    }
}
