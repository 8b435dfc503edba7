/*
 * Backs the program tree's context commands: expanding and collapsing branches, renaming, cutting,
 * copying and deleting POUs, pasting them above a selected POU or into a task node, adding user
 * functions and function blocks, and exporting or importing. Each command property builds its
 * RelayCommand on first read and caches it in a backing field, pairing an execute delegate with a
 * can-execute predicate. The predicates read the shared selection state, _selectedApplicationItem
 * and the _subSelectedPous count, together with the selected item's type, its parent's type, what
 * kind of POU is on the clipboard and what the project's management level supports. Execute paths
 * then dispatch by item type to _programController, turning the controller's current POU into an
 * index within the matching list of the project's software configuration. Because every predicate
 * reads the selection at the moment it is queried, results change as the user moves through the
 * tree.
 */
using System;
using System.Linq;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunction;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
	public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
	{
		#region Properties

		/// <summary>
		/// Expands the selected node and every descendant; enabled only while something below the
		/// selection is still collapsed.
		/// </summary>
		public ICommand ShowCurrentAndSubNodesCommand
		{
			get { return this._showCurrentAndSubNodesCommand ?? (this._showCurrentAndSubNodesCommand = new RelayCommand(this.ShowCurrentAndSubNodesCommandExecute, this.ShowCurrentAndSubNodesCommandCanExecute)); }
		}

		private bool ShowCurrentAndSubNodesCommandCanExecute()
		{
			// For example, an expanded root whose child folder is collapsed gives true, because
			// HasChildNodeCollapsed walks down to that folder; a fully expanded subtree gives
			// false, so the command greys out.
			return this._selectedApplicationItem != null && this._selectedApplicationItem.HasChildren && HasChildNodeCollapsed(this._selectedApplicationItem);
		}

		private void ShowCurrentAndSubNodesCommandExecute()
		{
			UpdateNodeAndSubNodes(this._selectedApplicationItem, true);
		}

		public ICommand CollapseCurrentAndSubNodesCommand
		{
			// Mirror of the expand command: collapses the whole subtree, and is enabled only while
			// some node in it is still open.
			get { return this._collapseCurrentAndSubNodesCommand ?? (this._collapseCurrentAndSubNodesCommand = new RelayCommand(this.CollapseCurrentAndSubNodesCommandExecute, this.CollapseCurrentAndSubNodesCommandCanExecute)); }
		}

		private bool CollapseCurrentAndSubNodesCommandCanExecute()
		{
			return this._selectedApplicationItem != null && this._selectedApplicationItem.HasChildren && HasChildNodeShowed(this._selectedApplicationItem);
		}

		private void CollapseCurrentAndSubNodesCommandExecute()
		{
			UpdateNodeAndSubNodes(this._selectedApplicationItem, false);
		}

		/// <summary>
		/// Walks the subtree depth first, giving every node that has children the requested state.
		/// A null node is ignored.
		/// </summary>
		private static void UpdateNodeAndSubNodes(ProgramTreeView.ITreeNodeViewModel nodeViewModel, bool isExpanded)
		{
			if (nodeViewModel != null)
			{
				if (!nodeViewModel.HasChildren)
				{
					// A leaf is always set to expanded whatever isExpanded asks for, and recursion
					// stops there because it has nothing beneath it.
					nodeViewModel.IsExpanded = true;
					return;
				}

				nodeViewModel.IsExpanded = isExpanded;

				if (nodeViewModel.HasChildren)
				{
					foreach (var child in nodeViewModel.Children)
					{
						UpdateNodeAndSubNodes(child, isExpanded);
					}
				}
			}
		}

		/// <summary>
		/// True when this node or any descendant that has children is expanded; leaves never count.
		/// A collapsed root with one expanded grandchild folder still returns true through Any. The
		/// node must not be null, and the collapse predicate checks this before calling.
		/// </summary>
		private static bool HasChildNodeShowed(ProgramTreeView.ITreeNodeViewModel nodeViewModel)
		{
			if (!nodeViewModel.HasChildren)
				return false;

			if (nodeViewModel.IsExpanded)
				return true;

			return nodeViewModel.Children.Any(HasChildNodeShowed);
		}

		/// <summary>
		/// Counterpart of HasChildNodeShowed: true as soon as one node with children is found
		/// collapsed, whether the node itself or any node below it.
		/// </summary>
		private static bool HasChildNodeCollapsed(ProgramTreeView.ITreeNodeViewModel nodeViewModel)
		{
			if (!nodeViewModel.HasChildren)
				return false;

			if (!nodeViewModel.IsExpanded)
				return true;

			return nodeViewModel.Children.Any(HasChildNodeCollapsed);
		}

		public ICommand RenamePouCommand
		{
			// The execute delegate sets RenamingMode on the selected item without a null check, so
			// it relies on RenamePouCommandCanExecute having confirmed a selection.
			get { return this._renamePouCommand ?? (this._renamePouCommand = new RelayCommand(() => this._selectedApplicationItem.RenamingMode = true, this.RenamePouCommandCanExecute)); }
		}

		/// <summary>
		/// Allows rename only in the program tree tab, only for POU-type items (event nodes
		/// included), and only when the item carries a Pou and exactly one POU is sub-selected. The
		/// item's IsEditable flag then decides. With two POUs sub-selected the result is false even
		/// if both are editable.
		/// </summary>
		public bool RenamePouCommandCanExecute()
		{
			if (this.TabItemType == TabItemTypeEnum.ProgramTreeView)
			{
				var selectedPou = this._selectedApplicationItem as IPouTreeItemViewModel;
				if (selectedPou != null)
				{
					if (selectedPou.ProgramTreeItemType == ProgramTreeItemType.PROGRAM_ORGANIZATION_UNIT
						|| selectedPou.ProgramTreeItemType == ProgramTreeItemType.FAST_TASK_POU
						|| selectedPou.ProgramTreeItemType == ProgramTreeItemType.USER_EVENT_TASK_POU
						|| selectedPou.ProgramTreeItemType == ProgramTreeItemType.USER_EVENT_NODE
						|| selectedPou.ProgramTreeItemType == ProgramTreeItemType.USER_FUNCTION_POU
						|| selectedPou.ProgramTreeItemType == ProgramTreeItemType.USER_FUNCTION_BLOCK_POU)
					{
						if (selectedPou.Pou != null && this._subSelectedPous.Count == 1)
							return this._selectedApplicationItem.IsEditable;
					}

				}
			}
			else
			{
				return false;
			}
			return false;
		}

		public ICommand CutSelectedPousCommand
		{
			// Cut pairs its own execute and can-execute helpers; unlike delete and copy, it
			// applies no item-type filter of its own here.
			get { return this._cutSelectedPousCommand ?? (this._cutSelectedPousCommand = new RelayCommand(this.CutSelectedPousCommandExecute, this.CutSelectedPousCommandCanExecute)); }
		}

		public ICommand DeleteSelectedPousCommand
		{
			get
			{
				return this._deleteSelectedPousCommand ?? (this._deleteSelectedPousCommand = new RelayCommand(
					   this.DeleteSelectedPousCommandExecute,
					   () =>
					   {
						   // Delete accepts only plain, fast-task, user function and user function
						   // block POUs. Event task POUs and event nodes fall through to false,
						   // even though rename accepts them.
						   if (this._selectedApplicationItem != null
							   && (this._selectedApplicationItem.Type == ProgramTreeItemType.PROGRAM_ORGANIZATION_UNIT
									|| this._selectedApplicationItem.Type == ProgramTreeItemType.FAST_TASK_POU
									|| this._selectedApplicationItem.Type == ProgramTreeItemType.USER_FUNCTION_POU
									|| this._selectedApplicationItem.Type == ProgramTreeItemType.USER_FUNCTION_BLOCK_POU))
							   return this.DeleteSelectedPousCommandCanExecute();
						   return false;
					   }
					   ));
			}
		}

		public ICommand CopySelectedPousCommand
		{
			get
			{
				return this._copySelectedPousCommand ?? (this._copySelectedPousCommand = new RelayCommand(
					   this.CopySelectedPousCommandExecute,
					   () =>
					   {
						   if (this._selectedApplicationItem != null)
						   {
							   // User function and user function block POUs can be copied only
							   // when the project's management level supports them; plain and
							   // fast-task POUs need no such check.
							   if (this._selectedApplicationItem.Type == ProgramTreeItemType.PROGRAM_ORGANIZATION_UNIT
								   || this._selectedApplicationItem.Type == ProgramTreeItemType.FAST_TASK_POU
								   || (this._selectedApplicationItem.Type == ProgramTreeItemType.USER_FUNCTION_POU && Supports.SupportsUdfPous(this.CurrentProject.ManagementLevel))
								   || (this._selectedApplicationItem.Type == ProgramTreeItemType.USER_FUNCTION_BLOCK_POU && Supports.SupportsUdfbPous(this.CurrentProject.ManagementLevel)))
								   return this.CopySelectedPousCommandCanExecute();
						   }
						   return false;
					   }
					   ));
			}
		}

		public ICommand PastePousAboveSelectedPouCommand
		{
			get
			{
				return this._pastePousAboveSelectedPouCommand ?? (this._pastePousAboveSelectedPouCommand = new RelayCommand(
					   this.PastePousAboveSelectedPouCommandExecute,
					   () =>
					   {
						   // Pasting above an item needs one selected POU as the anchor, so a
						   // multi-selection disables the command.
						   if (this._selectedApplicationItem != null && this._subSelectedPous.Count == 1)
						   {
							   if (this._selectedApplicationItem.Type == ProgramTreeItemType.PROGRAM_ORGANIZATION_UNIT
								   || this._selectedApplicationItem.Type == ProgramTreeItemType.FAST_TASK_POU
								   || this._selectedApplicationItem.Type == ProgramTreeItemType.USER_FUNCTION_POU
								   || this._selectedApplicationItem.Type == ProgramTreeItemType.USER_FUNCTION_BLOCK_POU)
							   {
								   if (this.PastePousCommandCanExecute())
								   {
									   // The rules depend on the parent task. Free and user event
									   // task parents accept any non-Grafcet content. A periodic
									   // parent accepts Grafcet only when the management level
									   // supports it and a GrafcetPou fits above the anchor;
									   // otherwise an IlLadderPou must fit there. A user function
									   // parent needs user function content that fits and level
									   // support.
									   if ((this._selectedApplicationItem.Parent.Type == ProgramTreeItemType.FREE_TASK && !GrafcetInClipboard())
										|| (this._selectedApplicationItem.Parent.Type == ProgramTreeItemType.USER_EVENT_TASK && !GrafcetInClipboard())
										|| (this._selectedApplicationItem.Parent.Type == ProgramTreeItemType.PERIODIC_TASK
											&& ((Supports.SupportsGrafcetPous(this.CurrentProject.ManagementLevel)
												 && GrafcetInClipboard()
												 && PouCanBeInsertedAboveItem(typeof(GrafcetPou), this._selectedApplicationItem))
												|| (!GrafcetInClipboard()
													&& PouCanBeInsertedAboveItem(typeof(IlLadderPou), this._selectedApplicationItem))))
										|| (this._selectedApplicationItem.Parent.Type == ProgramTreeItemType.USER_FUNCTION
											&& Supports.SupportsUdfPous(this.CurrentProject.ManagementLevel)
											&& this.UserFunctionInClipboard()
											&& PouCanBeInsertedAboveItem(typeof(UserFunctionPou), this._selectedApplicationItem)))
										   return true;
									   // The last case left is a user function block parent: it
									   // needs support for that POU kind, user function block
									   // content on the clipboard and room for a
									   // UserFunctionBlockPou above the anchor.
									   return this._selectedApplicationItem.Parent.Type == ProgramTreeItemType.USER_FUNCTION_BLOCK
											  && Supports.SupportsUdfbPous(this.CurrentProject.ManagementLevel)
											  && this.UserFunctionBlockInClipboard()
											  && PouCanBeInsertedAboveItem(typeof(UserFunctionBlockPou), this._selectedApplicationItem);
								   }
							   }
						   }
						   return false;
					   }));
			}
		}

		/// <summary>
		/// Dispatches on the parent's type. The insertion index comes from the controller's
		/// currently selected POU, looked up in the matching list of the software configuration, so
		/// that controller must point at the same POU as the tree selection.
		/// </summary>
		public void PastePousAboveSelectedPouCommandExecute()
		{
			var selectedPou = this._selectedApplicationItem as IPouTreeItemViewModel;
			switch (this._selectedApplicationItem.Parent.Type)
			{
				case ProgramTreeItemType.PERIODIC_TASK:
					if (selectedPou != null)
					{
						var mastPou = this._programController.SelectedPouController.Pou;
						// The mast list is searched with the controller's Pou as is; the other
						// branches first cast it to the list's element type.
						this._programController.PastePousToMast(this.CurrentProject.SoftwareConfiguration.MastPous.IndexOf(mastPou));
					}
					break;
				case ProgramTreeItemType.FREE_TASK:
					if (selectedPou != null)
					{
						var freePou = this._programController.SelectedPouController.Pou as FreePou;
						this._programController.PastePousToFree(this.CurrentProject.SoftwareConfiguration.FreePous.IndexOf(freePou));
					}
					break;
				case ProgramTreeItemType.USER_EVENT_NODE:
					// The event address is read only when the selected item is an event node view
					// model; otherwise null is passed.
					var eventNode = selectedPou as EventNodeTreeItemViewModel;
					var eventAdress = eventNode != null ? eventNode.EventAddress : null;
					// When the selection is not a POU view model, -1 is passed as the task index.
					var taskIndex = (selectedPou != null) ? selectedPou.Pou.PouIndex : -1;
					this._programController.PastePousToEvent(eventAdress, taskIndex);
					break;
				case ProgramTreeItemType.USER_FUNCTION:
					if (selectedPou != null)
					{
						var userFunctionPou = this._programController.SelectedPouController.Pou as UserFunctionPou;
						this._programController.PastePousToUserFunction(this.CurrentProject.SoftwareConfiguration.UserFunctionPous.IndexOf(userFunctionPou));
					}
					break;
				case ProgramTreeItemType.USER_FUNCTION_BLOCK:

					if (selectedPou != null)
					{
						var userFunctionBlockPou = this._programController.SelectedPouController.Pou as UserFunctionBlockPou;
						this._programController.PastePousToUserFunctionBlockPou(this.CurrentProject.SoftwareConfiguration.UserFunctionBlockPous.IndexOf(userFunctionBlockPou));
					}

					break;
			}
		}

		/// <summary>
		/// Pasting into a free task targets the task node itself, and Grafcet content is never
		/// accepted there.
		/// </summary>
		public ICommand PastePousToTaskFreeCommand
		{
			get
			{
				return this._pasteFreePousCommand ?? (this._pasteFreePousCommand = new RelayCommand(
					   this.PastePousCommandToTaskFreeExecute,
					   () => this._selectedApplicationItem != null
					   && this._selectedApplicationItem.Type == ProgramTreeItemType.FREE_TASK
					   && this.PastePousCommandCanExecute()
					   && !GrafcetInClipboard()
					   ));
			}
		}

		public ICommand PastePousToTaskMastCommand
		{
			get
			{
				return this._pastePousToMastCommand ?? (this._pastePousToMastCommand = new RelayCommand(
					   this.PastePousCommandToMastExecute,
					   () =>
					   {
						   if (this._selectedApplicationItem != null && this._selectedApplicationItem.Type == ProgramTreeItemType.PERIODIC_TASK)
						   {
							   // The condition reduces to: the clipboard holds no Grafcet, or the
							   // management level supports Grafcet POUs. When it holds, the shared
							   // paste check decides.
							   if ((GrafcetInClipboard()
									&& Supports.SupportsGrafcetPous(this.CurrentProject.ManagementLevel))
								   || !GrafcetInClipboard())
								   return this.PastePousCommandCanExecute();
						   }
						   return false;
					   }
					   ));
			}
		}

		public ICommand PastePousToEventOrFastCommand
		{
			get
			{
				// The two type checks are independent, but an item has one type, so at most one
				// paste path runs. There is no null check: the can-execute predicate must have
				// passed first.
				return this._pastePousToEventOrFastCommand ?? (this._pastePousToEventOrFastCommand = new RelayCommand(() =>
				{
					if (this._selectedApplicationItem.Type == ProgramTreeItemType.FAST_TASK)
					{
						this.PastePousToFastCommandExecute();
					}
					if (this._selectedApplicationItem.Type == ProgramTreeItemType.USER_EVENT_NODE)
					{
						var eventNode = this._selectedApplicationItem as EventNodeTreeItemViewModel;
						// As in the paste-above path, a node that is not an
						// EventNodeTreeItemViewModel yields a null address.
						var eventAdress = eventNode != null ? eventNode.EventAddress : null;
						this.PastePousToEventCommandExecute(eventAdress);
					}
				}, this.PasteFreePouToEventOrFastCommandCanExecute));
			}
		}

		public ICommand PastePousToTaskUdfCommand
		{
			get
			{
				// A user function node takes pasted content only when it is not Grafcet and the
				// shared paste check passes.
				return this._pastePousToUdfCommand ?? (this._pastePousToUdfCommand = new RelayCommand(
					   this.PastePousCommandToTaskUdfExecute,
					   () => this._selectedApplicationItem != null && this._selectedApplicationItem.Type == ProgramTreeItemType.USER_FUNCTION
							 && this.PastePousCommandCanExecute()
							 && !GrafcetInClipboard()
					   ));
			}
		}

		public ICommand PastePousToTaskUdfbCommand
		{
			get
			{
				// Same rule for a user function block node: no Grafcet content, then the shared
				// paste check.
				return this._pastePousToUdfbCommand ?? (this._pastePousToUdfbCommand = new RelayCommand(
						this.PastePousCommandToTaskUdfbExecute,
					   () => this._selectedApplicationItem != null && this._selectedApplicationItem.Type == ProgramTreeItemType.USER_FUNCTION_BLOCK
							 && this.PastePousCommandCanExecute()
							 && !GrafcetInClipboard()
					   ));
			}
		}

		public ICommand AddNewUserFunctionPouCommand
		{
			// Adding a new user function relies on its own can-execute helper for any management
			// level or selection rules.
			get { return this._addNewUserFunctionPouCommand ?? (this._addNewUserFunctionPouCommand = new RelayCommand(this.AddNewUserFunctionCommandExecute, this.AddNewUserFunctionCommandCanExecute)); }
		}

		public ICommand AddNewUserFunctionBlockCommand
		{
			get { return this._addNewUserFunctionBlockCommand ?? (this._addNewUserFunctionBlockCommand = new RelayCommand(this.AddNewUserFunctionBlockCommandExecute, this.AddNewUserFunctionBlockCommandCanExecute)); }
		}

		public ICommand PasteUserFunctionPouCommand
		{
			// These paste commands use dedicated execute and can-execute pairs, separate from the
			// paste-into-task commands above.
			get { return this._pasteUserFunctionPouCommand ?? (this._pasteUserFunctionPouCommand = new RelayCommand(this.PastePousToUserFunctionExecute, this.PastePousToUserFunctionCanExecute)); }
		}

		public ICommand PasteUserFunctionBlockCommand
		{
			get { return this._pasteUserFunctionBlockCommand ?? (this._pasteUserFunctionBlockCommand = new RelayCommand(this.PastePousToUserFunctionBlockExecute, this.PastePousToUserFunctionBlockCanExecute)); }
		}

		public ICommand ExportSelectedPousCommand
		{
			// Export of the current selection defers entirely to its own execute and can-execute
			// helpers.
			get { return this._exportSelectedPousCommand ?? (this._exportSelectedPousCommand = new RelayCommand(this.ExportSelectedPousExecute, this.ExportSelectedPousCanExecute)); }
		}

		public ICommand ExportAllPousCommand
		{
			get { return this._exportAllPousCommand ?? (this._exportAllPousCommand = new RelayCommand(this.ExportAllPousCommandExecute, this.ExportAllPousCommandCanExecute)); }
		}

		private bool ExportAllPousCommandCanExecute()
		{
			// With no selection, or while the configuration cannot be edited, nothing is exported.
			if (this._selectedApplicationItem == null || !this.ApplicationContext.CanEditConfiguration)
				return false;
			switch (this._selectedApplicationItem.Type)
			{
				case ProgramTreeItemType.PERIODIC_TASK:
					return this._selectedApplicationItem.HasChildren;
				case ProgramTreeItemType.FAST_TASK:
					return this._selectedApplicationItem.HasChildren;
				case ProgramTreeItemType.USER_FUNCTION:
					return this._selectedApplicationItem.HasChildren;
				case ProgramTreeItemType.USER_FUNCTION_BLOCK:
					return this._selectedApplicationItem.HasChildren;
				case ProgramTreeItemType.USER_EVENT_TASK:
					// Event POUs sit one level below the event task, under event nodes, so export
					// needs at least one event node with children. For example, an event task with
					// two empty event nodes gives false.
					return this._selectedApplicationItem.HasChildren 
						&& this._selectedApplicationItem.Children.Any(p=> p.HasChildren);
				case ProgramTreeItemType.FREE_TASK:
					return this._selectedApplicationItem.HasChildren;
				default:
					return false;
			}
		}

		private void ExportAllPousCommandExecute()
		{
			// The check is repeated so that a direct call, made without the command system
			// querying can-execute first, cannot export from an empty or invalid selection.
			if (this.ExportAllPousCommandCanExecute())
			{
				switch (this._selectedApplicationItem.Type)
				{
					case ProgramTreeItemType.PERIODIC_TASK:
						this._programController.ExportAllMastPous();
						break;
					case ProgramTreeItemType.FAST_TASK:
						// The fast task node exports through ExportAllPeriodicPous.
						this._programController.ExportAllPeriodicPous();
						break;
					case ProgramTreeItemType.USER_EVENT_TASK:
						this._programController.ExportAllEventPous();
						break;
					case ProgramTreeItemType.FREE_TASK:
						this._programController.ExportAllFreePous();
						break;
					case ProgramTreeItemType.USER_FUNCTION:
						this._programController.ExportAllUserFunctionPous();
						break;
					case ProgramTreeItemType.USER_FUNCTION_BLOCK:
						this._programController.ExportAllUserFunctionBlockPous();
						break;
				}
			}
		}

		public ICommand ImportSelectedPousCommand
		{
			// Import uses its own execute and can-execute helpers, like export of the selection.
			get { return this._importSelectedPousCommand ?? (this._importSelectedPousCommand = new RelayCommand(this.ImportSelectedPousExecute, this.ImportSelectedPousCanExecute)); }
		}
		#endregion
	}
}
