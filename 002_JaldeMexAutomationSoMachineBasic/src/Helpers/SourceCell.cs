/*
 * Describes the data grid cell and row that a routed event came from. Update walks up the visual
 * tree from the event's original source to the nearest DataCell and records that cell's column and
 * text. From there it keeps climbing to the enclosing Row and reads the address from the row's
 * data object.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    class SourceCell
    {
        public bool IsCell { get; private set; }
        public bool IsSymbolColumn { get; private set; }
        public string CellValue { get; private set; }
        public bool IsCellEmpty { get; private set; }
        public string AddressValue { get; private set; }

        public SourceCell() { }

        public SourceCell(RoutedEventArgs e)
        {
            Update(e);
        }

        public void Update(RoutedEventArgs e)
        {
            // Only IsCell is reset here. The other properties keep their earlier values when no
            // cell or row is found.
            IsCell = false;
            DependencyObject current;
            for (current = (DependencyObject)e.OriginalSource; null != current && !(current is DataCell); current = VisualTreeHelper.GetParent(current))
            {
                // Do nothing, parent will be tested in "for" condition
            }

            if (null != current)
            {
                DataCell cell = current as DataCell;
                if (null != cell)
                {
                    IsCell = true;
                    IsSymbolColumn = "Symbol".Equals(cell.FieldName);
                    // Convert.ToString turns null content into an empty string, so IsCellEmpty is
                    // true for both null and empty content.
                    CellValue = Convert.ToString(cell.Content);
                    IsCellEmpty = string.IsNullOrEmpty(CellValue);
                }
            }

            // The climb to the Row starts from the cell. When no DataCell was found, current is
            // already null and AddressValue is left unchanged.
            while (null != current && current as Row == null)
            {
                current = VisualTreeHelper.GetParent(current);
            }

            if (null != current)
            {
                var dataRow = current as Row;
                // The row's DataContext must implement IDataConfigurationViewModel, or the cast
                // below throws.
                if (null != dataRow
                    && null != dataRow.Cells)
                {
                    // The grids make their columns from the row's properties, so no cell is bound to
                    // "BaseObject.Address": the address is read from the row's object.
                    AddressValue = ((IDataConfigurationViewModel)dataRow.DataContext).BaseObject.Address;
                }
            }
        }
    }
}
