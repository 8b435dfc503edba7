/*
 * Chooses a DataTemplate from an HscViewModelTypeEnum value by looking up named resources from the
 * container element. NotConfigured and FrequencyMeter each get their own template, and every other
 * value shares the default template. It returns null when the container is not a FrameworkElement
 * or the item is not that enum.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    public class HscTypeTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var element = container as FrameworkElement;
            if (element != null && item != null && item is HscViewModelTypeEnum)
            {
                var message = (HscViewModelTypeEnum) item;

                switch (message)
                {
                    case HscViewModelTypeEnum.NotConfigured:
                        // FindResource searches the element's resource chain and throws if the key
                        // is missing. A resource of the wrong type yields null through the as
                        // cast.
                        return element.FindResource("notConfiguredTemplate") as DataTemplate;
                    case HscViewModelTypeEnum.FrequencyMeter:
                        return element.FindResource("frequencyMeterTemplate") as DataTemplate;
                    default:
                        return element.FindResource("defaultTemplate") as DataTemplate;
                }
            }
            return null;
        }
    }
}
