/*
 * Chooses the DataTemplate for a properties tree category by looking up a keyed resource from the
 * container element. Each known category has its own key, and any other value falls back to the
 * "noTemplate" key.
 */
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties
{
    public class PropertiesViewSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;
            // Returns null when the container is not a FrameworkElement or the item is not a
            // PropertiesTreeItemType. FindResource throws if a key cannot be found.
            if (element != null && item is PropertiesTreeItemType)
            {
                var propertiesTreeItemType = (PropertiesTreeItemType)item;
                switch (propertiesTreeItemType)
                {
                    case PropertiesTreeItemType.UserInformations:
                        return element.FindResource("userInformationsTemplate") as DataTemplate;
                    case PropertiesTreeItemType.CompanyInformations:
                        return element.FindResource("companyInformationsTemplate") as DataTemplate;
                    case PropertiesTreeItemType.ProjectInformations:
                        return element.FindResource("projectInformationsTemplate") as DataTemplate;
                    case PropertiesTreeItemType.ProjectProtection:
                        return element.FindResource("projectProtectionTemplate") as DataTemplate;
                    case PropertiesTreeItemType.ApplicationProtection:
                        return element.FindResource("applicationProtectionTemplate") as DataTemplate;
                    // This branch also covers None.
                    default:
                        return element.FindResource("noTemplate") as DataTemplate;
                }
            }

            return null;

        }
    }
}
