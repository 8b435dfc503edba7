namespace JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation.IntelliSense.Models
{
    /// <summary>
    /// A function offered by smart coding, with the contextual help section that documents it.
    /// </summary>
    public class FunctionIntelliSenseDescriptor
    {
        public string FunctionIdentifier { get; set; }

        public string HelpSectionId { get; set; }

        public override string ToString()
        {
            return FunctionIdentifier;
        }
    }
}
