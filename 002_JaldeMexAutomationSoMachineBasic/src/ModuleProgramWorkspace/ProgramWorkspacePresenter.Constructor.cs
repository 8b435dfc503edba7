/*
 * Routes the program workspace's clipboard and view commands to whichever POU controller is
 * currently selected, and keeps grafcet presenters in step with the POU controller collection.
 * Every command is created lazily as a RelayCommand, and its can-execute and execute handlers each
 * cast SelectedPouController again, so copy, cut and paste work only for IlLadder controllers and
 * going back works only for step controllers. The constructor registers the presenter with the
 * copy manager, application deactivation, two published events, a text box edition behaviour and
 * the POU collection's change notifications. ShowMessages, ShowWatchList and ShowAddress switch
 * the displayed view, publish a ProgramWorkspaceViewChangedEvent when a target is found, and
 * expand the attached view's configuration pane if a view is attached.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
	using System;
	using System.Collections.Generic;
	using System.Collections.Specialized;
	using System.Linq;
	using System.Text.RegularExpressions;
	using System.Windows;
	using System.Windows.Input;
	using Microsoft.Practices.ServiceLocation;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
	using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
	using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
	using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
	using JaldeMex.Automation.SoMachineBasic.Entities;
	using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
	using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
	using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.UserDefineFunctionBlock;
	using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors;
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
	using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;
	using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
	using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
	using RelayCommand = JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand;

	/// <summary>
	/// Manage all presenters linked to the ProgramWorkspaceView.
	/// </summary>
	public partial class ProgramWorkspacePresenter : ProgramWorkspaceController, ICopyService, IGrafcetPresenterManager 
	{
        /// <summary>
		/// Determines whether going back in the grafcet view can be executed.
		/// </summary>
        private bool GoBackInGrafcetViewCanExecute()
	    {
			// Only a step POU controller allows going back; any other selection, including none,
			// returns false.
			var stepPouController = SelectedPouController as StepPouController;
			if (stepPouController != null)
			{
				// Going back is blocked while any rung of the step has changes its view model
				// marks as invalid; a step with no rungs allows it, because Any on an empty
				// sequence is false.
				return !stepPouController.Rungs.Any(r => r.RungViewModel.HasInvalidChanges);
		    }
	        return false;
	    }

		#region Properties

		/// <summary>
		/// Gets the change monitoring value format.
		/// </summary>
		public ICommand ChangeMonitoringValuesFormatCommand
		{
			get
			{
				// Built on first access and cached in the field, so every binding shares one
				// instance; its can-execute handler always returns true.
				return _changeMonitoringValuesFormat ?? (_changeMonitoringValuesFormat = new RelayCommand
					(() =>
					 {
						 // invert current value ( Hexa to Decimal )
						 ApplicationContext.AreMonitoredValuesInHexadecimal = !ApplicationContext.AreMonitoredValuesInHexadecimal;
					 },
					 () => true));
			}
		}

		/// <summary>
		/// Gets the copy command.
		/// </summary>
		public ICommand CopyCommand
		{
			get
			{
				// Created once and reused, so later accesses return the same command bound to the
				// copy handlers.
				if (_copyCommand == null)
				{
					_copyCommand = new RelayCommand(CopySelectedLadderItemsExecute, CopySelectedLadderItemsCanExecute);
				}

				return _copyCommand;
			}
		}

		/// <summary>
		/// Determines whether the CopySelectedLadderItems can be executed.
		/// </summary>
		/// <returns><c>true</c> if the CopySelectedLadderItems can be executed. <c>false</c> otherwise.</returns>
		private bool CopySelectedLadderItemsCanExecute()
		{
			// Copy is enabled only when the selected POU is an IlLadder controller and that
			// controller reports a selection that can be copied or cut.
			var ilLadderController = SelectedPouController as IlLadderController;
			return ilLadderController != null && ilLadderController.CanCopyCutSelectedLadderItems();
		}

		/// <summary>
		/// Copy the selected ladder items.
		/// </summary>
		private void CopySelectedLadderItemsExecute()
		{
			// The type is checked again at execution time, so running the command while a
			// non-ladder POU is selected does nothing.
			var ilLadderController = SelectedPouController as IlLadderController;
			if (ilLadderController != null)
			{
				ilLadderController.CopySelectedLadderItems();
			}
		}

		/// <summary>
		/// Gets the cut command.
		/// </summary>
		public ICommand CutCommand
		{
			get
			{
				// Same lazy pattern as CopyCommand; the cut handlers are bound once.
				if (_cutCommand == null)
				{
					_cutCommand = new RelayCommand(CutSelectedLadderItemsExecute, CutSelectedLadderItemsCanExecute);
				}

				return _cutCommand;
			}
		}

		/// <summary>
		/// Determines whether the CutSelectedLadderItems can be executed.
		/// </summary>
		/// <returns><c>true</c> if the CutSelectedLadderItems can be executed. <c>false</c> otherwise.</returns>
		private bool CutSelectedLadderItemsCanExecute()
		{
			// Cut uses the same availability test as copy, CanCopyCutSelectedLadderItems.
			var ilLadderController = SelectedPouController as IlLadderController;
			return ilLadderController != null && ilLadderController.CanCopyCutSelectedLadderItems();
		}

		/// <summary>
		/// Cut the selected ladder items.
		/// </summary>
		private void CutSelectedLadderItemsExecute()
		{
			// Does nothing unless the selected POU is an IlLadder controller.
			var ilLadderController = SelectedPouController as IlLadderController;
			if (ilLadderController != null)
			{
				ilLadderController.CutSelectedLadderItems();
			}
		}

		/// <summary>
		/// Gets the paste command.
		/// </summary>
		public ICommand PasteCommand
		{
			get
			{
				// Same lazy pattern; the paste handlers are bound once.
				if (_pasteCommand == null)
				{
					_pasteCommand = new RelayCommand(PasteLadderItemsExecute, PasteLadderItemsCanExecute);
				}

				return _pasteCommand;
			}
		}

		/// <summary>
		/// Determines whether the PasteLadderItems can be executed.
		/// </summary>
		/// <returns><c>true</c> if the PasteLadderItems can be executed. <c>false</c> otherwise.</returns>
		private bool PasteLadderItemsCanExecute()
		{
			// Paste depends on the ladder controller's own CanPasteLadderItems, not on the current
			// selection test used by copy and cut.
			var ilLadderController = SelectedPouController as IlLadderController;
			return ilLadderController != null && ilLadderController.CanPasteLadderItems();
		}

		/// <summary>
		/// Paste the selected ladder items.
		/// </summary>
		private void PasteLadderItemsExecute()
		{
			// Does nothing unless the selected POU is an IlLadder controller.
			var ilLadderController = SelectedPouController as IlLadderController;
			if (ilLadderController != null)
			{
				ilLadderController.PasteLadderItems();
			}
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref = "ProgramWorkspacePresenter"/> class.
		/// </summary>
		public ProgramWorkspacePresenter()
		{
			// Resolved once here and kept for use by export validation and by message selection in
			// ShowMessages.
			_debugMessageService = ServiceLocator.Current.GetInstance<IDebugMessageService>();
			// Maps each grafcet controller to its presenter; entries are added and released by
			// OnPouControllersCollectionChanged.
			_grafcetPresenters = new Dictionary<GrafcetController, GrafcetPresenter>();

			// Registers this presenter as an ICopyService with the copy manager.
			CopyManager.AddCopyService(this);

			// OnApplicationLoseFocus runs whenever the WPF application is deactivated.
			Application.Current.Deactivated += OnApplicationLoseFocus;

			// register to local events
			PresenterHelper.Suscribe<ProgramTreeSelectionChangeEvent, ProgramTreeSelectionChangeEventArgs>(OnDataTreeSelectionChanged, Microsoft.Practices.Prism.Events.ThreadOption.PublisherThread);
			// Tree selection changes are handled on the publishing thread, while editor key events
			// are marshalled to the UI thread.
			PresenterHelper.Suscribe<ProgramEditorKeyEvent, ProgramKeyEventArgs>(OnProgramEditorKeyUpOrDown, Microsoft.Practices.Prism.Events.ThreadOption.UIThread);

			// set behavior to handle user library Undo
			TextBoxEditionBehaviour behaviour = new TextBoxEditionBehaviour(this);
			// The behaviour receives this presenter, and its TextBoxEditionChanging event is
			// routed to OnTextBoxEditionChanging.
			behaviour.TextBoxEditionChanging += OnTextBoxEditionChanging;

			// Subscribed after the grafcet presenter dictionary exists, so the handler can add to
			// and remove from it.
			_pouControllers.CollectionChanged += OnPouControllersCollectionChanged;
		}

	    /// <summary>
	    /// Only the first element of NewItems or OldItems is examined, and Replace and Move actions
	    /// fall through the switch without any effect.
	    /// </summary>
	    private void OnPouControllersCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					{
						// Non-grafcet controllers are skipped; for each added grafcet controller,
						// GetGrafcetPresenter is called so that a presenter is set up for it.
						GrafcetController controller = e.NewItems[0] as GrafcetController;
						if (controller != null)
						{
							GetGrafcetPresenter(controller, null, false);
						}

						break;
					}

				case NotifyCollectionChangedAction.Remove:
					{
						// Removing a grafcet controller releases its presenter; other controller
						// types need no cleanup here.
						GrafcetController controller = e.OldItems[0] as GrafcetController;
						if (controller != null)
						{
							ReleaseGrafcetPresenter(controller);
						}

						break;
					}

				case NotifyCollectionChangedAction.Reset:
					// A Reset, such as a cleared collection, carries no OldItems, so every
					// presenter is released at once.
					ReleaseAllPresenters();
					break;
			}
		}

		#endregion

		#region IProgramStorageService

		/// <summary>
		/// This method has to be called when the project is exported.
		/// </summary>
		public void OnProjectExporting()
		{
			// Both validity flags come from the debug message service and are copied only when a
			// project and its software configuration exist; otherwise export goes on without
			// updating them.
			if (CurrentProject != null && CurrentProject.SoftwareConfiguration != null)
			{
				// Ensure valid iterations
				CurrentProject.SoftwareConfiguration.IsProgramValid = _debugMessageService.IsValidForCompilation;
				CurrentProject.SoftwareConfiguration.IsProgramInIl = _debugMessageService.CanConvertAllRungsInIl;
			}

			// Temporary items are reset only if the selected POU is a ladder controller with a
			// selected rung; the argument passed is true.
			var ilLadderController = SelectedPouController as IlLadderController;
			if (ilLadderController != null && ilLadderController.SelectedRung != null)
			{
				// while export, should reset temp items
				ilLadderController.SelectedRung.ResetTemporaryItems(true);
			}
		}

		#endregion

		#region IProgramWorkspacePresenter
		/// <summary>
		/// Shows the messages.
		/// </summary>
		/// <param name="rung">The rung.</param>
		public void ShowMessages(RungController rung)
		{
			// The program editor is shown even when rung is null, but the messages view is
			// selected only for a non-null rung.
			DisplayView(WorkspaceViewType.ProgramEditor);
			if (rung != null)
			{
				ProgramTreeSelectionChangeEventArgs eventArgs = new ProgramTreeSelectionChangeEventArgs
					{
						ProgramTreeItemType = ProgramTreeItemType.Messages
					};
				// The messages tree type is published first, and then the message belonging to
				// this rung is selected in the debug message service.
				PresenterHelper.Publish<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(eventArgs);
				_debugMessageService.SelectMessageByRungController(rung);
				// The view may not be attached yet, so the configuration pane is expanded only
				// when it is.
				if (AttachedView != null)
				{ 				
					AttachedView.ExpandConfiguration(); 
				} 
			}
		}

		/// <summary>
		/// Shows the watch list.
		/// </summary>
		public void ShowWatchList()
		{
			// The watch list lives in the data editor, and setting SelectedMappingType to the
			// variable language object selects it there.
			DisplayView(WorkspaceViewType.DataEditor);
			// Refresh View because some inputs are no longer refreshed with DataMappingChanged (transfer program/data acquired)
			// the selection is difference between OnlineConnection and OfflineProgram/Project
			SelectedMappingType = ProgramTreeItemType.VariableLanguageObject;

			// Expands the configuration pane only if a view is attached.
			if (AttachedView != null)
			{
				AttachedView.ExpandConfiguration();	
			}
		}

		/// <summary>
		/// Shows the address described in parameter.
		/// </summary>
		/// <param name="address">The address.</param>
		/// <param name="goToDefinition">if set to <c>true</c> [go to definition].</param>
		public void ShowAddress(string address, bool goToDefinition = false)
		{
			//before showAdress, check if mapping changes are saved
			if (this.ApplyAllCommandCanExecute() && AttachedView != null)
			{
				// If mapping changes can be applied, the user is asked about them before
				// navigation moves away from the current mapping.
				AttachedView.AskApplyMappingChanges();
			}
			
			// Stays false when no branch below recognises the address, in which case nothing is
			// published or expanded.
			bool expandTV = false;
			ProgramTreeSelectionChangeEventArgs eventArgs = null;
			// The address is looked up in the shared PLC object collection with both optional
			// flags set to true; a null result leaves only the %SCH fallback below.
			BasePlcObject plcObject = SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(address, true, true);

			if ( plcObject != null)
			{
				// User define function
				if (plcObject is UserDefineFunctionBlock)
				{
					UserDefineFunctionBlock udfbObject = plcObject as UserDefineFunctionBlock;
					// goToDefinition chooses between the UDFB definition and the UDFB instance
					// node, and the POU name tells the tree which entry to select.
					SelectedProgramTreeItemType = goToDefinition ? ProgramTreeItemType.UDFB_LanguageObject : ProgramTreeItemType.UDFB_Instance;
					eventArgs = new ProgramTreeSelectionChangeEventArgs() { ProgramTreeItemType = SelectedProgramTreeItemType, TreeItemName = udfbObject.UserDefineFunctionPouName };
					expandTV = true;
				}
				// Custom symbol
				else if (plcObject is Entities.PLCObjects.CustomSymbol)
				{
					// For a custom symbol, the symbol's own address is passed as the object the
					// tree should select.
					SelectedProgramTreeItemType = ProgramTreeItemType.CustomSymbol;
					eventArgs = new ProgramTreeSelectionChangeEventArgs()
					{
						ProgramTreeItemType = ProgramTreeItemType.CustomSymbol,
						SelectedViewModelObject = plcObject.Address
					};
					expandTV = true;
				}
				else
				{
					// might be dynamic
					// Kind of Address: try to get Dynamic Address: TM0 IW00.00 QW02
					string dynamicAddressKind;
					// Captures the letter prefix that follows a percent sign and comes before the
					// first digits; for example, "%MW12" gives group 1 "MW" and "%FREQGEN0" gives
					// "FREQGEN". The match is not anchored, so it may occur anywhere in the
					// string.
					Match match = Regex.Match(address, "%(([A-Za-z]+_*)+)([0-9]+)", RegexOptions.IgnoreCase);
					if (match.Success && match.Groups.Count > 1)
					{
						// group 1 is kind : TM IW QW C
						dynamicAddressKind = match.Groups[1].Value.ToUpperInvariant();

						ProgramTreeItemType selectedPosition;

						IFunctionBlock functionBlock = plcObject as IFunctionBlock;
						// When the object is a function block with a known tree item type, that
						// type takes precedence over the prefix switch.
						if (functionBlock != null && ProgramTreeItemTypeHelper.TryGetTreeItemType(functionBlock.ProgramElementType, out selectedPosition))
						{
							SelectedProgramTreeItemType = selectedPosition;
						}
						else
						{
							// A prefix with no case here leaves SelectedProgramTreeItemType at its
							// previous value, but the event is still built and published with that
							// value.
							switch (dynamicAddressKind)
							{
								case "M":
									SelectedProgramTreeItemType = ProgramTreeItemType.MemoryBit;
									break;
								case "MW":  case "MD":  case "MF": // MW MD MF
									SelectedProgramTreeItemType = ProgramTreeItemType.MemoryWord;
									break;
								case "KW": case "KD": case "KF": // KW KD KF
									SelectedProgramTreeItemType = ProgramTreeItemType.ConstantWord;
									break;
								case "TM":
									SelectedProgramTreeItemType = ProgramTreeItemType.Timer;
									break;
								case "C":
									SelectedProgramTreeItemType = ProgramTreeItemType.Counter;
									break;
								case "FC":
									SelectedProgramTreeItemType = ProgramTreeItemType.Blocks;
									break;
								case "R":
									SelectedProgramTreeItemType = ProgramTreeItemType.Register;
									break;
								case "DR":
									SelectedProgramTreeItemType = ProgramTreeItemType.Drum;
									break;
								case "SBR":
									SelectedProgramTreeItemType = ProgramTreeItemType.ShiftBitRegister;
									break;
								case "SC":
									SelectedProgramTreeItemType = ProgramTreeItemType.StepCounter;
									break;
								case "SCH":
									SelectedProgramTreeItemType = ProgramTreeItemType.NetworkingEthernet;
									break;
								case "PID":
									SelectedProgramTreeItemType = ProgramTreeItemType.PIDFunctionBlock;
									break;
								case "MSG":
									SelectedProgramTreeItemType = ProgramTreeItemType.Message;
									break;
								case "DRV":
									SelectedProgramTreeItemType = ProgramTreeItemType.Drive;
									break;
								case "FREQGEN":
									SelectedProgramTreeItemType = ProgramTreeItemType.Pulse;
									// FREQGEN, PWM and PLS share the Pulse tree node and are told
									// apart only by SelectedPulseGeneratorType.
									SelectedPulseGeneratorType = PtoTypeEnum.Frequency;
									break;
								case "PWM":
									SelectedProgramTreeItemType = ProgramTreeItemType.Pulse;
									SelectedPulseGeneratorType = PtoTypeEnum.PWM;
									break;
								case "PLS":
									SelectedProgramTreeItemType = ProgramTreeItemType.Pulse;
									SelectedPulseGeneratorType = PtoTypeEnum.PulseTrain;
									break;
								case "HSC":
									SelectedProgramTreeItemType = ProgramTreeItemType.HighSpeedCounter;
									break;

								case "IWS":
									SelectedProgramTreeItemType = ProgramTreeItemType.InputWordS;
									break;
								case "QWS":
									SelectedProgramTreeItemType = ProgramTreeItemType.OutputWordS;
									break;
								case "IWNS":
									SelectedProgramTreeItemType = ProgramTreeItemType.InputWordNS;
									break;

								case "QW":
									SelectedProgramTreeItemType = ProgramTreeItemType.OutputWord;
									break;
								case "IW":
									SelectedProgramTreeItemType = ProgramTreeItemType.InputWord;
									break;
								case "I":
									SelectedProgramTreeItemType = ProgramTreeItemType.InputBit;
									break;
								case "Q":
									SelectedProgramTreeItemType = ProgramTreeItemType.OutputBit;
									break;

								case "S":
									SelectedProgramTreeItemType = ProgramTreeItemType.StartStopLanguageObject;
									break;
								case "SW":
									SelectedProgramTreeItemType = ProgramTreeItemType.StartStopLanguageObject_Word;
									break;

								// use of X context to simplify
								case "X":
									// Every %X address maps to the process context language object
									// node.
									SelectedProgramTreeItemType = ProgramTreeItemType.ProcessContextLanguageObject; 
									break;

								case "MT":
									SelectedProgramTreeItemType = ProgramTreeItemType.StartMotionTaskLanguageObject; 
									break;

								case "IWE":
									SelectedProgramTreeItemType = ProgramTreeItemType.InputWordE; 
									break;
								case "QWE":
									SelectedProgramTreeItemType = ProgramTreeItemType.OutputWordE; 
									break;
								case "IWM":
									SelectedProgramTreeItemType = ProgramTreeItemType.InputWordM; 
									break;
								case "QWM":
									SelectedProgramTreeItemType = ProgramTreeItemType.OutputWordM; 
									break;
								case "IN":
									SelectedProgramTreeItemType = ProgramTreeItemType.InputBitMirroring; 
									break;
								case "QN":
									SelectedProgramTreeItemType = ProgramTreeItemType.OutputBitMirroring; 
									break;
								case "IWN":
									SelectedProgramTreeItemType = ProgramTreeItemType.InputWordExchange;
									break;
								case "QWN": 
									SelectedProgramTreeItemType = ProgramTreeItemType.OutputWordExchange;
									break;
							}
						}

						// OpenAssistant is true whenever the newly selected tree item type differs
						// from the current mapping type.
						eventArgs = new ProgramTreeSelectionChangeEventArgs
						{
							ProgramTreeItemType = SelectedProgramTreeItemType,
							OpenAssistant = SelectedMappingType != SelectedProgramTreeItemType
						};
						
						expandTV = true;
					}
					// systemic PID
					else if (address.StartsWith("PID"))
					{
						// Reached only when the object was found but the prefix regex failed, for
						// example an address starting with "PID" and no percent sign.
						SelectedProgramTreeItemType = ProgramTreeItemType.PIDFunctionBlock;
						eventArgs = new ProgramTreeSelectionChangeEventArgs() { ProgramTreeItemType = ProgramTreeItemType.PIDFunctionBlock, OpenAssistant = SelectedMappingType != SelectedProgramTreeItemType };
						expandTV = true;
					}
				}
			}
			else if (address.StartsWith("%SCH"))
			{
				// Used only when no PLC object was found for the address, so %SCH addresses can
				// still be navigated to.
				SelectedProgramTreeItemType = ProgramTreeItemType.NetworkingEthernet;
				eventArgs = new ProgramTreeSelectionChangeEventArgs() { ProgramTreeItemType = ProgramTreeItemType.NetworkingEthernet, OpenAssistant = SelectedMappingType != SelectedProgramTreeItemType };
				expandTV = true;
			}
			
			if (expandTV)
			{
				// eventArgs is always set whenever expandTV is true, because every branch that
				// sets the flag also builds the arguments.
				PresenterHelper.Publish<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(eventArgs);
				
				// None of the arguments built above set SectionId, so its default value is passed
				// along with the original address.
				UpdateViewModelAccordingToSelectedType(address, eventArgs.SectionId);

				if (AttachedView != null)
				{	
					// The configuration pane is expanded last, after the view model has been
					// updated for the selected type.
					AttachedView.ExpandConfiguration();	
				}
			}
		}
		#endregion
	}
}
