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

        private static string _applicationFolder;

        /// <summary>
        /// The installation folder: the executable's folder unless another one is set.
        /// </summary>
        public static string ApplicationFolder
        {
            get { return _applicationFolder ?? AppDomain.CurrentDomain.BaseDirectory; }
            set { _applicationFolder = value; }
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
