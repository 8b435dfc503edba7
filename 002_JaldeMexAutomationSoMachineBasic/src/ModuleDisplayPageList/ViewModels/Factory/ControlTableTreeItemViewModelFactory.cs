/*
 * Builds and maintains the tree node for a bar graph control table display page: a page node
 * holding an elements section, a control switch mode button and, only when the current functional
 * level supports display step 3, a go-to-page button. CreateInternal lays out a fresh node in that
 * order, CheckNodeInternal tells whether an existing node has exactly the expected set, and
 * RepairNodeInternal adds what is missing and drops the go-to-page button when the level does not
 * support it. Each method reads the functional level anew, so a node built under one level fails
 * the check under another until it is repaired.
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
    internal class ControlTableTreeItemViewModelFactory : DisplayPageTreeItemFactoryBase
    {
        protected override void SetPageType()
        {
            // Binds this factory to the bar graph control table template.
            PageType = TemplateType.BargraphControlTable;
        }

        /// <summary>
        /// Children take indexes 0, 1 and, only with step 3 support, 2; RepairNodeInternal restores
        /// the same positions.
        /// </summary>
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

            getStarted =
                DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DisplayControlSwitchModeAction,
                    result.Page);
            result.InsertOrAddChildNode(1, getStarted);

            // Below display step 3 the node ends up with two children, with no go-to-page button.
            if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
            {
                getStarted =
                    DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DisplayGoToPageAction,
                        result.Page);
                result.InsertOrAddChildNode(2, getStarted);
            }

            return result;
        }

        /// <summary>
        /// Returns true only when the child count matches the level exactly and each expected type
        /// is present; order is not checked. Example: with step 3 off, a node holding the elements
        /// section, the switch button and a leftover go-to-page button has 3 children, fails the
        /// count of 2 and returns false. If two children share a checked type, SingleOrDefault
        /// throws instead of returning false.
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

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayControlSwitchModeAction) == null)
                    return false;
            }


            return true;
        }

        /// <summary>
        /// Repairs the node in place, filling indexes 0, 1 and 2 in that order so earlier
        /// insertions set the positions for later ones; children of other types are left as they
        /// are.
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

            getStarted = node.Children
                .SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayControlSwitchModeAction);
            if (getStarted == null)
            {
                getStarted =
                    DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DisplayControlSwitchModeAction,
                        node.Page);
                node.InsertOrAddChildNode(1, getStarted);
            }

            // The go-to-page button follows the level both ways: it is added at index 2 when step
            // 3 is supported and it is absent, and removed when step 3 is not supported and it is
            // present.
            getStarted = node.Children
                .SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayGoToPageAction);
            if (getStarted == null)
            {
                if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
                {
                    getStarted = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DisplayGoToPageAction,
                        node.Page);
                    node.InsertOrAddChildNode(2, getStarted);
                }
            }
            else
            {
                if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel) == false)
                {
                    node.Children.Remove(getStarted);
                }
            }
        }
    }
}
