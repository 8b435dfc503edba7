namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.Mapping.FunctionBlocks.Pto
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.Pto;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;

    /// <summary>
    /// Interaction logic for MotionTaskTablesAssistant.xaml
    /// </summary>
    public partial class MotionTaskTablesAssistant : UserControl
    {
        private readonly Window _owner;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MotionTaskTablesAssistant" /> class.
        /// </summary>
        /// <param name="owner">The owner.</param>
        public MotionTaskTablesAssistant(Window owner)
        {
            this.InitializeComponent();

            // The owner is stored before the handler is attached, so every later data context
            // change can pass it on to the view model.
            this._owner = owner;
            var gridColumnResizeHelper = new GridColumnResizeHelper();
            gridColumnResizeHelper.AjustColumnsSize(this.dataGrid, new List<int> { 12 });
            // The assistant is initialised on every data context change, not once, so a
            // replacement view model also receives the owner and chart.
            this.DataContextChanged += OnDataContextChanged;
        }

        /// <summary>
        /// Called when [data context changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var viewModel = this.DataContext as MotionTaskTablesAssistantViewModel;
            // A null or foreign data context is ignored, which leaves the previous view model's
            // chart wiring untouched.
            if (viewModel != null)
            {
                viewModel.InitializeAssistant(this._owner, this.StepsChart);
            }
        }

        /// <summary>
        /// Called when [apply button click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnApplyButtonClick(object sender, RoutedEventArgs e)
        {
            // Pending cell edits are committed before the button's bound command acts on the data.
            EndEdit();
        }

        /// <summary>
        /// Called when [cancel button click].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void OnCancelButtonClick(object sender, RoutedEventArgs e)
        {
            // Cancel takes the same path as Apply, so it also tries to commit the pending cell
            // edit.
            EndEdit();
        }

        /// <summary>
        /// Called when [context menu opening].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ContextMenuEventArgs"/> instance containing the event data.</param>
        void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var contextMenu = (FrameworkElement)sender;
            // A context menu sits outside the visual tree and does not inherit the grid's
            // DataContext, so it is assigned each time before the menu shows.
            if (contextMenu != null && contextMenu.ContextMenu != null)
            {
                contextMenu.ContextMenu.DataContext = this.dataGrid.DataContext;
            }
        }

        /// <summary>
        /// Called when [combobox opened].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnComboboxOpened(object sender, EventArgs e)
        {
            var viewModel = this.DataContext as MotionTaskTablesAssistantViewModel;
            if (viewModel != null)
            {
                // Availability is recomputed just before the list drops down, so the choices
                // reflect steps edited since it last opened.
                viewModel.UpdateSelectedStepAvailability();
            }
        }

        /// <summary>
        /// Ends the edition of the grid.
        /// </summary>
        private void EndEdit()
        {
            if (this.dataGrid == null)
            {
                return;
            }

            // Any failure while committing falls back to discarding the edit, which leaves the
            // grid out of edit mode either way.
            try
            {
                this.dataGrid.EndEdit();
            }
            catch
            {
                this.dataGrid.CancelEdit();
            }
        }
    }
}
