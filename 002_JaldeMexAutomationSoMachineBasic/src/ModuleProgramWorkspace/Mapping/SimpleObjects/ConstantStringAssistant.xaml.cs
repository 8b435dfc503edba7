using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.MemoryObjects;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
// ReSharper disable IdentifierTypo

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.SimpleObjects
{
    /// <summary>
    /// Interaction logic for ConstantStringAssistant.xaml
    /// </summary>
    public partial class ConstantStringAssistant
    {
        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ConstantStringAssistant"/> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public ConstantStringAssistant(Window owner)
        {
            InitializeComponent();
            // The view model is captured when DataContext changes so the window-closing and key
            // handlers can reach its commands; a DataContext of any other type leaves the previous
            // one in place.
            DataContextChanged += ConstantStringAssistantDataContextChanged;
            _owner = owner;

            if (_owner != null)
            {
                // Closing the owner window by other means (title bar, Alt+F4) is treated as cancel
                // through OwnerClosing.
                _owner.Closing += OwnerClosing;
            }
        }

        #endregion

        #region Private fields

        private readonly Window _owner;
        private ConstantStringAssistantViewModel _dataContext;

        #endregion

        #region Private methods

        /// <summary>
        /// Constants the string assistant data context changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ConstantStringAssistantDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (DataContext is ConstantStringAssistantViewModel)
            {
                _dataContext = (ConstantStringAssistantViewModel) DataContext;
            }
        }

        /// <summary>
        /// Owners the closing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="CancelEventArgs"/> instance containing the event data.</param>
        private void OwnerClosing(object sender, CancelEventArgs e)
        {
            // Closing before any view model is assigned does nothing.
            if (_dataContext != null)
            {
                _dataContext.CancelConstantStringCommand.Execute(null);
            }
        }

        /// <summary>
        /// Handles the ButtonClick event of the Button control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OkButtonClick(object sender, RoutedEventArgs e)
        {
            if (_owner != null)
            {
                // Unhooking first keeps Close from also running the cancel command through
                // OwnerClosing.
                _owner.Closing -= OwnerClosing;
                _owner.Close();
            }
        }

        /// <summary>
        /// Handles the ButtonClick event of the Button control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CancelButtonClick(object sender, RoutedEventArgs e)
        {
            if (_owner != null)
            {
                // Cancel only closes the window; with the handler removed first,
                // CancelConstantStringCommand is not executed on this path.
                _owner.Closing -= OwnerClosing;
                _owner.Close();
            }
        }

        /// <summary>
        /// Handles the KeyDown event of the TxtBx control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void TxtBxKeyDown(object sender, KeyEventArgs e)
        {
            // Enter applies the value and closes; without a view model the key is ignored and the
            // window stays open.
            if ((e.Key == Key.Enter || e.Key == Key.Return) && _dataContext != null)
            {
                _dataContext.ApplyConstantStringCommand.Execute(null);
                if (_owner != null)
                {
                    // Removed before Close so the apply is not followed by a cancel from
                    // OwnerClosing.
                    _owner.Closing -= OwnerClosing;
                    _owner.Close();
                }
            }
        }

        /// <summary>
        /// Grids the loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            TxtBx.Focus();
            // Places the caret after any existing text so typing appends rather than inserts at
            // the start.
            TxtBx.CaretIndex = TxtBx.Text.Length;
        }

        #endregion
    }
}
