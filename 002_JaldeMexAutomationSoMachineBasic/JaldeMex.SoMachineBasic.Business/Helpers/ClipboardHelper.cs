using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers
{
    /// <summary>
    /// The application's clipboard of program elements: it holds the last copied elements (a
    /// copy of them) until the next copy, and tells their type.
    /// </summary>
    public static class ClipboardHelper
    {
        private static object _data;

        public static event EventHandler ClipboardChanged;

        public static void SetData(object data)
        {
            _data = data;
            var handler = ClipboardChanged;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Puts a text (an address or symbol copied from a grid) on the system clipboard.
        /// </summary>
        public static void SetTextFromClipboard(string text)
        {
            System.Windows.Clipboard.SetText(text);
        }

        /// <summary>
        /// The elements on the clipboard if they are of the type asked, else null.
        /// </summary>
        public static T GetData<T>() where T : class
        {
            return _data as T;
        }

        /// <summary>
        /// The type of the elements on the clipboard, or null when it is empty.
        /// </summary>
        public static Type GetClipboardType()
        {
            return _data != null ? _data.GetType() : null;
        }

        /// <summary>
        /// True when the clipboard holds IL instruction lines.
        /// </summary>
        public static bool IlDatas()
        {
            return GetData<string[]>() != null;
        }

        /// <summary>
        /// The copied elements of the type asked (as copy/paste data), else null.
        /// </summary>
        public static T GetXmlDataFromClipboard<T>() where T : class
        {
            return GetData<T>();
        }
    }
}
