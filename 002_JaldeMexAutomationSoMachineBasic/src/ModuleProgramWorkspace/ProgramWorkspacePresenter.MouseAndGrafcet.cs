/*
 * Handles mouse presses and releases in the IL/ladder program editor: each event ends line
 * editing, prunes empty instruction lines and, on a press, updates which instruction lines are
 * selected according to the Ctrl and Shift keys. It also reacts to a new project tree selection by
 * applying pending mapping changes, expanding the configuration area for many item types, and
 * refreshing the view model under a wait cursor. A cache in _grafcetPresenters keeps one
 * GrafcetPresenter per GrafcetController; the release methods unsubscribe a presenter's events
 * before dropping it, so getting and releasing should be paired. The rest covers the edit-mode
 * flag set by text box events, grafcet session state kept as plain properties, guards that allow
 * add commands only while the application is stopped and the configuration is editable, and small
 * predicates for copying ladder elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

using ShellToolkit = JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    public partial class ProgramWorkspacePresenter : ProgramWorkspaceController, ICopyService, IGrafcetPresenterManager
    {
        /// <summary>
        /// To quit edition mode and remove empty lines
        /// </summary>
        public void OnProgramEditorMouseUpOrDown(ProgramMouseEventArgs e)
        {
            // Set before any early return, so the flag follows every mouse event, including ones
            // that never reach an IL rung.
            _lastClickOverEditor = e.IsOverEditor;
            var ilLadderController = SelectedPouController as IlLadderController;
            // Only text IL rungs are handled: the method stops when the selected POU has no
            // IlLadderController, no rung is selected, or the rung is shown as ladder.
            if (ilLadderController == null || ilLadderController.SelectedRung == null || ilLadderController.SelectedRung.IsLadderSelected)
            {
                return;
            }

            // Without an attached view the event source cannot be mapped to an instruction line,
            // so the problem is logged and nothing changes.
            if (ilLadderController.SelectedRung.AttachedView == null)
            {
                this.LogError("No attached view for selected rung " + ilLadderController.SelectedRung.RungViewModel.DisplayedName);
                return;
            }
            // retrieve instruction concerned by mouse event
            var clickedInstructionLine = ilLadderController.SelectedRung.AttachedView.GetInstructionLineViewModel(e.OriginalSource);

            // A click that does not land on an instruction line, such as empty space, leaves
            // editing and selection untouched.
            if (clickedInstructionLine == null)
            {
                return;
            }

            // isSameLine stays true when no line is being edited or the clicked line is the one
            // being edited; it becomes false only when editing moves away from another line.
            bool isSameLine = true;
            var isInEditionInstructionLine = ilLadderController.SelectedRung.InstructionLines.FirstOrDefault(inst => inst.IsEditing);
            if ((isInEditionInstructionLine != null) && (isInEditionInstructionLine.SerialNumber != clickedInstructionLine.SerialNumber))
            {
                isSameLine = false;
            }

            // Every line leaves edit mode, so a click anywhere on the rung always ends editing;
            // the loop runs over a ToList snapshot of the lines.
            foreach (var line in ilLadderController.SelectedRung.InstructionLines.ToList())
            {
                line.IsEditing = false;
            }

            // The clicked line is passed to RemoveEmptyLines only when isSameLine is true; when
            // the click moves away from a line that was being edited, null is passed instead.
            ilLadderController.SelectedRung.RemoveEmptyLines(isSameLine ? clickedInstructionLine : null);
            // The rung height is recomputed after empty lines may have been removed.
            ilLadderController.SelectedRung.UpdateRungHeight(true, true, false);

            // Selection changes only on a press; a release only ends editing and prunes empty
            // lines.
            if (e.State == MouseButtonState.Pressed)
            {
                if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                {//ctrl key up events are not generated, so use mousedown state to toggle selection
                    // Ctrl flips the selection of the clicked line alone and leaves every other
                    // line as it was.
                    ilLadderController.SelectedRung.SelectIlLine(clickedInstructionLine.SerialNumber, !clickedInstructionLine.IsSelected);
                }
                else
                {
                    if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                    {
                        int firstSelection = clickedInstructionLine.SerialNumber;
                        if (ilLadderController.SelectedRung.SelectedInstructions.Count > 0)
                        {
                            firstSelection = ilLadderController.SelectedRung.SelectedInstructions.OrderBy(instr => instr.SerialNumber).First().SerialNumber;
                        }
                        int secondSelection = clickedInstructionLine.SerialNumber;
                        if (firstSelection > secondSelection)
                        {
                            firstSelection = secondSelection;
                            if (ilLadderController.SelectedRung.SelectedInstructions.Count > 0)
                            {
                                secondSelection = ilLadderController.SelectedRung.SelectedInstructions.OrderBy(instr => instr.SerialNumber).Last().SerialNumber + 1;//+1 because instruction with serial number == secondSelection should be selected too
                            }
                        }
                        // The old selection is cleared first so the result is exactly the computed
                        // range plus the clicked line.
                        ilLadderController.SelectedRung.UnSelectAllInstructionsLines();
                        // The upper bound is exclusive, which is why the backward case adds 1 to
                        // the last selected serial number.
                        foreach (var instruction in ilLadderController.SelectedRung.InstructionLines.Where(instr => instr.SerialNumber >= firstSelection && instr.SerialNumber < secondSelection))
                        {
                            ilLadderController.SelectedRung.SelectIlLine(instruction.SerialNumber, true);
                        }
                        // Needed when clicking below the selection, because the clicked serial
                        // number is the exclusive upper bound and the loop skips it.
                        ilLadderController.SelectedRung.SelectIlLine(clickedInstructionLine.SerialNumber, true);
                    }
                    else
                    {
                        // A plain click replaces the selection with the clicked line only.
                        ilLadderController.SelectedRung.UnSelectAllInstructionsLines();
                        ilLadderController.SelectedRung.SelectIlLine(clickedInstructionLine.SerialNumber, true);
                    }
                }
            }
        }

        /// <summary>
        /// Called when the project tree selection changed
        /// </summary>
        /// <param name="args">Event args</param>
        private void OnDataTreeSelectionChanged(ProgramTreeSelectionChangeEventArgs args)
        {
            // Pending mapping edits are handed to the view before the workspace switches to the
            // new tree item.
            if (AttachedView != null)
            {
                AttachedView.AskApplyMappingChanges();
            }

            if (AttachedView != null)
            {
                ProgramElementTypes programElementType;
                // Function block element types expand the configuration area through this branch;
                // other tree item types expand it only if listed in the switch below.
                if (ProgramTreeItemTypeHelper.TryGetProgramElementType(args.ProgramTreeItemType, out programElementType) &&
                        FunctionBlockFactoryManager.Instance.IsFunctionBlock(programElementType))
                {
                    AttachedView.ExpandConfiguration();
                }
                else
                {
                    switch (args.ProgramTreeItemType)
                    {
                        case ProgramTreeItemType.PouProgram:
                        case ProgramTreeItemType.PouFunction:
                        case ProgramTreeItemType.PouFunctionBlock:
                        case ProgramTreeItemType.MacroFunction:
                        case ProgramTreeItemType.MacroFunctionBlock:
                        case ProgramTreeItemType.DUTStructured:
                        case ProgramTreeItemType.DUTEnumerated:
                        case ProgramTreeItemType.GlobalVariable:
                        case ProgramTreeItemType.DUTArray:
                        case ProgramTreeItemType.Library:
                        case ProgramTreeItemType.FunctionCategory:
                        case ProgramTreeItemType.FunctionBlockCategory:
                        case ProgramTreeItemType.CFCProgram:
                        case ProgramTreeItemType.GvlCategory:
                        case ProgramTreeItemType.SymbolsConfiguration:
                        case ProgramTreeItemType.ProgramMapping:
                        case ProgramTreeItemType.GlobalVariableMapping:
                        case ProgramTreeItemType.DesignVariableMapping:
                        case ProgramTreeItemType.MotionResourceMapping:
                        case ProgramTreeItemType.ResourcesCategory:
                        case ProgramTreeItemType.BasicIoChannel:
                        case ProgramTreeItemType.BasicIoInput:
                        case ProgramTreeItemType.BasicIoOutput:
                        case ProgramTreeItemType.BasicIo:
                        case ProgramTreeItemType.PtoChannel:
                        case ProgramTreeItemType.PtoAxis:
                        case ProgramTreeItemType.MotionAxesCategory:
                        case ProgramTreeItemType.PreditectivePointGroupCategory:
                        case ProgramTreeItemType.PreditectivePointGroup:
                        case ProgramTreeItemType.CamsCategory:
                        case ProgramTreeItemType.CamName:
                        case ProgramTreeItemType.DataSetCategory:
                        case ProgramTreeItemType.DataSet:
                        case ProgramTreeItemType.MotionMappingCategory:
                        case ProgramTreeItemType.MotionControllerAxesMapping:
                        case ProgramTreeItemType.MotionCams:
                        case ProgramTreeItemType.ModelizationCategory:
                        case ProgramTreeItemType.Model:
                        case ProgramTreeItemType.ExternalEventsCategory:
                        case ProgramTreeItemType.ExternalEvent:
                        case ProgramTreeItemType.GlobalVarParameters:
                        case ProgramTreeItemType.GlobalVarOscillograph:
                        case ProgramTreeItemType.GlobalVarConstants:
                        case ProgramTreeItemType.ProgramsContainerCategory:
                        case ProgramTreeItemType.NetworkManager:
                        case ProgramTreeItemType.NetworkManagerRemoteEquipment:
                        case ProgramTreeItemType.EthernetMachineViewContainer:
                        case ProgramTreeItemType.CanOpenMasterViewContainer:
                        case ProgramTreeItemType.GvlProgramContainer:
                        case ProgramTreeItemType.GvlPouContainer:
                        case ProgramTreeItemType.DUTProgramContainer:
                        case ProgramTreeItemType.DUTPouContainer:
                        case ProgramTreeItemType.SubCategory:
                        case ProgramTreeItemType.IoMappingCategory:
                        case ProgramTreeItemType.VisuCategory:
                        case ProgramTreeItemType.Task:
                        case ProgramTreeItemType.Tasks:
                        case ProgramTreeItemType.EventTasks:
                        case ProgramTreeItemType.EventTask:
                        case ProgramTreeItemType.EventClassCategory:
                        case ProgramTreeItemType.EventClass:
                        case ProgramTreeItemType.EventClassAnonymous:
                        case ProgramTreeItemType.ApplicationSettings:
                        case ProgramTreeItemType.MonitoringManagement:
                        case ProgramTreeItemType.AlarmsCategory:
                        case ProgramTreeItemType.CamsMapping:
                        case ProgramTreeItemType.EthernetCommMemMap:
                        case ProgramTreeItemType.ModbusTcpServerService:
                        case ProgramTreeItemType.ModbusSerialLineIoScanning:
                        case ProgramTreeItemType.Label:
                        case ProgramTreeItemType.Lsp:
                            AttachedView.ExpandConfiguration();
                            break;
                        // Types not listed leave the configuration area as it is.
                        default:
                            break;
                    }
                }
            }
            
            // The wait cursor covers the view-model update and is reset to null at the end of the
            // method.
            ShellToolkit.Input.SECursor.OverrideCursor = Cursors.Wait;
            // The selected type and name are stored on the presenter before the view model is
            // updated.
            SelectedProgramTreeItemType = args.ProgramTreeItemType;
            SelectedProgramTreeItemName = args.TreeItemName;

            // no ribbon filter to be applied 
            var ribbonFilter = string.Empty;

            // Menu
            UpdateViewModelAccordingToSelectedType(ribbonFilter, args.SectionId);

            ShellToolkit.Input.SECursor.OverrideCursor = null;
        }

        private void OnTextBoxEditionChanging(object sender, TextBoxEditionModeEventArgs e)
        {
            // Only these suspend reasons update _isInEdition; any other reason leaves the flag
            // unchanged.
            switch (e.SuspendReason)
            {
                case SuspendReason.ChangeProgramDescription:
                case SuspendReason.ChangePouName:
                case SuspendReason.ChangeTaskName:
                case SuspendReason.ChangeValue:
                case SuspendReason.ChangeValueProgram:
                case SuspendReason.ChangeValueTask:
                    _isInEdition = e.EditionMode;
                    break;
            }
        }

        /// <summary>
        /// Returns a presenter for the controller and throws on a null controller. With
        /// forceNewInstance a new presenter is created but not cached, so ReleaseGrafcetPresenter
        /// and ReleaseAllPresenters never reach it, and any cached presenter for that controller
        /// stays in the cache.
        /// </summary>
        public GrafcetPresenter GetGrafcetPresenter(GrafcetController controller, IGrafcetEditorView editorView, bool forceNewInstance)
        {
            if (controller == null)
            {
                throw new ArgumentNullException("controller");
            }
            GrafcetPresenter grafcetPresenter;

            if (forceNewInstance)
            {
                grafcetPresenter = new GrafcetPresenter(controller, editorView);
            }
            else if (_grafcetPresenters.TryGetValue(controller, out grafcetPresenter) == false)
            {
                grafcetPresenter = new GrafcetPresenter(controller, editorView);
                _grafcetPresenters.Add(controller, grafcetPresenter);
            }
            else
            {
                // A cached presenter is reused and bound to the editor view supplied in this call.
                grafcetPresenter.SetGrafcetEditorView(editorView);
            }

            return grafcetPresenter;
        }

        /// <summary>
        /// Throws on a null controller; a controller with no cached presenter is ignored.
        /// </summary>
        public void ReleaseGrafcetPresenter(GrafcetController controller)
        {
            if (controller == null)
            {
                throw new ArgumentNullException("controller");
            }

            if (_grafcetPresenters.ContainsKey(controller))
            {
                // Events are unsubscribed before the presenter leaves the cache, because after
                // removal nothing here can reach it.
                _grafcetPresenters[controller].UnsubscribeEvent();
                _grafcetPresenters.Remove(controller);
            }
        }

        public void ReleaseAllPresenters()
        {
            // Each cached presenter is unsubscribed before the cache is emptied; presenters
            // created with forceNewInstance are not in the cache and are not reached.
            foreach (var grafcetPresenter in _grafcetPresenters.Values)
                grafcetPresenter.UnsubscribeEvent();

            _grafcetPresenters.Clear();
        }

        #region "SerializationColatenralInfo"
        /// <summary>
        /// Gets or sets the last zoom value of the grafcet diagram.
        /// </summary>
        /// <value>The last scale value.</value>
        public Double LastScaleValue
        {
            get;
            set;

        }

        /// <summary>
        ///  x,y position of the grafcet diagram.
        /// </summary>
        public Point LastPositionValues
        {
            get;
            set;

        }
        /// <summary>
        ///  Pou id to be opened at session reload
        /// </summary>
        public Guid LastSelectedGrafcetPou
        {
            // Plain auto-property with no validation; it holds Guid.Empty until a value is
            // assigned.
            get;
            set;
        }

        /// <summary>
        ///  Currently selected GrafcetNodeId (Used for serialization of selected action.)
        /// </summary>
        public Guid GrafcetNodeSelectedId
        {
            // Plain auto-property; Guid.Empty is its default when no grafcet node id has been
            // stored.
            get;
            set;
        }
        #endregion

        #region Apply and cancel mapping command handlers

        private void CancelMappingChanges()
        {
            // Cancels all pending changes for the mapping type that is currently selected.
            CancelAllCommandExecute(SelectedMappingType);
        }

        private void ApplyMappingChanges()
        {
            // Applies all pending changes for the mapping type that is currently selected.
            ApplyAllCommandExecute(SelectedMappingType);
        }

        /// <summary>
        /// Determines whether this instance [can add sub routine].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can add sub routine]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanAddSubRoutine()
        {
            // Adding is allowed only while the application is not running and the configuration
            // can be edited.
            return (!ApplicationContext.IsRunning && ApplicationContext.CanEditConfiguration);
        }

        /// <summary>
        /// Determines whether this instance [can add program].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can add program]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanAddProgram()
        {
            // Same condition as CanAddSubRoutine.
            return (!ApplicationContext.IsRunning && ApplicationContext.CanEditConfiguration);
        }

        /// <summary>
        /// Determines whether this instance [can add global variable], within the subroutine limitation.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance [can add global variable]; otherwise, <c>false</c>.
        /// </returns>
        private bool CanAddGlobalVariable()
        {
            // The null checks come first so that the short-circuit stops before
            // SoftwareConfiguration is used. The count must be strictly below the limit, so at a
            // count equal to SubroutineLimitation the result is false.
            return CurrentProject != null &&
                   CurrentProject.SoftwareConfiguration != null &&
                   (!ApplicationContext.IsRunning && ApplicationContext.CanEditConfiguration) &&
                   CurrentProject.SoftwareConfiguration.AllSubroutines.Count() <
                   PlcObjectLimitationConstants.SubroutineLimitation;
        }

        private bool CanAddFunctionAndFunctionBlock()
        {
           
            // Same running and editable condition as the other add guards.
            return (!ApplicationContext.IsRunning && ApplicationContext.CanEditConfiguration);
        }

        #endregion


        #region Elements copy

        /// <summary>
        /// Return true is the element is floating
        /// </summary>
        /// <param name="le">The le.</param>
        /// <returns>true if the element is floating</returns>
        private static bool IsElementFloating(LadderElementViewModel le)
        {
            // Used as a predicate to pick floating ladder elements.
            return le.IsFloating;
        }

        /// <summary>
        /// Does is a not a wire is floating.
        /// </summary>
        /// <param name="elem">The ladder element.</param>
        /// <returns>The is a not a wire is floating</returns>
        private static bool IsNotAWireIsFloating(LadderElementViewModel elem)
        {
            // True only for floating elements whose ElementType is not None.
            return elem.IsFloating && !(elem.ElementType == ProgramElementTypes.None);
        }

        /// <summary>
        /// Return true if the element is not validated
        /// </summary>
        /// <param name="elem">The le.</param>
        /// <returns>True if the element is not validated</returns>
        private static bool VerticalHorizaontalBranchorPowerRail(LadderElementViewModel elem)
        {
            // Returns true for any element that is not validated; the element type is not checked.
            return !elem.IsValidated;
        }

        /// <summary>
        /// Filter only the non validate Ladder element.
        /// </summary>
        /// <param name="ladderElement">The ladder element.</param>
        /// <returns>The non validate ladder element</returns>
        private static LadderEntity FilterOnlyTheNotValidateLadderElement(LadderElementViewModel ladderElement)
        {
            // Does no filtering itself: it builds a new LadderEntity from the view model's entity
            // and reuses that entity's Id.
            return new LadderEntity(ladderElement.Entity, ladderElement.Entity.Id);
        }

        #endregion Elements copy
    }
}
