using System;
using System.Windows.Forms;

namespace M2XXBDLG.Start
{
    /// <summary>
    /// Starts the simulator's status panel for the hardware configuration XML given as the only
    /// argument, e.g. sample/hwconfig.xml.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            HwConfigurationXml.load(args[0]);
            IDD_STATUS_DIALOG dialog = IDD_STATUS_DIALOG.getInstance();
            // Running from here on: the companion windows follow the dialog's window state.
            Module1.simulatorState = SIM_STATES.stRUN;
            Application.Run(dialog);
        }
    }
}
