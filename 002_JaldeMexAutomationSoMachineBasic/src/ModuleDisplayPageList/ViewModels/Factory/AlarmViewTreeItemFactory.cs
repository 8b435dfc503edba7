/*
 * Builds and checks the tree node for an alarm display page. Create makes a Frame node and, when
 * the current functional level supports display step 3, gives it three children in a fixed order:
 * an elements header, a help-popup button and a check button. CheckNodeInternal tests an existing
 * node against that same shape, and RepairNodeInternal adds whichever of those children is missing
 * or, below that level, removes every child. Each method reads
 * DisplayPageListPresenter.CurrentFunctionalLevel on every call, so a node built at one level
 * fails the check once the level changes.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
    using System;
    using System.Linq;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

    using ApplicationOwnerType = JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum.ApplicationOwnerType;

    internal class AlarmViewTreeItemFactory : DisplayPageTreeItemFactoryBase
    {
        /// <summary>
        /// The base constructor calls this, so PageType is already Alarm before the base class
        /// compares it against page.TemplateId in Create, CheckNode or RepairNode.
        /// </summary>
        protected override void SetPageType()
        {
            this.PageType = TemplateType.Alarm;
        }

        protected override DisplayTreeItemViewModel CreateInternal(DisplayPage page)
        {
            var result = new DisplayTreeItemViewModel(page, "DisplayAlarmsSection") { Type = ApplicationOwnerType.Frame };

            // Below step 3 the node is returned with no children, which is the shape
            // CheckNodeInternal expects at that level.
            if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
            {
                // set header
                var headerTreeViewItemViewModel = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.ElementsHeader, result.Page, "DisplayAlarmsSection");
                // Indices 0, 1 and 2 fix the order header, help popup, check button;
                // RepairNodeInternal asks for the same indices when it re-adds a missing child.
                result.InsertOrAddChildNode(0, headerTreeViewItemViewModel);


                // set help popup button template
                var helpPopupTreeViewItemViewModel = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(
                    ApplicationOwnerType.AlarmHelpPopup, result.Page);
                result.InsertOrAddChildNode(1, helpPopupTreeViewItemViewModel);

                // set validation button template
                var checkButtonItemViewModel = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.AlarmCheckButton, result.Page);
                result.InsertOrAddChildNode(2, checkButtonItemViewModel);
            }

            return result;
        }

        protected override bool CheckNodeInternal(DisplayTreeItemViewModel node)
        {
            if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
            {
                // The count must be exactly 3, so an extra child of any type fails the check even
                // when all three required types are present.
                if (node.Children.Count != 3)
                {
                    return false;
                }

                // SingleOrDefault returns null when no child has the type and throws
                // InvalidOperationException when more than one does, so two children of the same
                // type make this method throw instead of returning false.
                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.ElementsHeader) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.AlarmHelpPopup) == null)
                {
                    return false;
                }

                if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.AlarmCheckButton) == null)
                {
                    return false;
                }
            }
            else if (node.Children.Count != 0)
            {
                // Below step 3 any child at all makes the node invalid; RepairNodeInternal then
                // clears them.
                return false;
            }

            return true;
        }

        protected override void RepairNodeInternal(DisplayTreeItemViewModel node)
        {
            if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
            {
                // Each required child is looked up by type and created only when absent, so
                // children already present are kept and extra ones are not removed. Example:
                // children [AlarmCheckButton] get a header requested at index 0 and a help popup
                // at index 1, and the existing check button is left in place.
                var checkButtonItemViewModel =
                       node.Children.SingleOrDefault(
                           item => item.Type == ApplicationOwnerType.ElementsHeader);
                if (checkButtonItemViewModel == null)
                {
                    checkButtonItemViewModel = new DisplayTreeItemViewModel(
                        LocalizationResources.DisplayTreeElements,
                        ApplicationOwnerType.ElementsHeader,
                        node.Page,
                        "DisplayPageElementsSection");
                    node.InsertOrAddChildNode(0, checkButtonItemViewModel);
                }

                checkButtonItemViewModel = node.Children.SingleOrDefault(
                    item => item.Type == ApplicationOwnerType.AlarmHelpPopup);
                if (checkButtonItemViewModel == null)
                {
                    checkButtonItemViewModel = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(
                     ApplicationOwnerType.AlarmHelpPopup, node.Page);
                    node.InsertOrAddChildNode(1, checkButtonItemViewModel);
                }
                checkButtonItemViewModel = node.Children.SingleOrDefault(
                    item => item.Type == ApplicationOwnerType.AlarmCheckButton);
                if (checkButtonItemViewModel == null)
                {
                    checkButtonItemViewModel = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.AlarmCheckButton, node.Page);
                    node.InsertOrAddChildNode(2, checkButtonItemViewModel);
                }
            }
            else
            {
                // Clearing every child gives the zero-child shape that CheckNodeInternal requires
                // when step 3 is not supported.
                node.Children.Clear();
            }
        }
    }
}
