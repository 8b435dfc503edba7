using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning
{
    /// <summary>
    /// This selector choose the DataTemplate to display the properties window depending on the 
    /// selected tree item.
    /// </summary>
    public class ModuleCommissioningViewSelector : DataTemplateSelector
    {
        /// <summary>
        /// Returns the DataTemplate of the selected tree item.
        /// </summary>
        /// <param name="item" type="Object">The selected tree item.</param>
        /// <param name="container" type="DependencyObject">The DependencyObject reference of the given item.</param>
        /// <returns type="DataTemplate">The DataTemplate object.</returns>
        /// <seealso cref="http://msdn.microsoft.com/en-us/library/system.windows.controls.styleselector.selectstyle.aspx" />
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // FindResource needs a FrameworkElement, so other containers and non-enum items get no
            // template.
            var element = container as FrameworkElement;

            if ((element != null) && item is CommissioningTreeItemType)
            {
                var selectedType = (CommissioningTreeItemType)item;

                // The resource keys must match the template keys in the view resources exactly,
                // including their casing.
                switch (selectedType)
                {
                    case CommissioningTreeItemType.Connection:
                        return element.FindResource("connectionTemplate") as DataTemplate;

                    case CommissioningTreeItemType.FirmwareUpdate:
                        return element.FindResource("firmwareUpdateTemplate") as DataTemplate;

                    case CommissioningTreeItemType.MemoryManagement:
                        return element.FindResource("memoryManagementTemplate") as DataTemplate;

                    case CommissioningTreeItemType.CheckPlc:
                        return element.FindResource("CheckPlcTemplate") as DataTemplate;

                    case CommissioningTreeItemType.RtcTime:
                        return element.FindResource("RtcTimeTemplate") as DataTemplate;

                    // Any other value, None included, gets the empty template.
                    default:
                        return element.FindResource("noTemplate") as DataTemplate;
                }
            }

            return null;
        }
    }
}
