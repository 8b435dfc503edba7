using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using Xceed.Wpf.DataGrid;
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    public class CopyPasteGridBehavior
    {
        /// <summary>
        /// Resolved once, when the class is first used; the service locator must already hold an
        /// IProgramWorkspaceController by then, or type initialization fails.
        /// </summary>
        private static IProgramWorkspaceController ProgramWorkspaceController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();

        /// <summary>
        /// Copy and paste of function block configuration in the grid control
        /// </summary>
        public static readonly DependencyProperty ActivateCopyPasteProperty =
            DependencyProperty.RegisterAttached("ActivateCopyPaste", typeof(bool), typeof(GridControlBehavior), new UIPropertyMetadata(false, OnActivateCopyPastePropertyChanged));

        /// <summary>
        /// Copy of object text in the grid control
        /// </summary>
        public static readonly DependencyProperty SimpleCopyPasteProperty =
            DependencyProperty.RegisterAttached("SimpleCopyPaste", typeof(bool), typeof(GridControlBehavior), new UIPropertyMetadata(false, OnSimpleCopyPastePropertyChanged));

        /// <summary>
        /// Gets the ActivateCopyPaste property.  This dependency property indicates whether
        /// copy and paste of function block configuration is enabled in the grid control
        /// </summary>
        public static bool GetActivateCopyPaste(DependencyObject obj)
        {
            return (bool)obj.GetValue(ActivateCopyPasteProperty);
        }

        /// <summary>
        /// sets the ActivateCopyPaste property.  This dependency property indicates whether
        /// copy and paste of function block configuration is enabled in the grid control
        /// </summary>
        public static void SetActivateCopyPaste(DependencyObject obj, bool value)
        {
            obj.SetValue(ActivateCopyPasteProperty, value);
        }

        /// <summary>
        /// Gets the SimpleCopyPaste property.  This dependency property with no cell edits
        /// </summary>
        public static bool GetSimpleCopyPaste(DependencyObject obj)
        {
            return (bool)obj.GetValue(SimpleCopyPasteProperty);
        }

        /// <summary>
        /// sets the SimpleCopyPaste property.  This dependency property with no cell edits
        /// </summary>
        public static void SetSimpleCopyPaste(DependencyObject obj, bool value)
        {
            obj.SetValue(SimpleCopyPasteProperty, value);
        }

        /// <summary>
        /// Called when [simple copy paste property changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnSimpleCopyPastePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as GridControl;
            if (grid == null || !(e.NewValue is bool)) return;
            if ((bool)e.NewValue)
            {
                if (grid.ContextMenu == null)
                {
                    // A context menu already set on the grid is kept; the shared resource is only
                    // a default, and it must be reachable from the grid's resource scope.
                    grid.ContextMenu = grid.FindResource("CopySearchObjectContextMenu") as ContextMenu;
                }

                grid.ContextMenuOpening += OnContextMenuOpening;
                grid.SelectionChanged += GridOnSelectionChanged;
                grid.PreviewKeyDown += OnGridKeyDownSimpleObject;
            }
            else
            {
                grid.ContextMenuOpening -= OnContextMenuOpening;
                grid.SelectionChanged -= GridOnSelectionChanged;
                grid.PreviewKeyDown -= OnGridKeyDownSimpleObject;
                // Turning the behavior off clears the context menu even when it was not set by
                // this behavior.
                grid.ContextMenu = null;
            }
        }

        /// <summary>
        /// Called when [activate copy paste property changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnActivateCopyPastePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var grid = d as GridControl;
            if (grid == null || !(e.NewValue is bool)) return;
            if ((bool)e.NewValue)
            {
                // Unlike the simple mode, this always replaces any existing context menu with the
                // function block menu.
                grid.ContextMenu = grid.FindResource("CopyPasteFunctionBlockContextMenu") as ContextMenu;
                grid.ContextMenuOpening += OnContextMenuOpening;
                grid.SelectionChanged += GridOnSelectionChanged;
                grid.PreviewKeyDown += OnGridKeyDownFunctionBlock;
            }
            else
            {
                grid.ContextMenuOpening -= OnContextMenuOpening;
                grid.SelectionChanged -= GridOnSelectionChanged;
                grid.PreviewKeyDown -= OnGridKeyDownFunctionBlock;
                grid.ContextMenu = null;
            }
        }

        /// <summary>
        /// Determines whether the specified grid is being edited.
        /// </summary>
        /// <param name="grid">The grid.</param>
        /// <returns>
        ///   <c>true</c> if the specified grid is being edited; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsBeingEdited(GridControl grid)
        {
            if (grid == null)
            {
                return false;
            }
            // True when any visible cell in any selected row is in edit mode; rows with no
            // container, such as virtualized rows, are skipped.
            return (from object item in grid.SelectedItems
                    select grid.GetContainerFromItem(item) into cell
                    where cell != null
                    select TreeHelper.FindVisualChildren<DataCell>(cell as DataRow)
                        into dataCells
                        where dataCells.Any(cell => cell.IsBeingEdited)
                        select dataCells.Any(cell => cell.IsBeingEdited)).Any();
        }

        /// <summary>Gets the selected address.</summary>
        /// <returns>The address of the first selected object.</returns>
        private static string GetSelectedAddress()
        {
            // With no selection this yields null, not an empty string; the empty string is only
            // returned when the collection itself is null.
            if (ProgramWorkspaceController.SelectedDataObjects != null)
                return ProgramWorkspaceController.SelectedDataObjects.Select(d => d.BaseObject.Address).FirstOrDefault();
            return string.Empty;
        }

        /// <summary>
        /// Called when [grid key down function block].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private static void OnGridKeyDownFunctionBlock(object sender, KeyEventArgs args)
        {
            //Check if the grid is not being edited
            if (IsBeingEdited((sender as GridControl))) return;
            // Only Ctrl+C and Ctrl+V are intercepted, and only while no selected cell is being
            // edited, so the text box keeps its own clipboard keys during editing.
            if (args.IsDown && args.Key == Key.C && Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                if (ProgramWorkspaceController.CopyFunctionBlockConfigurationCanExecute())
                {
                    // The key is marked handled only when the copy can run, so an unavailable copy
                    // leaves Ctrl+C to the grid.
                    args.Handled = true;
                    // The address must be in SearchText before the copy executes.
                    ProgramWorkspaceController.SearchText = GetSelectedAddress();
                    ProgramWorkspaceController.CopyFunctionBlockConfigurationExecute();
                }
            }
            else if (args.IsDown && args.Key == Key.V && Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                if (ProgramWorkspaceController.PasteFunctionBlockConfigurationCanExecute())
                {
                    args.Handled = true;
                    ProgramWorkspaceController.PasteFunctionBlockConfigurationExecute();
                }
            }
        }

        /// <summary>
        /// Called when [grid key down simple object].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="args">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private static void OnGridKeyDownSimpleObject(object sender, KeyEventArgs args)
        {
            //Check if the grid is not being edited
            if (IsBeingEdited((sender as GridControl))) return;
            if (args.IsDown && args.Key == Key.C && Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                // The first selected object's address, which may be null when nothing is selected.
                var address = GetSelectedAddress();
                if (ProgramWorkspaceController.CopyTextFromGridCommandCanExecute(address))
                {
                    args.Handled = true;
                    ProgramWorkspaceController.CopyTextFromGridCommandExecute(address);
                }
            }
        }

        /// <summary>
        /// Grid selection Changed event
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="args">Events arguments</param>
        private static void GridOnSelectionChanged(object sender, DataGridSelectionChangedEventArgs args)
        {
            var grid = (sender as GridControl);
            // The controller's selection is rebuilt from scratch on every change, so it always
            // mirrors the grid's current selection.
            ProgramWorkspaceController.SelectedDataObjects.Clear();
            if (grid != null && grid.SelectedItems != null)
            {
                foreach (var item in grid.SelectedItems)
                {
                    // Every grid item must implement IDataConfigurationViewModel; any other item
                    // type throws an invalid cast here.
                    ProgramWorkspaceController.SelectedDataObjects.Add((Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels.IDataConfigurationViewModel)item);
                }
            }
        }

        /// <summary>
        /// Called when [context menu opening].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="ContextMenuEventArgs"/> instance containing the event data.</param>
        private static void OnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            var grid = sender as GridControl;
            if (grid == null || grid.ContextMenu == null)
            {
                return;
            }

            // The context menu sits outside the grid's visual tree, so it does not inherit the
            // grid's DataContext; it is copied across each time the menu opens.
            grid.ContextMenu.DataContext = grid.DataContext;
            var cellValues = new SourceCell(e);
            // SymbolText is set only when the right-clicked cell is in the symbol column, and is
            // cleared otherwise.
            ProgramWorkspaceController.SymbolText = cellValues.IsSymbolColumn ? cellValues.CellValue : string.Empty;
            // A filled symbol cell searches by its symbol; any other cell, including an empty
            // symbol cell, falls back to the row's address.
            ProgramWorkspaceController.SearchText = cellValues.IsSymbolColumn && !cellValues.IsCellEmpty ? cellValues.CellValue : cellValues.AddressValue;
        }
    }
}
