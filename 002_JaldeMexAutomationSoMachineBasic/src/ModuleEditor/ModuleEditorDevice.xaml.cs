/*
 * Code-behind for a user control that does nothing beyond loading its layout from XAML when it is
 * constructed.
 */
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor
{
    /// <summary>
    ///   Interaction logic for ModuleEditorDevice.xaml.
    /// </summary>
    public partial class ModuleEditorDevice : UserControl
    {
        public ModuleEditorDevice()
        {
            InitializeComponent();
        }
    }
}
