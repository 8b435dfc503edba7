namespace JaldeMex.Automation.SoMachineBasic.Business.Services.ProjectComparison
{
    /// <summary>
    /// One IL line of a rung as it stands in each of the two compared projects; a side with no
    /// such line holds null.
    /// </summary>
    public class ReportIlLineDiff
    {
        public ReportIlLineDiff(string pouName, string rungName, int lineNumber, string line1, string line2)
        {
            PouName = pouName;
            RungName = rungName;
            LineNumber = lineNumber;
            Line1 = line1;
            Line2 = line2;
        }

        public string PouName { get; private set; }

        public string RungName { get; private set; }

        public int LineNumber { get; private set; }

        public string Line1 { get; private set; }

        public string Line2 { get; private set; }

        /// <summary>
        /// Lines are equal when both sides hold the same text, blanks around it aside.
        /// </summary>
        public bool AreEqual()
        {
            return Line1 != null && Line2 != null && Line1.Trim() == Line2.Trim();
        }
    }
}
