// Stands in for the Pace ShellToolkit's SECursor: the application-wide override cursor.
using System.Windows.Input;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input
{
    public static class SECursor
    {
        public static Cursor OverrideCursor
        {
            get { return Mouse.OverrideCursor; }
            set { Mouse.OverrideCursor = value; }
        }
    }
}
