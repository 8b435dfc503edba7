using System.Windows.Controls;
using System.Windows.Data;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    /// The list of templates to choose the template of a new page from; its DataContext is a
    /// DisplayTemplateSelectorViewModel.
    /// </summary>
    public class DisplayTemplateSelectorUserControl : UserControl
    {
        public DisplayTemplateSelectorUserControl()
        {
            var list = new ListBox();
            list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Templates"));
            list.SetBinding(ListBox.SelectedItemProperty, new Binding("SelectedItem") { Mode = BindingMode.TwoWay });
            Content = list;
        }
    }
}
