/*
 * Builds and maintains the tree node for a VU meter display page: a page node holding an elements
 * section, a switch mode button that exists only when the current functional level supports
 * display step 3, a control switch mode button and a go-to-page button. CreateInternal builds a
 * fresh node with these at indexes 0 to 3, CheckNodeInternal tells whether an existing node has
 * exactly the set expected for the level, and RepairNodeInternal inserts missing children and
 * removes the switch mode button when the level does not support it. The level is read anew on
 * every call, so a node built under one level fails the check under another until it is repaired.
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
    internal class VuMeterTreeItemViewModelFactory : DisplayPageTreeItemFactoryBase
    {
        protected override void SetPageType()
        {
            // Binds this factory to the VU meter template.
            PageType = TemplateType.VuMeter;
        }

        /// <summary>
        /// With step 3 support the node gets four children, otherwise three; the indexes used match
        /// those RepairNodeInternal restores.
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

            // DisplaySwitchModeAction and DisplayControlSwitchModeAction are separate child types;
            // only the first depends on the level.
            if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
            {
                getStarted = 
                    DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DisplaySwitchModeAction,
                        result.Page);
                result.InsertOrAddChildNode(1, getStarted);
            }
            
            // The control switch and go-to-page buttons are added at every level, at indexes 2 and
            // 3, even when index 1 was skipped.
            getStarted = getStarted = 
                    DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DisplayControlSwitchModeAction,
                        result.Page);
            result.InsertOrAddChildNode(2, getStarted);

            getStarted = getStarted = 
                    DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DisplayGoToPageAction,
                        result.Page);
            result.InsertOrAddChildNode(3, getStarted);

            return result;
        }

        /// <summary>
        /// Returns true only when the count is 4 with step 3 support or 3 without, and each
        /// expected type is present, in any order. Example: with step 3 on, a node holding the
        /// elements section, control switch and go-to-page buttons has 3 children, fails the count
        /// of 4 and returns false. A duplicated checked type makes SingleOrDefault throw rather
        /// than return false.
        /// </summary>
        protected override bool CheckNodeInternal(DisplayTreeItemViewModel node)
        {
            if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
            {
                if (node.Children.Count != 4)
                    return false;
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayPageElementsSection) == null)
                    return false;

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplaySwitchModeAction) == null)
                    return false;
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayControlSwitchModeAction) == null)
                    return false;
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayGoToPageAction) == null)
                    return false;
            }
            else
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


            return true;
        }

        /// <summary>
        /// Repairs the node in place, handling indexes 0 to 3 in order so earlier insertions set
        /// the positions for later ones. For the example above, only the switch mode button is
        /// added, at index 1, giving four children. Children of other types are kept.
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

            // The switch mode button follows the level both ways: it is added when step 3 is
            // supported and it is missing, and removed when step 3 is not supported and it is
            // present.
            getStarted = node.Children
                .SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplaySwitchModeAction);
            if (getStarted == null)
            {
                if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
                {
                    getStarted =
                        DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(
                            ApplicationOwnerType.DisplaySwitchModeAction,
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



            // The control switch and go-to-page buttons are restored at every level if missing.
            getStarted = node.Children
                .SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayControlSwitchModeAction);
            if (getStarted == null)
            {
                getStarted =
                    DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DisplayControlSwitchModeAction,
                        node.Page);
                node.InsertOrAddChildNode(2, getStarted);
            }

            getStarted = node.Children
                .SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayGoToPageAction);
            if (getStarted == null)
            {
                getStarted =
                    DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.DisplayGoToPageAction,
                        node.Page);
                node.InsertOrAddChildNode(3, getStarted);
            }
        }
    }
}
