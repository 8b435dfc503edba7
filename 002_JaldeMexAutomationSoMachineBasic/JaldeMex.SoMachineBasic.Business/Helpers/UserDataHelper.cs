/*
 * Keeps user settings as string pairs in an XML file under the roaming application data folder.
 * The Values property loads the file once, on first access, into a static dictionary shared by
 * every caller. Each Store updates that dictionary and rewrites the whole file, creating its
 * folder first. Retrieve returns the default when a key is absent, and the bool overload also
 * returns it when the stored text is not a bool. Store writes one element per distinct key, which
 * keeps the file loadable by ToDictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// The user's settings, kept as name/value pairs in an XML file of the user's application
    /// data folder, read on first use and written on every store.
    /// </summary>
    public static class UserDataHelper
    {
        private const string LastFolderDialogPathKey = "LastFolderDialogPath";
        public const string InvertHelpShortcutKey = "InvertHelpShortcut";

        /// <summary>
        /// The file is UserData.xml inside nested JaldeMex and SoMachineBasic folders of the user's
        /// application data folder.
        /// </summary>
        private static readonly string _filePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "JaldeMex", "SoMachineBasic", "UserData.xml");
        private static Dictionary<string, string> _values;

        public static string Retrieve(string key, string defaultValue)
        {
            string value;
            return Values.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static bool Retrieve(string key, bool defaultValue)
        {
            bool value;
            // bool.TryParse accepts "True" or "false" in any case; a missing key gives null, which
            // fails the parse and returns the default.
            return bool.TryParse(Retrieve(key, null), out value) ? value : defaultValue;
        }

        public static void Store(string key, string value)
        {
            // Null is stored as an empty string, so the string Retrieve then returns "" instead of
            // its default.
            Values[key] = value ?? string.Empty;
            Directory.CreateDirectory(Path.GetDirectoryName(_filePath));
            // Writes a UserData root with one Value element per key, holding the key in a Key
            // attribute and the value as the element's text.
            new XElement("UserData", Values.Select(v => new XElement("Value", new XAttribute("Key", v.Key), v.Value))).Save(_filePath);
        }

        public static string RetrieveLastFolderDialogPath()
        {
            return Retrieve(LastFolderDialogPathKey, string.Empty);
        }

        public static void StoreLastFolderDialogPath(string path)
        {
            Store(LastFolderDialogPathKey, path);
        }

        public static bool RetrieveInvertHelpShortcut()
        {
            return Retrieve(InvertHelpShortcutKey, false);
        }

        private static Dictionary<string, string> Values
        {
            get
            {
                // Loaded once. A missing file starts an empty dictionary, and the first Store
                // creates the file.
                if (_values == null)
                {
                    _values = File.Exists(_filePath)
                        ? XElement.Load(_filePath).Elements("Value").ToDictionary(e => (string)e.Attribute("Key"), e => e.Value)
                        : new Dictionary<string, string>();
                }

                return _values;
            }
        }
    }
}
