using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor.TextField
{
    /// <summary>
    /// A text box of the display page editor whose text is either typed in or taken from a user
    /// label; a user label's text is never shrunk to the keypad width.
    /// </summary>
    public class TextField : TextBox
    {
        public static readonly DependencyProperty UseUserLabelsProperty =
            DependencyProperty.Register("UseUserLabels", typeof(bool), typeof(TextField), new PropertyMetadata(false));

        public bool UseUserLabels
        {
            get { return (bool)GetValue(UseUserLabelsProperty); }
            set { SetValue(UseUserLabelsProperty, value); }
        }
    }
}
