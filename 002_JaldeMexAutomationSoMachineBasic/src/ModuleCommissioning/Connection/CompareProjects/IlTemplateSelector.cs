/*
 * Picks the group header template for the IL comparison list from each group's first item: a
 * ReportIlLineDiff means a rung group, anything else a POU group.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Services.ProjectComparison;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.Connection.CompareProjects
{
    public class IlTemplateSelector : DataTemplateSelector
    {
        public DataTemplate PouExpanderDataTemplate { get; set; }
        public DataTemplate RungExpanderDataTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var presenter = container as ContentPresenter;
            if (null != presenter)
            {
                var group = presenter.Content as CollectionViewGroup;
                // An empty group falls through to the base selector. So does a container that is
                // not a ContentPresenter holding a CollectionViewGroup.
                if (null != group && group.Items.Count > 0)
                {
                    var reportIlLineDiff = group.Items[0] as ReportIlLineDiff;
                    if (null != reportIlLineDiff)
                    {
                        return RungExpanderDataTemplate;
                    }

                    return PouExpanderDataTemplate;
                }
            }

            return base.SelectTemplate(item, container);
        }
    }
}
