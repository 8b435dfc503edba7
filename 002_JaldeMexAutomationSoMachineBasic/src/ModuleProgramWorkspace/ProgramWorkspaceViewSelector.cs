/*
 * Chooses the data template for a workspace view type by looking up a named resource from the
 * container element, so each WorkspaceViewType gets its own view template.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    using Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
    using System.Windows;
    using System.Windows.Controls;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

    public class ProgramWorkspaceViewSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement view = container as FrameworkElement;
            // Null is returned when the container isn't a FrameworkElement or the item isn't a
            // WorkspaceViewType. FindResource throws if a key can't be found, and the as cast
            // yields null if the resource found isn't a DataTemplate.
            if (view != null && item is WorkspaceViewType)
            {
                var workspaceViewType = (WorkspaceViewType)item;
                switch (workspaceViewType)
                {
                    case WorkspaceViewType.WatchList:
                        return view.FindResource("WatchListTemplate") as DataTemplate;

                    case WorkspaceViewType.TaskFast:
                        return view.FindResource("TaskFastTemplate") as DataTemplate;

                    case WorkspaceViewType.TaskMast:
                        return view.FindResource("TaskMastTemplate") as DataTemplate;

                    case WorkspaceViewType.CpuBehaviour:
                        return view.FindResource("CpuBehaviourTemplate") as DataTemplate;

                    case WorkspaceViewType.MemoryConsumption:
                        return view.FindResource("MemoryConsumptionTemplate") as DataTemplate;

                    // User function and user function block views get no template from this
                    // selector.
                    case WorkspaceViewType.UserFunction:
                    case WorkspaceViewType.UserFunctionBlock:
                        return null;
                    // Any other value, including one added to the enum later without a case here,
                    // falls back to the NoTemplate resource.
                    default:
                        return view.FindResource("NoTemplate") as DataTemplate;
                }
            }
            return null;
        }
    }
}
