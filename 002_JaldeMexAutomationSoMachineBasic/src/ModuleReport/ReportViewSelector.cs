using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Report;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.ViewModels;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport
{
    /// <summary>
    ///   Report selector
    /// </summary>
    public class ReportViewSelector : DataTemplateSelector
    {
        /// <summary>   
        /// This selector will choose the right template according to the backing rounting vm type.
        /// </summary>
        /// <param name="item">report Routing vm instance.</param>
        /// <param name="container">root visual instance.</param>
        /// <returns>the right data template according to routing type specified.</returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            if ((element != null) && item is ReportTreeItemViewModel)
            {
                ReportTreeItemType type = ((ReportTreeItemViewModel)item).Type;

                switch (type)
                {
                    case ReportTreeItemType.PageInformations:
                        return element.FindResource("pageSetupTemplate")as DataTemplate;
                    case ReportTreeItemType.SubReportConfiguration:
                        return element.FindResource("subReportConfigurationTemplate") as DataTemplate;
                    case ReportTreeItemType.BooleanParameterConfiguration:
                        return element.FindResource("subReportDisplayConfigurationTemplate") as DataTemplate;
                    default:
                        return element.FindResource("noTemplate") as DataTemplate;
                }
            }
            
            // A null return is used both when the container is not a FrameworkElement and when the
            // item is not a tree item.
            return null;
        }
    }
}
