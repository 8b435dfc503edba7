/*
 * Builds and maintains the fixed child layout of a menu page node in the display page tree.
 * CreateInternal produces a new node. CheckNodeInternal reports whether an existing node still
 * matches the layout, and RepairNodeInternal adds or removes children until it does. All three use
 * the same switch, SupportsDisplayStep3 on the presenter's current functional level. The expected
 * order is the elements section, then the toggle-gestures button only when that level is
 * supported, then the program button, then the password button.
 */
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using ManagementLevel = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory
{
	/// <summary>
	/// Provide a way to create a Menu Display Page Tree.
	/// </summary>
	internal class MenuTreeItemViewModelFactory : DisplayPageTreeItemFactoryBase
	{
		/// <summary> <see cref="DisplayPageTreeItemFactoryBase.SetPageType"/> </summary>
		protected override void SetPageType()
		{
			// Identifies the template type this factory handles.
			PageType = TemplateType.MenuPage;
		}

		/// <summary> <see cref="DisplayPageTreeItemFactoryBase.CreateInternal"/> </summary>
		protected override DisplayTreeItemViewModel CreateInternal(DisplayPage page)
		{
			// The returned node wraps the page, and its children are requested at positions 0 to
			// 3, so the elements section comes first and the password button last.
			var node = new DisplayTreeItemViewModel(page, "DisplayPageElementsSection");
			node.Type = ApplicationOwnerType.MenuPage;

			var item = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.DisplayPageElementsSection, node.Page, "DisplayPageElementsSection");
			node.InsertOrAddChildNode(0, item);

			// Slot 1 is filled only at levels that support display step 3. The program and
			// password buttons are still requested at positions 2 and 3 in either case, so without
			// step 3 the node ends with three children.
			if (ManagementLevel.Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
			{
				item = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.ToggleGesturesButton, node.Page);
				node.InsertOrAddChildNode(1, item);
			}

			item = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.ProgramButton, node.Page);
			node.InsertOrAddChildNode(2, item);

			item = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.PasswordManagemenButton, node.Page);
			node.InsertOrAddChildNode(3, item);

			return node;
		}

		/// <summary> <see cref="DisplayPageTreeItemFactoryBase.CheckNodeInternal"/> </summary>
		protected override bool CheckNodeInternal(DisplayTreeItemViewModel node)
		{
			// The expected count and set of children depend on the current functional level, so a
			// node built at one level fails this check after the level changes. SingleOrDefault
			// throws rather than returning null when two children share a type, so a duplicate
			// surfaces as an exception, not as false.
			if (ManagementLevel.Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
			{
				if (node.Children.Count != 4)
				{
					return false;
				}

				if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayPageElementsSection) == null)
				{
					return false;
				}

				if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.ToggleGesturesButton) == null)
				{
					return false;
				}

				if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.ProgramButton) == null)
				{
					return false;
				}

				if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.PasswordManagemenButton) == null)
				{
					return false;
				}
			}
			else
			{
				// Without step 3 support, a leftover toggle-gestures child makes the count 4 and
				// fails here.
				if (node.Children.Count != 3)
				{
					return false;
				}

				if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.DisplayPageElementsSection) == null)
				{
					return false;
				}

				if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.ProgramButton) == null)
				{
					return false;
				}

				if (node.Children.SingleOrDefault(item => item.Type == ApplicationOwnerType.PasswordManagemenButton) == null)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary> <see cref="DisplayPageTreeItemFactoryBase.RepairNodeInternal"/> </summary>
		protected override void RepairNodeInternal(DisplayTreeItemViewModel node)
		{
			// Each required child is looked up by type and created only if absent, so existing
			// children are kept as they are. The section is handled first so that the later
			// inserts at positions 1 to 3 follow it.
			var item = node.Children.SingleOrDefault(element => element.Type == ApplicationOwnerType.DisplayPageElementsSection);
			if (item == null)
			{
				item = new DisplayTreeItemViewModel(LocalizationResources.DisplayTreeElements, ApplicationOwnerType.DisplayPageElementsSection, node.Page, "DisplayPageElementsSection");
				node.InsertOrAddChildNode(0, item);
			}

			// The toggle-gestures button is the only child whose presence depends on the level: it
			// is added when step 3 is supported and removed when it is not. For example, at a
			// step-3 level a node holding only the section and the program button gets the toggle
			// at 1 and the password button at 3, giving four children that pass CheckNodeInternal.
			item = node.Children.SingleOrDefault(element => element.Type == ApplicationOwnerType.ToggleGesturesButton);
			if (item == null)
			{
				if (ManagementLevel.Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
				{
					item = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.ToggleGesturesButton, node.Page);
					node.InsertOrAddChildNode(1, item);
				}
			}
			else
			{
				if (!ManagementLevel.Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel))
				{
					node.Children.Remove(item);
				}
			}

			item = node.Children.SingleOrDefault(element => element.Type == ApplicationOwnerType.ProgramButton);
			if (item == null)
			{
				item = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.ProgramButton, node.Page);
				node.InsertOrAddChildNode(2, item);
			}

			item = node.Children.SingleOrDefault(element => element.Type == ApplicationOwnerType.PasswordManagemenButton);
			if (item == null)
			{
				item = DisplayTreeItemViewModel.CreateDisplayTreeViewModelForButton(ApplicationOwnerType.PasswordManagemenButton, node.Page);
				node.InsertOrAddChildNode(3, item);
			}
		}
	}
}
