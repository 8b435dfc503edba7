using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.GraphicBase.Entity.Items;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics
{
    /// <summary>
    /// The view of an element placed on a display page, drawn at its view model's rectangle; a
    /// selected element is framed.
    /// </summary>
    public class DisplayBaseView : ContentControl
    {
        private bool _isSelected;

        public DisplayBaseView(DisplayGraphicsBaseViewModel viewModel)
        {
            ViewModel = viewModel;
            DataContext = viewModel;
            BorderBrush = System.Windows.Media.Brushes.Blue;
        }

        public DisplayGraphicsBaseViewModel ViewModel { get; private set; }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                _isSelected = value;
                BorderThickness = new Thickness(value ? 1 : 0);
            }
        }
    }
}
