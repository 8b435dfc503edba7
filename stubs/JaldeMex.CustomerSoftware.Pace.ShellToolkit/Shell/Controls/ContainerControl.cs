// Stands in for the Pace shell's ContainerControl: the docking container that hosts the shell's views.
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class ContainerControl : ContentControl
    {
    }
}
