/*
 * Checks how the main presenter builds the F1 help launch: which compiled help file and chapter it
 * opens, and that it starts nothing when the targeted help is missing. Each test writes
 * placeholder help files into the folders the path helper gives, and the main-help folder is
 * deleted again on dispose.
 */
using System;
using System.IO;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, the start: F1 help through the main presenter.
    /// </summary>
    public class ShellHelpTests : IDisposable
    {
        /// <summary>
        /// The main-help folder, kept so Dispose can remove it and leave no installed help behind
        /// for the next test.
        /// </summary>
        private readonly string _dir = ApplicationPathHelper.GetMainHelpFilePath(false);

        public void Dispose()
        {
            if (Directory.Exists(_dir))
            {
                Directory.Delete(_dir, true);
            }
        }

        /// <summary>
        /// The file only has to exist, so its content is a placeholder. The presenter looks it up
        /// by folder plus MainPresenter.HelpFileName, which is why the same name is used here.
        /// </summary>
        private string InstallHelp(bool localOffer)
        {
            var folder = ApplicationPathHelper.GetMainHelpFilePath(localOffer);
            Directory.CreateDirectory(folder);
            var file = Path.Combine(folder, MainPresenter.HelpFileName);
            File.WriteAllText(file, "help");
            return file;
        }

        [Fact]
        public void HelpOpensTheChapterOfTheTargetedFamilysHelp()
        {
            var main = InstallHelp(false);
            var local = InstallHelp(true);
            var presenter = new MainPresenter();

            // A chapter opens through hh.exe with one quoted argument of the form file::/chapter.
            // For a local file at C:\h\x.chm this gives "C:\h\x.chm::/Timers.htm".
            var start = presenter.GetHelpStartInfo("Timers.htm", true);
            Assert.Equal("hh.exe", start.FileName);
            Assert.Equal("\"" + local + "::/Timers.htm\"", start.Arguments);

            // No chapter opens the whole help of the family.
            Assert.Equal(main, presenter.GetHelpStartInfo(string.Empty, false).FileName);
        }

        [Fact]
        public void HelpIsNotStartedWhenTheFamilysHelpIsNotInstalled()
        {
            InstallHelp(false);
            var presenter = new MainPresenter();

            // Only the main help exists, so asking for the local one gives null instead of falling
            // back to the main file. HelpExecute then has to return without throwing, which the
            // next call shows.
            Assert.Null(presenter.GetHelpStartInfo("Timers.htm", true));
            presenter.HelpExecute("Timers.htm", true);
        }
    }
}
