/*
 * Sets up one simulator for the whole test run and gives the tests reflection helpers. Its static
 * constructor copies the sample catalog and hardware configuration into a fresh temp folder and
 * loads that configuration. This must happen before any I/O singleton or the dialog is created,
 * which is why RuleTests touches Dir. The status dialog is then made and shown lazily on first
 * use.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using M2XXBDLG;

namespace Tests.Part001
{
    /// <summary>
    /// One simulator per test run (its classes are singletons): the sample configuration, copied
    /// with its catalog to a temp folder, and the status dialog shown for it.
    /// </summary>
    static class Sim
    {
        /// <summary>
        /// A new GUID gives every run its own folder, so runs never share or overwrite each other's
        /// files.
        /// </summary>
        public static readonly string Dir = Path.Combine(Path.GetTempPath(), "m2xx" + Guid.NewGuid().ToString("N"));
        public static readonly string Xml = Path.Combine(Dir, "hwconfig.xml");
        /// <summary>
        /// Tests compare a label's ForeColor with this colour to see whether an input or output is
        /// shown as on.
        /// </summary>
        public static readonly Color Green = Color.FromArgb(79, 166, 0);
        /// <summary>
        /// Stands in for a single left click at (0, 0) when passing mouse handlers their arguments.
        /// </summary>
        public static readonly MouseEventArgs Left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
        static IDD_STATUS_DIALOG dialog;

        static Sim()
        {
            // The sample folder is found by climbing four levels up from the test assembly's
            // folder.
            string sample = Path.Combine(Path.GetDirectoryName(typeof(Sim).Assembly.Location), "..", "..", "..", "..", "001_M2XXBDLG", "sample");
            Directory.CreateDirectory(Dir);
            foreach (string f in Directory.GetFiles(Path.Combine(sample, "catalog")))
                File.Copy(f, Path.Combine(Dir, Path.GetFileName(f)));
            // The catalog files sit next to the copied configuration, so a catalog folder entry of
            // "catalog" is rewritten to ".", the same folder.
            File.WriteAllText(Xml, File.ReadAllText(Path.Combine(sample, "hwconfig.xml")).Replace(">catalog<", ">.<"));
            HwConfigurationXml.load(Xml);
        }

        public static IDD_STATUS_DIALOG Dialog
        {
            get
            {
                if (dialog == null)
                {
                    // The state is set to stRUN before Show, and DoEvents then handles the pending
                    // window messages once before tests read the controls.
                    dialog = IDD_STATUS_DIALOG.getInstance();
                    Module1.simulatorState = SIM_STATES.stRUN;
                    dialog.Show();
                    Application.DoEvents();
                }
                return dialog;
            }
        }

        public static T F<T>(object o, string name)
        {
            // GetField on the runtime type with NonPublic | Instance does not find private fields
            // declared in base classes, and a missing name yields null and then a
            // NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        public static void Call(object o, string name, params object[] args)
        {
            // Invoke wraps any exception the handler throws in a TargetInvocationException, and a
            // missing method name fails with a NullReferenceException.
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        /// <summary>
        /// A device description as CpuConfiguration, CartridgeConf and PanelFactory read it.
        /// </summary>
        public static string DevDesc(string file, string strings, string device = "")
        {
            // The file is written into the run's temp folder and overwrites any earlier file of
            // the same name.
            string path = Path.Combine(Dir, file);
            // The strings go into a single en-GB language block, and the device part defaults to
            // an empty Device element.
            File.WriteAllText(path, "<DeviceDescription xmlns='http://www.3s-software.com/schemas/DeviceDescription-1.0.xsd'><Strings><Language lang='en-GB'>"
                + strings + "</Language></Strings><Device>" + device + "</Device></DeviceDescription>");
            return path;
        }
    }
}
