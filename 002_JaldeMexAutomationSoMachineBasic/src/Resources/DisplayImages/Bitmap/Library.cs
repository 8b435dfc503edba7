/*
 * Serves page icons through a ResourceManager that skips resource tables and reads PNG streams
 * from the assembly, building a new Bitmap on each lookup.
 */
using System.Drawing;
using System.Globalization;
using System.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.DisplayImages.Bitmap
{
    /// <summary>
    /// The icons of the display pages, embedded as PNG files beside this class; an icon not
    /// embedded is null.
    /// </summary>
    public class Library
    {
        private static ResourceManager _resourceManager;

        public static ResourceManager ResourceManager
        {
            // Created on the first read and reused after that.
            get { return _resourceManager ?? (_resourceManager = new EmbeddedImageResourceManager()); }
        }

        private class EmbeddedImageResourceManager : ResourceManager
        {
            public override object GetObject(string name)
            {
                return GetObject(name, CultureInfo.CurrentUICulture);
            }

            /// <summary>
            /// The culture is ignored, so every culture gets the same image.
            /// </summary>
            public override object GetObject(string name, CultureInfo culture)
            {
                // The name is the class's namespace, then the name, then .png: a name of Save
                // looks for the namespace followed by .Save.png.
                var stream = typeof(Library).Assembly.GetManifestResourceStream(typeof(Library).Namespace + "." + name + ".png");
                return stream == null ? null : new System.Drawing.Bitmap(stream);
            }
        }
    }
}
