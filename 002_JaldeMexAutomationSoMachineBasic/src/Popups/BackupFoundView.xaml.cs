/*
 * Popup content that lists found backups. Double-clicking while an entry is selected runs the
 * presenter's open command and then closes the owning popup. The button closes the popup without
 * any action. The presenter is taken from DataContext, not from the constructor, and a null owner
 * means nothing is closed.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups
{
    /// <summary>
    /// Interaction logic for BackupFoundView.xaml
    /// </summary>
    public partial class BackupFoundView :  UserControl
    {
        private PopupWindows _owner;

        public BackupFoundView(PopupWindows owner)
        {
            _owner = owner;
            InitializeComponent();
        }

        private void ListBox_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var presenter = DataContext as BackupFoundPresenter;

            if (presenter != null)
            {
                 // A double-click with nothing selected does nothing and leaves the popup open.
                 if (presenter.Selection != null)
                {
                    // The popup closes only after Execute has returned.
                    presenter.OpenCommand.Execute(null);
                    if (_owner != null)
                        _owner.Close();
                }
            }
        }

        

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            if (_owner != null)
                _owner.Close();
        }

    }
}
