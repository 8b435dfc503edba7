/*
 * Builds, checks and repairs the tree-view model of a monitor display page, using the same child
 * layout as the bar-graph factory. The section root's expected children are the elements node, an
 * optional auto-scale Y button, and the digital-values and legend buttons. Whether auto-scale Y
 * belongs is decided on each call from SupportsDisplayStep3() on the current functional level, so
 * creation, checking and repair agree only while that level stays the same.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    internal class MonitorTreeItemViewModelFactory : DisplayPageTreeItemFactoryBase
    {
        /// <summary>
        /// Sets the type of the page.
        /// </summary>
        protected override void SetPageType()
        {
            // Sets the inherited PageType to the monitor template.
            this.PageType = TemplateType.Monitor;
        }

        /// <summary>
        /// Creates the internal.
        /// </summary>
        /// <param name="page">The page.</param>
        protected override DisplayTreeItemViewModel CreateInternal(DisplayPage page)
        {
            // The root wraps the page and is tagged DisplayPageSectionRoot, and every child is
            // created for root.Page.
            DisplayTreeItemViewModel root = new DisplayTreeItemViewModel(page, "DisplayPageElementsSection");
            root.Type = ApplicationOwnerType.DisplayPageSectionRoot;

            // The elements node takes its label from LocalizationResources and goes first.
            DisplayTreeItemViewModel node = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.DisplayTreeRoot, root.Page, "DisplayPageElementsSection");
            root.InsertOrAddChildNode(0, node);

            // This is the only step that depends on the functional level. With step 3 support the
            // root ends with four children, and without it the root ends with three.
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
            // Children are matched by Type, not position, so a reordered but complete set still
            // passes.
            if (DisplayPageListPresenter.CurrentFunctionalLevel.SupportsDisplayStep3())
            {
                if (node.Children.Count != 4)
                {
                    return false;
                }
                // A Type shared by two children makes SingleOrDefault throw
                // InvalidOperationException instead of yielding null.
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
                // In the three-child layout, any auto-scale Y child left from a level with step 3
                // pushes Count to 4 and returns false.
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

            // The count check and the four lookups together mean the children are exactly the
            // expected types, one each.
            return true;
        }

        /// <summary>
        /// Repairs the node internal.
        /// </summary>
        /// <param name="node">The node.</param>
        protected override void RepairNodeInternal(DisplayTreeItemViewModel node)
        {
            // Repair adds missing children and never rebuilds existing ones.
            DisplayTreeItemViewModel itemViewModel = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayTreeRoot);
            if (itemViewModel == null)
            {
                itemViewModel = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.DisplayTreeRoot, node.Page, "DisplayPageElementsSection");
                node.InsertOrAddChildNode(0, itemViewModel);
            }


            // A missing auto-scale Y is recreated only when step 3 is supported, and a present one
            // is removed only when it is not supported.
            itemViewModel = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.MonitorAutoScaleY);
            if (itemViewModel == null)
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

            // Digital values and legend are recreated unconditionally when absent. Unexpected
            // child types are not removed, so CheckNodeInternal can still fail after a repair.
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
