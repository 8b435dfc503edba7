using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.DisplayCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources.Helpers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Xceed.Wpf.DataGrid;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCatalog
{
    /// <summary>
    /// Interaction logic for ModuleCatalog.xaml
    /// </summary>
    public partial class ModuleCatalog :
        UserControl
    {
        /// <summary>
        /// Lists the catalogue's devices that the controller gives.
        /// </summary>
        private readonly ModuleCatalogController _controller;

        private Point _dragStart;

        /// <summary>
        /// The panel declares only an empty named grid: the catalogue's list is added to
        /// ContainerGrid here.
        /// </summary>
        public ModuleCatalog()
        {
            InitializeComponent();
            _controller = new ModuleCatalogController();
            var list = new ListBox { ItemsSource = _controller.Items, DisplayMemberPath = "Reference" };
            list.PreviewMouseLeftButtonDown += (sender, e) => _dragStart = e.GetPosition(null);
            list.PreviewMouseMove += OnListPreviewMouseMove;
            list.KeyDown += OnListKeyDown;
            ContainerGrid.Children.Add(list);
        }

        /// <summary>
        /// A press that moves far enough on a device starts dragging its reference.
        /// </summary>
        private void OnListPreviewMouseMove(object sender, MouseEventArgs e)
        {
            var offset = e.GetPosition(null) - _dragStart;
            if (e.LeftButton != MouseButtonState.Pressed
                || (System.Math.Abs(offset.X) < SystemParameters.MinimumHorizontalDragDistance && System.Math.Abs(offset.Y) < SystemParameters.MinimumVerticalDragDistance))
            {
                return;
            }
            var container = ItemsControl.ContainerFromElement((ListBox)sender, (DependencyObject)e.OriginalSource) as ListBoxItem;
            var item = container == null ? null : container.DataContext as CatalogueItem;
            if (item != null)
            {
                DragDrop.DoDragDrop(container, _controller.CreateDraggedObject(item), DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Enter places the selected device in the configuration, as a drop would.
        /// </summary>
        private void OnListKeyDown(object sender, KeyEventArgs e)
        {
            var item = ((ListBox)sender).SelectedItem as CatalogueItem;
            if (e.Key == Key.Enter && item != null)
            {
                DragableFromCatalogueUserControl.RaiseKeyBoardDragStart(this, item.Reference);
                e.Handled = true;
            }
        }
    }
}
