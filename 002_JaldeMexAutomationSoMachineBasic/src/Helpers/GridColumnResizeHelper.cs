using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Xceed.Wpf.DataGrid;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    /// <summary>
    /// Makes the given columns of a grid share the width that its other visible columns leave,
    /// each time the grid is resized.
    /// </summary>
    public class GridColumnResizeHelper
    {
        private const double MinimumWidth = 30;
        private const double BorderWidth = 20;

        public void AjustColumnsSize(DataGridControl grid, IList<int> stretchedColumns)
        {
            if (grid == null || stretchedColumns == null || stretchedColumns.Count == 0)
            {
                return;
            }
            SizeChangedEventHandler handler = (sender, e) => Resize(grid, stretchedColumns);
            grid.SizeChanged += handler;
            grid.Columns.CollectionChanged += (sender, e) => Resize(grid, stretchedColumns);
        }

        /// <summary>
        /// Shares the free width among the given columns at once, e.g. after columns were shown or
        /// hidden.
        /// </summary>
        public static void AutoFit(DataGridControl grid, IList<int> stretchedColumns)
        {
            if (grid != null && stretchedColumns != null)
            {
                Resize(grid, stretchedColumns);
            }
        }

        private static void Resize(DataGridControl grid, IList<int> stretchedColumns)
        {
            var visible = grid.Columns.Where(c => c.Visible).ToList();
            var stretched = stretchedColumns.Where(i => i >= 0 && i < grid.Columns.Count).Select(i => grid.Columns[i]).Where(c => c.Visible).ToList();
            if (stretched.Count == 0 || grid.ActualWidth <= 0)
            {
                return;
            }
            var fixedWidth = visible.Except(stretched).Sum(c => double.IsNaN(c.Width) ? 0 : c.Width);
            var width = (grid.ActualWidth - fixedWidth - BorderWidth) / stretched.Count;
            foreach (var column in stretched)
            {
                column.Width = width < MinimumWidth ? MinimumWidth : width;
            }
        }
    }
}
