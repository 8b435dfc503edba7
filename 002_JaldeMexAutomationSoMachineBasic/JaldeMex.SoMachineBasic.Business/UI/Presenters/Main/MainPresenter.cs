using System.Diagnostics;
using System.IO;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main
{
    /// <summary>
    /// Presenter of the main window: the tab status icons navigate through its attached view and
    /// F1 opens the help through it.
    /// </summary>
    public class MainPresenter : MainController
    {
        public const string HelpFileName = "Help.chm";

        /// <summary>
        /// The start of the help viewer for a chapter (the whole help for an empty chapter), in the
        /// local offer's help or the main one; null when that help file is not installed.
        /// </summary>
        public ProcessStartInfo GetHelpStartInfo(string chapter, bool isXintu)
        {
            var helpFile = Path.Combine(ApplicationPathHelper.GetMainHelpFilePath(isXintu), HelpFileName);
            if (!File.Exists(helpFile))
            {
                return null;
            }

            return string.IsNullOrEmpty(chapter)
                ? new ProcessStartInfo(helpFile) { UseShellExecute = true }
                : new ProcessStartInfo("hh.exe", "\"" + helpFile + "::/" + chapter + "\"") { UseShellExecute = true };
        }

        /// <summary>
        /// Opens the help at the chapter when the help file exists.
        /// </summary>
        public void HelpExecute(string chapter, bool isXintu)
        {
            var startInfo = GetHelpStartInfo(chapter, isXintu);
            if (startInfo != null)
            {
                Process.Start(startInfo);
            }
        }
    }
}
