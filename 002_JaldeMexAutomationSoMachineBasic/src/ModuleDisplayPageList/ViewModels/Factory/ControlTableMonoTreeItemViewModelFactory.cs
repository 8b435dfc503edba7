/*
 * Builds, validates and repairs the tree entry for a COMM_ERROR template page: a PAGE node whose
 * children are an elements section followed by fixed button nodes. CreateInternal produces the
 * expected layout, CheckNodeInternal tests a node against it and RepairNodeInternal adds what is
 * missing. All three read the static DisplayPageListPresenter.CurrentFunctionalLevel, so the
 * expected children change with that level: four with display step 3 support, three without.
 */
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
   /// <summary>
   /// The Control Table mono tree item view model factory.
   /// </summary>
   internal class ControlTableMonoTreeItemViewModelFactory : DisplayPageTreeItemFactoryBase
   {
      /// <summary>
      /// Sets the type of the page.
      /// </summary>
      protected override void SetPageType()
      {
         // Ties this factory to pages of the COMM_ERROR template type.
         PageType = TemplateType.COMM_ERROR;
      }

      /// <summary>
      /// Creates the internal.
      /// </summary>
      /// <param name="page">The page.</param>
      protected override DisplayTreeItemViewModel CreateInternal(DisplayPage page)
      {
         //Create parent item
         var parent = new DisplayTreeItemViewModel(page, "DisplayPageElementsSection");
         parent.Type = ApplicationOwnerType.PAGE;

         //Create child item
         var elementNode = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.DISPLAY_TREE_ELEMENT, parent.Page, "DisplayPageElementsSection");
         // Children go in a fixed order: elements at 0, CP comm init button at 1, default complete
         // button at 2 and, when supported, default error button at 3.
         parent.InsertOrAddChildNode(0, elementNode);

         var cpNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.BUTTON_CP_COMM_INIT, parent.Page);
         parent.InsertOrAddChildNode(1, cpNode);

         var defaultNodeComplete = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.BUTTON_DEFAULT_COMPLETE, parent.Page);
         parent.InsertOrAddChildNode(2, defaultNodeComplete);

         // Without display step 3 support the node stops at three children, which is the count
         // CheckNodeInternal expects for that level.
         if (!Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
         {
            return parent;
         }

         var defaultNodeError = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.BUTTON_DEFAULT_ERROR, parent.Page);
         parent.InsertOrAddChildNode(3, defaultNodeError);

         return parent;
      }

      /// <summary>
      /// Determines whether [check node internal] [the specified node].
      /// </summary>
      /// <param name="node">The node.</param>
      /// <returns>true if [is default node] [the specified node]; otherwise, false.</returns>
      protected override bool CheckNodeInternal(DisplayTreeItemViewModel node)
      {
         // Each required type is looked up with SingleOrDefault, which throws
         // InvalidOperationException if two children share that type rather than returning false.
         if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
         {
            // The count is tested first, so a three-child node fails here at once when step 3 is
            // supported.
            if (node.Children.Count != 4)
            {
               return false;
            }

            if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DISPLAY_TREE_ELEMENT) == null)
            {
               return false;
            }
            
            if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.BUTTON_CP_COMM_INIT) == null)
            {
               return false;
            }

            if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.BUTTON_DEFAULT_COMPLETE) == null)
            {
               return false;
            }

            if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.BUTTON_DEFAULT_ERROR) == null)
            {
               return false;
            }
         }
         else
         {
            // A leftover BUTTON_DEFAULT_ERROR child makes the count 4 at this level, so such a
            // node fails here and needs repair.
            if (node.Children.Count != 3)
            {
               return false;
            }

            if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DISPLAY_TREE_ELEMENT) == null)
            {
               return false;
            }
            
            if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.BUTTON_CP_COMM_INIT) == null)
            {
               return false;
            }

            if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.BUTTON_DEFAULT_COMPLETE) == null)
            {
               return false;
            }
         }

         return true;
      }

      /// <summary>
      /// Repairs the node.
      /// </summary>
      /// <param name="node">The node.</param>
      protected override void RepairNodeInternal(DisplayTreeItemViewModel node)
      {
         //Check element node.
         var elementNode = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DISPLAY_TREE_ELEMENT);
         // Each missing child is inserted at its position from CreateInternal, so repairing an
         // empty node gives the same order as a newly created one.
         if (elementNode == null)
         {
            elementNode = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.DISPLAY_TREE_ELEMENT, node.Page, "DisplayPageElementsSection");
            node.InsertOrAddChildNode(0, elementNode);
         }

         //Check control.
         var cpNode = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.BUTTON_CP_COMM_INIT);
         if (cpNode == null)
         {
            cpNode = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.BUTTON_CP_COMM_INIT, node.Page);
            node.InsertOrAddChildNode(1, cpNode);
         }

         var defaultNodeComplete = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.BUTTON_DEFAULT_COMPLETE);
         if (defaultNodeComplete == null)
         {
            defaultNodeComplete = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.BUTTON_DEFAULT_COMPLETE, node.Page);
            node.InsertOrAddChildNode(2, defaultNodeComplete);
         }

         // The default error button is reconciled both ways: added when the level supports step 3,
         // removed when it does not.
         var defaultNodeError = node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.BUTTON_DEFAULT_ERROR);
         if (defaultNodeError == null)
         {
            if (Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
            {
               defaultNodeError = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.BUTTON_DEFAULT_ERROR, node.Page);
               node.InsertOrAddChildNode(3, defaultNodeError);
            }
         }
         else
         {
            if (!Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
            {
               // For example, a node with four children checked at a level without step 3 fails
               // the three-child test; removing the error button here brings it back to three
               // children, which then pass.
               node.Children.Remove(defaultNodeError);
            }
         }
      }
   }
}
