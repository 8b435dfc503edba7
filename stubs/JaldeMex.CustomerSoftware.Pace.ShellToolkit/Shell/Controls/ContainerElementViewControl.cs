// Stands in for the Pace shell's ContainerElementViewControl: one docked view that can be maximized.
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    public class ContainerElementViewControl : ContentControl
    {
        public static readonly DependencyProperty IsMaximizedProperty =
            DependencyProperty.Register("IsMaximized", typeof(bool), typeof(ContainerElementViewControl), new PropertyMetadata(false));

        public bool IsMaximized
        {
            get { return (bool)GetValue(IsMaximizedProperty); }
            set { SetValue(IsMaximizedProperty, value); }
        }
    }
}
