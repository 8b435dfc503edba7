using System.Collections.Generic;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.ReportTool
{
    /// <summary>
    /// A chapter of a report: its title (a bookmark of the document) and its text lines.
    /// </summary>
    public class ReportSection
    {
        public ReportSection(string title, IEnumerable<string> lines)
        {
            Title = title;
            Lines = lines.ToList();
        }

        public string Title { get; private set; }

        public IList<string> Lines { get; private set; }
    }
}
