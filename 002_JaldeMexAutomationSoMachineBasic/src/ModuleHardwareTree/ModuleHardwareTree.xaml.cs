/*
 * Code-behind for a hardware tree that takes its presenter from the view's resources, passes tree
 * selection to that presenter and drives in-place renaming of tree items. A newly selected item
 * view model is written to the presenter's tree view model and then published. Renaming ends
 * through the presenter with the typed text, or with null when cancelled, on Enter, Escape or loss
 * of focus.
 */
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree.ViewModel;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleHardwareTree
{
    /// <summary>
    /// Interaction logic for ModuleHardwareTree.xaml
    /// </summary>
    public partial class ModuleHardwareTree : UserControl
    {
        readonly ModuleHardwareTreePresenter _presenter;
        /// <summary>
        /// Initializes a new instance of the <see cref="ModuleHardwareTree"/> class.
        /// </summary>
        public ModuleHardwareTree()
        {
            InitializeComponent();

            // The resource under "PresenterKey" can only be found after InitializeComponent has
            // loaded the markup; a missing key makes FindResource throw, and a resource of another
            // type fails the cast.
            _presenter = (ModuleHardwareTreePresenter)this.FindResource("PresenterKey");
        }

        /// <summary>
        /// Gets the presenter behind this view.
        /// </summary>
        /// <value>The xamlBehind presenter.</value>
        public ModuleHardwareTreePresenter Presenter
        {
            get { return _presenter; }
        }

        private void TreeViewSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            HardwareTreeItemViewModel hardwareTreeItemViewModel = e.NewValue as HardwareTreeItemViewModel;
            // A cleared selection, or a selected item of another type, leaves the presenter
            // unchanged.
            if (hardwareTreeItemViewModel != null && _presenter != null)
            {
                _presenter.HardwareTreeViewModel.SelectedItem = hardwareTreeItemViewModel;
                _presenter.PublishSelectionChange();
            }
        }

        /// <summary>
        /// The name opens ready to be typed over.
        /// </summary>
        private void RenameTextBoxIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var textBox = (TextBox)sender;
            if (textBox.IsVisible)
            {
                textBox.Focus();
                textBox.SelectAll();
            }
        }

        /// <summary>
        /// Enter ends the renaming with the typed name, Escape with none (cancelled).
        /// </summary>
        private void RenameTextBoxKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Enter || e.Key == System.Windows.Input.Key.Escape)
            {
                EndRename((TextBox)sender, e.Key == System.Windows.Input.Key.Enter);
                // Marking the key as handled stops it from going on to other handlers.
                e.Handled = true;
            }
        }

        private void RenameTextBoxLostFocus(object sender, RoutedEventArgs e)
        {
            // Losing focus counts as accepting the typed name.
            EndRename((TextBox)sender, true);
        }

        private void EndRename(TextBox textBox, bool accept)
        {
            var item = textBox.DataContext as HardwareTreeItemViewModel;
            // Only an item that is still in edit mode and is the tree's selected item ends its
            // rename; text boxes bound to anything else are ignored.
            if (item != null && item.IsInEditMode && item == _presenter.HardwareTreeViewModel.SelectedItem)
            {
                _presenter.EndRename(accept ? textBox.Text : null);
            }
        }
    }
}
