using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    /// <summary>
    /// Custom behavior for ComboBox
    /// </summary>
    public static class ComboBoxBehavior
    {
        /// <summary>
        /// Automatically open ComboBox's drop down when the combo box is loaded
        /// </summary>
        public static readonly DependencyProperty AutomaticExpansionProperty =
            DependencyProperty.RegisterAttached("AutomaticExpansion", typeof(bool), typeof(ComboBoxBehavior), new UIPropertyMetadata(false, OnAutomaticExpansionPropertyChanged));

        /// <summary>
        /// Gets the AutomaticExpansion property.  This dependency property 
        /// indicates whether the drop down opens automatically when the combo box is loaded.
        /// </summary>
        public static bool GetAutomaticExpansion(DependencyObject obj)
        {
            return (bool)obj.GetValue(AutomaticExpansionProperty);
        }

        /// <summary>
        /// Sets the AutomaticExpansion property.  This dependency property 
        /// indicates whether the drop down opens automatically when the combo box is loaded.
        /// </summary>
        public static void SetAutomaticExpansion(DependencyObject obj, bool value)
        {
            obj.SetValue(AutomaticExpansionProperty, value);
        }

        /// <summary>
        /// On automatic expansion property changed
        /// </summary>
        /// <param name="d">Dependency Object</param>
        /// <param name="e">Event Aguments</param>
        private static void OnAutomaticExpansionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var comboBox = d as ComboBox;
            // Only ComboBox targets are handled; setting the property on any other element, or
            // with a non-bool value, is silently ignored.
            if (comboBox == null || !(e.NewValue is bool)) return;
            if ((bool)e.NewValue)
            {
                // Each true assignment adds another Loaded handler, so the handler is attached
                // once per change to true, not once per combo box.
                comboBox.Loaded += OnComboBoxLoaded;
            }
            else
            {
                comboBox.Loaded -= OnComboBoxLoaded;
            }
        }

        /// <summary>
        /// Called when combobox is loaded.
        /// Open combo box automatically
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        private static void OnComboBoxLoaded(object sender, System.EventArgs e)
        {
            // Loaded fires again whenever the combo box is re-added to the visual tree, so the
            // drop-down reopens each time it is shown.
            var comboBox = sender as ComboBox;
            // A disabled or hidden combo box is left closed, so the drop-down never pops open for
            // a control the user cannot see or use.
            if (comboBox != null && comboBox.IsEnabled && comboBox.IsVisible)
            {
                comboBox.IsDropDownOpen = true;
            }
        }
    }
}
