using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;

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
            // Each template by its first name: ToString may give an alias (Monitor for TEMPLATE_MONITOR).
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding { Converter = new EnumToStringValueConverter() });
            list.ItemTemplate = new DataTemplate { VisualTree = text };
            Content = list;
        }
    }
}
