using System;
using System.IO;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonHelper
{
    /// <summary>
    /// Folders installed beside the executable.
    /// </summary>
    public static class ApplicationPathHelper
    {
        public const string HelpFolderName = "Help";
        public const string LocalOfferHelpFolderName = "LocalOffer";

        /// <summary>
        /// The installation folder: the executable's folder.
        /// </summary>
        public static string ApplicationFolder
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        /// <summary>
        /// Folder of the help files and the contextual help mappings; the local offer's help
        /// lives in a sub folder of it.
        /// </summary>
        public static string GetMainHelpFilePath(bool isLocalOffer)
        {
            var helpFolder = Path.Combine(ApplicationFolder, HelpFolderName);
            return isLocalOffer ? Path.Combine(helpFolder, LocalOfferHelpFolderName) : helpFolder;
        }
    }
}
