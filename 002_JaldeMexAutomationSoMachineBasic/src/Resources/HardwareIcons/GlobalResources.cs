/*
 * Supplies the tree icons as System.Drawing bitmaps read from PNG files embedded in this assembly.
 * Each property passes its own name to Load, which builds the manifest resource name by putting
 * this namespace before it and ".png" after it, so adding an icon means embedding the PNG under
 * that exact name and adding a matching property. Nothing is cached: every read of a property
 * opens the resource again and returns a new Bitmap owned by the caller.
 */
using System.Drawing;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.HardwareIcons
{
    /// <summary>
    /// The icons of the hardware and program trees, embedded as PNG files beside this class.
    /// </summary>
    public class GlobalResources
    {
        /// <summary>
        /// The resource name is case-sensitive and must match the embedded file exactly, e.g. Drive
        /// becomes the namespace followed by ".Drive.png".
        /// </summary>
        private static Bitmap Load(string name)
        {
            // The stream is handed to the Bitmap and not closed here, because a Bitmap built from
            // a stream needs that stream for its whole lifetime. When no resource has the name,
            // GetManifestResourceStream returns null and the Bitmap constructor fails instead of
            // returning an empty image.
            return new Bitmap(typeof(GlobalResources).Assembly.GetManifestResourceStream(
                "JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.HardwareIcons." + name + ".png"));
        }

        public static Bitmap Drive
        {
            // Each read creates a fresh Bitmap; disposing one copy does not affect other callers,
            // so a caller that reads the icon repeatedly should keep and reuse it.
            get { return Load("Drive"); }
        }

        /// <summary>
        /// The property name and the string passed to Load are kept identical, including case and
        /// underscores, because that string alone picks the embedded file.
        /// </summary>
        public static Bitmap SoMa_Pto
        {
            get { return Load("SoMa_Pto"); }
        }

        public static Bitmap SoMa_analog_in
        {
            get { return Load("SoMa_analog_in"); }
        }

        public static Bitmap SoMa_analog_out
        {
            get { return Load("SoMa_analog_out"); }
        }

        public static Bitmap SoMa_assembly_in
        {
            get { return Load("SoMa_assembly_in"); }
        }

        public static Bitmap SoMa_assembly_out
        {
            get { return Load("SoMa_assembly_out"); }
        }

        public static Bitmap SoMa_bit
        {
            get { return Load("SoMa_bit"); }
        }

        public static Bitmap SoMa_crossreference
        {
            get { return Load("SoMa_crossreference"); }
        }

        public static Bitmap SoMa_cube
        {
            get { return Load("SoMa_cube"); }
        }

        public static Bitmap SoMa_digital_in
        {
            get { return Load("SoMa_digital_in"); }
        }

        public static Bitmap SoMa_digital_out
        {
            get { return Load("SoMa_digital_out"); }
        }

        public static Bitmap SoMa_elementProperties
        {
            get { return Load("SoMa_elementProperties"); }
        }

        public static Bitmap SoMa_fast_counter
        {
            get { return Load("SoMa_fast_counter"); }
        }

        public static Bitmap SoMa_function
        {
            get { return Load("SoMa_function"); }
        }

        public static Bitmap SoMa_grafcet
        {
            get { return Load("SoMa_grafcet"); }
        }

        public static Bitmap SoMa_holding_register
        {
            get { return Load("SoMa_holding_register"); }
        }

        public static Bitmap SoMa_input_register
        {
            get { return Load("SoMa_input_register"); }
        }

        public static Bitmap SoMa_io
        {
            get { return Load("SoMa_io"); }
        }

        public static Bitmap SoMa_memory_consumption
        {
            get { return Load("SoMa_memory_consumption"); }
        }

        public static Bitmap SoMa_nok
        {
            get { return Load("SoMa_nok"); }
        }

        public static Bitmap SoMa_pulse_gen
        {
            get { return Load("SoMa_pulse_gen"); }
        }

        public static Bitmap SoMa_symbollist
        {
            get { return Load("SoMa_symbollist"); }
        }

        public static Bitmap SoMa_system
        {
            get { return Load("SoMa_system"); }
        }

        public static Bitmap SoMa_warning
        {
            get { return Load("SoMa_warning"); }
        }

        public static Bitmap SoMa_watchlist
        {
            get { return Load("SoMa_watchlist"); }
        }

        public static Bitmap SoMa_word
        {
            get { return Load("SoMa_word"); }
        }

        /// <summary>
        /// The Transparent icons follow the same rule; the file name is typed out, not taken from
        /// the property, so renaming one without the other breaks only at run time.
        /// </summary>
        public static Bitmap TransparentCom
        {
            get { return Load("TransparentCom"); }
        }

        public static Bitmap TransparentCounter
        {
            get { return Load("TransparentCounter"); }
        }

        public static Bitmap TransparentDatalogging
        {
            get { return Load("TransparentDatalogging"); }
        }

        public static Bitmap TransparentDrum
        {
            get { return Load("TransparentDrum"); }
        }

        public static Bitmap TransparentMessage
        {
            get { return Load("TransparentMessage"); }
        }

        public static Bitmap TransparentPID
        {
            get { return Load("TransparentPID"); }
        }

        public static Bitmap TransparentPtoAdministrative
        {
            get { return Load("TransparentPtoAdministrative"); }
        }

        public static Bitmap TransparentPtoMotion
        {
            get { return Load("TransparentPtoMotion"); }
        }

        public static Bitmap TransparentRegister
        {
            get { return Load("TransparentRegister"); }
        }

        public static Bitmap TransparentRtc
        {
            get { return Load("TransparentRtc"); }
        }

        public static Bitmap TransparentScheduleBlock
        {
            get { return Load("TransparentScheduleBlock"); }
        }

        public static Bitmap TransparentShiftBitRegister
        {
            get { return Load("TransparentShiftBitRegister"); }
        }

        public static Bitmap TransparentStepCounter
        {
            get { return Load("TransparentStepCounter"); }
        }

        public static Bitmap TransparentTimer
        {
            // Like every icon here, a missing or renamed PNG shows up only when this property is
            // read.
            get { return Load("TransparentTimer"); }
        }
    }
}
