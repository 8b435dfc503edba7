using System;
using System.IO;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files
{
    public static class FileHelper
    {
        /// <summary>Joins the paths of several files chosen at once into one string.</summary>
        public const char FileListSeparator = '|';

        /// <summary>
        /// The name with each character a file name cannot hold replaced by "_".
        /// </summary>
        public static string CleanFilename(string fileName)
        {
            var invalid = Path.GetInvalidFileNameChars();
            var chars = fileName.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (Array.IndexOf(invalid, chars[i]) >= 0)
                {
                    chars[i] = '_';
                }
            }
            return new string(chars);
        }

        /// <summary>
        /// True when the file can be opened for writing (it is neither read-only nor locked).
        /// </summary>
        public static bool IsWritable(string path)
        {
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.None))
                {
                    return true;
                }
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// True when the path is rooted, has a file name and no invalid character.
        /// </summary>
        public static bool IsValidFilePath(string path)
        {
            try
            {
                return !string.IsNullOrWhiteSpace(path) && path.IndexOfAny(Path.GetInvalidPathChars()) < 0
                       && Path.IsPathRooted(path) && !string.IsNullOrEmpty(Path.GetFileName(path));
            }
            catch (ArgumentException)
            {
                return false;
            }
        }
    }
}
