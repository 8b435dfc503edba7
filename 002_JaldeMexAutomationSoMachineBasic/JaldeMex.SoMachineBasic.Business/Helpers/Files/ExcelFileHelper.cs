using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files
{
    /// <summary>
    /// Writes tables to spreadsheet files: comma-separated values that a spreadsheet opens.
    /// </summary>
    public static class ExcelFileHelper
    {
        public const string DefaultExtension = ".csv";

        /// <summary>
        /// One line per row; a cell holding a comma, a quote or a line break is quoted.
        /// </summary>
        public static void WriteRows(string filePath, IEnumerable<IEnumerable<string>> rows)
        {
            var text = new StringBuilder();
            foreach (var row in rows)
            {
                text.AppendLine(string.Join(",", row.Select(Quote)));
            }
            File.WriteAllText(filePath, text.ToString(), Encoding.UTF8);
        }

        private static string Quote(string cell)
        {
            cell = cell ?? string.Empty;
            if (cell.IndexOfAny(new[] { ',', '"', '\n', '\r' }) < 0)
            {
                return cell;
            }
            return "\"" + cell.Replace("\"", "\"\"") + "\"";
        }
    }
}
