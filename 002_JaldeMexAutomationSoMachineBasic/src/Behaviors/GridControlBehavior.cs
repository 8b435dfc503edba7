using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.CustomerSoftware.Pace.CSGridControl;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    public class GridControlBehavior
    {
        /// <summary>
        /// Moving in the grid control with the enter key 
        /// </summary>
        public static readonly DependencyProperty EnterKeyActiveEditionModeProperty =
            DependencyProperty.RegisterAttached("EnterKeyActiveEditionMode", typeof(bool), typeof(GridControlBehavior), new UIPropertyMetadata(false, OnEnterKeyActiveEditionModePropertyChanged));
        
        /// <summary>
        /// Gets the EnterKeyActiveEditionMode property.  This dependency property indicates the moving
        /// in the grid control will automatically activate the edition mode or not
        /// </summary>
        public static bool GetEnterKeyActiveEditionMode(DependencyObject obj)
        {
            return (bool)obj.GetValue(EnterKeyActiveEditionModeProperty);
        }

        /// <summary>
        /// sets the EnterKeyActiveEditionMode property.  This dependency property indicates the moving
        /// in the grid control will automatically activate the edition mode or not
        /// </summary>
        public static void SetEnterKeyActiveEditionMode(DependencyObject obj, bool value)
        {
            obj.SetValue(EnterKeyActiveEditionModeProperty, value);
        }

        /// <summary>
        /// On Enter key active edition mode property changed
        /// </summary>
        /// <param name="d">Dependency Object</param>
        /// <param name="e">Event Aguments</param>
        private static void OnEnterKeyActiveEditionModePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GridControl gridControl = d as GridControl;
            if (gridControl == null || !(e.NewValue is bool)) return;
            if ((bool)e.NewValue)
            {
                // Previewing the key lets this run before the grid's own Enter handling, which
                // would otherwise move to the next row.
                gridControl.PreviewKeyDown += OnGridControlPreviewKeyDown;
            }
            else
            {
                gridControl.PreviewKeyDown -= OnGridControlPreviewKeyDown;
            }
        }

        private static void OnGridControlPreviewKeyDown(object sender, KeyEventArgs e)
        {            
            // Only Enter raised on the cell itself is handled; e.Handled is never set, so the grid
            // still processes the key afterwards.
            if (e.Key == Key.Return)
            {
                DataCell dataCell = e.OriginalSource as DataCell;
                if (dataCell != null)
                {
                    //Edit cases
                    EditableTextBlock edit = dataCell.FindVisualChildren<EditableTextBlock>().FirstOrDefault(tbk => tbk.Visibility == Visibility.Visible);
                    if (edit != null)
                    {
                        //edit cell TextBlock 
                        if (!edit.EditionMode)
                            edit.EditionMode = true;
                    }
                    else
                    {
                        //Button cell (cannot use IsMouseOver focus every button Border could fire this event)
                        Button button = dataCell.FindVisualChildren<Button>().FirstOrDefault(btn => btn.Visibility == Visibility.Visible && btn.IsEnabled);
                        if (button != null)
                        {
                            button.Focus();
                        }
                        else
                        {
                            //non edit or button cell
                            if (dataCell.IsBeingEdited == false && dataCell.ReadOnly == false && dataCell.ParentColumn.ReadOnly == false && !dataCell.ParentRow.ReadOnly)
                            {
                                // Deferred to idle priority so the grid finishes its own Enter
                                // handling first; starting the edit right away would be undone by
                                // that handling.
                                dataCell.Dispatcher.BeginInvoke((System.Action)dataCell.BeginEdit, System.Windows.Threading.DispatcherPriority.ApplicationIdle);
                            }
                        }
                    }
                }
            }
        }
    }
}
