namespace JaldeMex.Automation.SoMachineBasic.Business.Services.ProjectComparison
{
    /// <summary>
    /// One setting of a section (hardware, software, display) as it stands in each compared
    /// project; a side that lacks it holds null.
    /// </summary>
    public class ReportConfigurationDiff
    {
        public ReportConfigurationDiff(string section, string name, string value1, string value2)
        {
            Section = section;
            Name = name;
            Value1 = value1;
            Value2 = value2;
        }

        public string Section { get; private set; }

        public string Name { get; private set; }

        public string Value1 { get; private set; }

        public string Value2 { get; private set; }

        public bool AreEqual()
        {
            return Value1 == Value2;
        }
    }
}
