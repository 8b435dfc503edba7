using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration
{
    /// <summary>
    /// TemplateSelector for the DataTemplates of the Pulse Generators AssignedOutputs.
    /// </summary>
    public class PulseGenAssignedOutputsTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Returns a DataTemplates based on the value of check variable
        /// </summary>
        /// <param name="item">The value of check variable </param>
        /// <param name="container">The Parent Container of the check variable</param>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Templates are looked up from the container's resources, so the XAML that hosts the
            // selector must define every key used here.
            var containerObject = container as FrameworkElement;

            // A null item, an item that is not a PtoTypeEnum, or an unlisted enum value falls
            // through to the not-configured template.
            if (containerObject != null && (item is PtoTypeEnum))
            {
                var ptoTypeEnum = (PtoTypeEnum) item;

                switch (ptoTypeEnum)
                {
                    case PtoTypeEnum.Pls:
                        return containerObject.FindResource("PlsAssignedOutputsTemplate") as DataTemplate;

                    case PtoTypeEnum.Pwm:
                        return containerObject.FindResource("PwmAssignedOutputsTemplate") as DataTemplate;

                    case PtoTypeEnum.Pto:
                        return containerObject.FindResource("PtoAssignedOutputsTemplate") as DataTemplate;

                    case PtoTypeEnum.FrequencyGenerator:
                        return containerObject.FindResource("FrequencyGeneratorAssignedOutputsTemplate") as DataTemplate;
                }
            }
            
            // containerObject is null when the container is not a FrameworkElement, so the lookup
            // here throws in that case.
            return containerObject.FindResource("NotConfiguredPulseGenAssignedOutputsTemplate") as DataTemplate;
        }
    }
}
