/*
 * Builds and maintains the tree node for a double bar graph display page: a page node holding an
 * elements section, a go-to-page button and, only when the current functional level supports
 * display step 3, a control switch mode button between them. CreateInternal builds a fresh node,
 * CheckNodeInternal tells whether an existing node has exactly the expected set for the level, and
 * RepairNodeInternal restores missing children and removes the switch button when the level does
 * not support it. The level is read on each call, so the three methods agree only for the level
 * current at that moment.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    /// <summary>
    /// Fills in the hooks of DisplayPageTreeItemFactoryBase and keeps no state of its own.
    /// </summary>
    internal class DoubleBarGraphTreeItemViewModelFactory : DisplayPageTreeItemFactoryBase
    {
        protected override void SetPageType()
        {
            // Binds this factory to the double bar graph template.
            PageType = TemplateType.DoubleBarGraph;
        }

        protected override DisplayTreeItemViewModel CreateInternal(DisplayPage page)
        {
            var result = new DisplayTreeItemViewModel(page)
                   {
                       Type = ApplicationOwnerType.DisplayPage
                   };

            DisplayTreeItemViewModel getStarted =
                new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements,
                    ApplicationOwnerType.DisplayPageElementsSection, result.Page);
            result.InsertOrAddChildNode(0, getStarted);

            // Here the control switch mode button is the child that depends on step 3 support; the
            // elements section and go-to-page button are added at every level.
            if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
            {
                getStarted =
                    DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DisplayControlSwitchModeAction,
                        result.Page);
                result.InsertOrAddChildNode(1, getStarted);
            }

            // Index 2 is passed even when the switch button was skipped and only one child
            // precedes it; the final position then depends on InsertOrAddChildNode.
            getStarted =
                DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DisplayGoToPageAction,
                    result.Page);
            result.InsertOrAddChildNode(2, getStarted);

            return result;
        }

        /// <summary>
        /// Returns true only when the count matches the level and each expected type is present, in
        /// any order. Example: with step 3 off, a node holding the elements section, a switch
        /// button and a go-to-page button has 3 children against the expected 2, so it returns
        /// false. A duplicated checked type makes SingleOrDefault throw rather than return false.
        /// </summary>
        protected override bool CheckNodeInternal(DisplayTreeItemViewModel node)
        {
            if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
            {
                if (node.Children.Count != 3)
                    return false;
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayPageElementsSection) == null)
                    return false;

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayControlSwitchModeAction) == null)
                    return false;
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayGoToPageAction) == null)
                    return false;
            }
            else
            {
                if (node.Children.Count != 2)
                    return false;
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayPageElementsSection) == null)
                    return false;

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayGoToPageAction) == null)
                    return false;
            }


            return true;
        }

        /// <summary>
        /// Repairs the node in place at indexes 0, 1 and 2, in that order; children of other types
        /// are kept. For the example above, only the switch button is removed, leaving the elements
        /// section and go-to-page button.
        /// </summary>
        protected override void RepairNodeInternal(DisplayTreeItemViewModel node)
        {
            DisplayTreeItemViewModel getStarted = node.Children
                .SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayPageElementsSection);
            if (getStarted == null)
            {
                getStarted = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements,
                    ApplicationOwnerType.DisplayPageElementsSection, node.Page);
                node.InsertOrAddChildNode(0, getStarted);
            }

            // The switch button follows the level both ways: it is added at index 1 when step 3 is
            // supported and it is missing, and removed when step 3 is not supported and it is
            // present.
            getStarted = node.Children
                .SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayControlSwitchModeAction);
            if (getStarted == null)
            {
                if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
                {
                    getStarted =
                        DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(
                            ApplicationOwnerType.DisplayControlSwitchModeAction,
                            node.Page);
                    node.InsertOrAddChildNode(1, getStarted);
                }
            }
            else
            {
                if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel) == false)
                {
                    node.Children.Remove(getStarted);
                }
            }


            // The go-to-page button is restored at every level.
            getStarted = node.Children
                .SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayGoToPageAction);
            if (getStarted == null)
            {
                getStarted =
                    DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DisplayGoToPageAction,
                        node.Page);
                node.InsertOrAddChildNode(2, getStarted);
            }
        }
    }
}
