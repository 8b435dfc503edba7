/*
 * Builds, checks and repairs the tree-view model of a bar-graph display page. CreateInternal makes
 * a section root holding an elements node and then button nodes. CheckNodeInternal reports whether
 * an existing root still has exactly that set of children, and RepairNodeInternal adds what is
 * missing and drops what no longer applies. All three read
 * DisplayPageListPresenter.CurrentFunctionalLevel.SupportsDisplayStep3() on every call, so the
 * expected layout is four children when it is true and three, without auto-scale Y, when it is
 * false.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    internal class BarGraphTreeItemViewModelFactory : DisplayPageTreeItemFactoryBase
    {
        /// <summary>
        /// Sets the type of the page.
        /// </summary>
        protected override void SetPageType()
        {
            // Sets the inherited PageType to the bar-graph template; it is the only page-type
            // value this factory supplies.
            this.PageType = TemplateType.BarGraph;
        }

        /// <summary>
        /// Creates the internal.
        /// </summary>
        /// <param name="page">The page.</param>
        protected override DisplayTreeItemViewModel CreateInternal(DisplayPage page)
        {
            // The page itself becomes the section root, and its "DisplayPageElementsSection" name
            // is reused for the elements node below.
            DisplayTreeItemViewModel root = new DisplayTreeItemViewModel(page, "DisplayPageElementsSection");
            root.Type = ApplicationOwnerType.DisplayPageSectionRoot;

            // The elements node is a plain labelled node rather than a button, and it is always
            // requested at index 0.
            DisplayTreeItemViewModel node = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.DisplayTreeRoot, root.Page, "DisplayPageElementsSection");
            root.InsertOrAddChildNode(0, node);

            // Auto-scale Y is added only when step 3 is supported. When it is left out, the next
            // inserts still request indices 2 and 3 while the root holds fewer children, so
            // InsertOrAddChildNode decides where they land.
            if (DisplayPageListPresenter.CurrentFunctionalLevel.SupportsDisplayStep3())
            {
                node = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.MonitorAutoScaleY, root.Page);
                root.InsertOrAddChildNode(1, node);
            }

            node = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.MonitorShowDigitalValues, root.Page);
            root.InsertOrAddChildNode(2, node);

            node = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.MonitorShowLegend, root.Page);
            root.InsertOrAddChildNode(3, node);

            return root;
        }

        /// <summary>
        /// Checks the node internal.
        /// </summary>
        /// <param name="node">The node.</param>
        protected override bool CheckNodeInternal(DisplayTreeItemViewModel node)
        {
            // Mirrors CreateInternal. For example, a root built as [elements, digital values,
            // legend] fails this check once the level supports step 3, because Count is 3 rather
            // than 4.
            if (DisplayPageListPresenter.CurrentFunctionalLevel.SupportsDisplayStep3())
            {
                if (node.Children.Count != 4)
                {
                    return false;
                }
                // SingleOrDefault returns null when no child has this Type and throws
                // InvalidOperationException when two or more do, so a duplicated type raises an
                // exception instead of returning false.
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayTreeRoot) == null)
                {
                    return false;
                }
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MonitorAutoScaleY) == null)
                {
                    return false;
                }
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MonitorShowDigitalValues) == null)
                {
                    return false;
                }
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MonitorShowLegend) == null)
                {
                    return false;
                }
            }
            else
            {
                // Without step 3, a leftover auto-scale Y child raises the count to 4 and fails
                // here.
                if (node.Children.Count != 3)
                {
                    return false;
                }
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayTreeRoot) == null)
                {
                    return false;
                }
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MonitorShowDigitalValues) == null)
                {
                    return false;
                }
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MonitorShowLegend) == null)
                {
                    return false;
                }
            }


            // The matching count plus one child of each expected type means no child of any other
            // type is present.
            return true;
        }

        /// <summary>
        /// Repairs the node internal.
        /// </summary>
        /// <param name="node">The node.</param>
        protected override void RepairNodeInternal(DisplayTreeItemViewModel node)
        {
            // Each expected child is found by Type and recreated only when absent, so existing
            // nodes are kept as they are.
            DisplayTreeItemViewModel itemViewModel = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayTreeRoot);
            if (itemViewModel == null)
            {
                itemViewModel = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.DisplayTreeRoot, node.Page, "DisplayPageElementsSection");
                node.InsertOrAddChildNode(0, itemViewModel);
            }

            // Auto-scale Y is the only child this method can remove. It is added when missing and
            // step 3 is supported, and removed when present but not supported.
            itemViewModel = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MonitorAutoScaleY);
            if(itemViewModel == null)
            {
                if (DisplayPageListPresenter.CurrentFunctionalLevel.SupportsDisplayStep3())
                {
                    itemViewModel = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.MonitorAutoScaleY, node.Page);
                    node.InsertOrAddChildNode(1, itemViewModel);
                }
            }
            else
            {
                if (!DisplayPageListPresenter.CurrentFunctionalLevel.SupportsDisplayStep3())
                {
                    node.Children.Remove(itemViewModel);
                }
            }

            // Digital values and legend are needed at every level and are recreated at the
            // requested positions 2 and 3. Children of other types are left in place.
            itemViewModel = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MonitorShowDigitalValues);
            if (itemViewModel == null)
            {
                itemViewModel = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.MonitorShowDigitalValues, node.Page);
                node.InsertOrAddChildNode(2, itemViewModel);
            }
            itemViewModel = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MonitorShowLegend);
            if (itemViewModel == null)
            {
                itemViewModel = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.MonitorShowLegend, node.Page);
                node.InsertOrAddChildNode(3, itemViewModel);
            }
        }
    }
}
