/*
 * Gives every non-null item the ListUnderTabTemplate resource, looked up from the container
 * upward. A null item, or a container that is not a FrameworkElement, gets no template.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCompareProjects
{
    class CompareProjectViewSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var containerAsFrameworkElement = container as FrameworkElement;
            if (containerAsFrameworkElement != null && item != null)
            {
                // FindResource throws when no resource with that key is found, rather than
                // returning null.
                return containerAsFrameworkElement.FindResource("ListUnderTabTemplate") as DataTemplate;
            }

            return null;
        }
    }
}
