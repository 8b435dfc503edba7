/*
 * Routes the workspace's clipboard commands and keyboard shortcuts to the selected POU editor, and
 * reloads or reselects data objects when the program tree selection changes. Copy, Cut and Paste
 * each check their Can method first, which needs IsActive, a selected POU controller and that
 * controller's own consent. The highest copy, cut and paste types fall back to CopyType.None when
 * nothing is selected, and RefreshClipboardTypes raises change notifications so bindings read them
 * again. Key handling tries rung conversion, then undo or redo, and only then hands the event to
 * the selected POU controller.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
	public partial class ProgramWorkspacePresenter : ProgramWorkspaceController,ICopyService, IGrafcetPresenterManager
	{

		#region ICopyService Implementation

		/// <summary>
		/// Gates all three clipboard actions: while false, every Can method returns false even if
		/// the editor itself could act.
		/// </summary>
		public bool IsActive { get; set; }


		public void Copy()
		{
			if (this.CanCopy())
			{
				SelectedPouController.Copy();
			}
		}

		public bool CanCopy()
		{
			return IsActive && SelectedPouController != null && SelectedPouController.CanCopy();
		}

		public void Cut()
		{
			if (this.CanCut()) 
			{
				SelectedPouController.Cut();
			}
		}

		public bool CanCut()
		{
			return IsActive && SelectedPouController != null && SelectedPouController.CanCut();
		}

		public void Paste()
		{
			if (this.CanPaste()) 
			{
				SelectedPouController.Paste();
			}
		}

		public bool CanPaste()
		{
			return IsActive && SelectedPouController != null && SelectedPouController.CanPaste();
		}

		public CopyType GetHighestCopyType
		{
			get 
			{
				if( SelectedPouController != null )
					return SelectedPouController.GetHighestCopyType;
				return CopyType.None;
			}
		}

		public CopyType GetHighestCutType
		{
		get 
			{
				if( SelectedPouController != null )
					return SelectedPouController.GetHighestCutType;
				return CopyType.None;
			}
		}

		public CopyType GetHighestPasteType
		{
			get 
			{
				if( SelectedPouController != null )
					return SelectedPouController.GetHighestPasteType;
				return CopyType.None;
			}
		}
		#endregion
				
		
		/// <summary>
		/// Only an IL/Ladder editor is affected: any drawing in progress on its selected rung is
		/// cancelled, and other editor types are left alone.
		/// </summary>
		private void OnApplicationLoseFocus(object sender, EventArgs e)
		{
			var pouController = SelectedPouController as JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder.IlLadderController;
			if (pouController != null)
			{
				var rungController = pouController.SelectedRung;

				if (rungController != null && rungController.AttachedView != null)
					rungController.AttachedView.CancelDrawing();
			}
		}
		/// <summary>
		/// Variable, mapping variable, function and function block items return at once and leave
		/// the data objects view untouched. Otherwise, an address already present among the loaded
		/// view models is simply selected with no reload.
		/// </summary>
		public void UpdateViewModelAccordingToSelectedType(string selectedAddress, string sectionId = null)
		{
			if (SelectedProgramTreeItemType == ProgramTreeItemType.GlobalVariable || SelectedProgramTreeItemType == ProgramTreeItemType.LocalVariable ||
				SelectedProgramTreeItemType == ProgramTreeItemType.InputMappingVariable || SelectedProgramTreeItemType == ProgramTreeItemType.OutputMappingVariable ||
				SelectedProgramTreeItemType == ProgramTreeItemType.InternalMappingVariable ||
				SelectedProgramTreeItemType == ProgramTreeItemType.Function || SelectedProgramTreeItemType == ProgramTreeItemType.FunctionBlock)
				return;

			// The quick search is cleared so the list is not filtered by an earlier search when it
			// is reloaded.
			QuickSearch = string.Empty;
			UpdateSelectedMappingType();

			if (!string.IsNullOrEmpty(selectedAddress))
			{
				//Try to find the address in the already loaded data classes.
				var dataObjectCommon = AllDataObjectsVm.FirstOrDefault(a => a.BaseObject.Address.Equals(selectedAddress));

				//If found, just set it as selected.
				if (dataObjectCommon != null)
				{
					SelectedDataObjectVm = dataObjectCommon;
					return;
				}
			}

			//Load the data objects.
			UpdateDataObjectsViewModel();

			//Update the view.
			UpdateDisplayedView(sectionId);

			//Select the object according to the specified address
			if (!string.IsNullOrEmpty(selectedAddress))
			{
				// The lookup runs again here because the list has just been rebuilt by
				// UpdateDataObjectsViewModel.
				var dataObjectCommon = AllDataObjectsVm.FirstOrDefault(a => a.BaseObject.Address.Equals(selectedAddress));
				if (dataObjectCommon != null)
				{
					SelectedDataObjectVm = dataObjectCommon;
				}
			}

			// Watch lists are matched by name against the selected tree item name, and only the
			// first match is selected.
			if (SelectedProgramTreeItemType == ProgramTreeItemType.WatchList)
			{
				ObservableCollection<WatchListViewModel> watchLists = WatchListController.WatchLists;
				var watchList = watchLists.FirstOrDefault(wl => wl.Entity.Name == SelectedProgramTreeItemName);

				if(watchList != null)
					WatchListController.SelectWatchList(watchList, false);
			}
		}

		/// <summary>
		/// Releasing left Alt toggles the shortcut key display of an IL/Ladder editor and marks the
		/// event handled; with another editor the event stays unhandled.
		/// </summary>
		public void ExternKeyCommand(KeyEventArgs e)
		{
		    if (e.Key == Key.System && e.SystemKey == Key.LeftAlt && e.IsUp)
			{
				var pouController = this.SelectedPouController as JaldeMex.Automation.SoMachineBasic.Business.Controllers
					.ModuleProgramWorkspace.Program.Pou.IlLadder.IlLadderController;
				if (pouController != null)
				{
					pouController.ShowShortcutKeys = !pouController.ShowShortcutKeys;
					e.Handled = true;
				}
			}
		}

        public void RefreshClipboardTypes()
        {
            RaisePropertyChanged("GetHighestCopyType");
			RaisePropertyChanged("GetHighestCutType");
			RaisePropertyChanged("GetHighestPasteType");
        }

	    public void OnProgramEditorKeyUpOrDown(ProgramKeyEventArgs e)
		{
			if (e.IsDown && e.Key == Key.D &&
				Keyboard.Modifiers.HasFlag(ModifierKeys.Control) &&
				ApplicationContext.CanEditConfiguration)
			{
				// Ctrl+D converts everything to Languages[0], and Ctrl+Alt+D converts to
				// Languages[1]. This happens only when the configuration can be edited.
				var requestedLanguage =  Keyboard.IsKeyDown(Key.LeftAlt)? RungController.Languages[1]: RungController.Languages[0];

				ConvertAll(requestedLanguage);
				e.Handled = true;
				return;
			}

			// Ctrl+Z and Ctrl+Y undo and redo the last change of the workspace, except while a
			// name, a comment or a value is being typed.
			if (e.IsDown && (e.Key == Key.Z || e.Key == Key.Y) &&
				Keyboard.Modifiers.HasFlag(ModifierKeys.Control) && !_isInEdition)
			{
				if (e.Key == Key.Z && UndoCommandCanExecute())
					UndoCommandExecute();
				else if (e.Key == Key.Y && RedoCommandCanExecute())
					RedoCommandExecute();
				// The key is marked handled even when there is nothing to undo or redo, so Ctrl+Z
				// and Ctrl+Y never reach the POU editor outside text edition.
				e.Handled = true;
				return;
			}

			// Only keys that were not consumed by the shortcuts above are forwarded, and only when
			// a POU editor is selected.
			if (this.SelectedPouController != null)
				this.OnSelectedPouControllerEditorKeyUpOrDown(e);
		}
	}
}
