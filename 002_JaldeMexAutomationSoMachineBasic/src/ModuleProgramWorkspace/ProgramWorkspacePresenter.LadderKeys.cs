/*
 * Routes key-down and key-up events from the program editor to the selected IlLadderController,
 * and does nothing for any other POU controller. On key down, four Ctrl shortcuts run before the
 * editing guards. After those guards, one switch serves both views, then the ladder view or the IL
 * view gets its own switch, and the ladder view finally checks the configurable shortcut set. On
 * key up, Ctrl and Shift selection modes end, link drawing stops, and Escape clears the selection.
 * _cloneLadderEntities carries a snapshot of the rung from one Return press to a later Return
 * press that ends a move.
 */
#region using directives
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls;
using System.Diagnostics;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Ladder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace
{
    /// <summary>
    /// controller for the ProgramWorkspace view 
    /// </summary>
    public partial class ProgramWorkspacePresenter
    {
        #region Process ladder word keys

        /// <summary>
        /// Handler OnSelectedPouControllerEditorKeyUp
        /// </summary>
        /// <param name="e"></param>
        public void OnSelectedPouControllerEditorKeyUpOrDown(ProgramKeyEventArgs e)
        {
            // Only process when the selected PouController is IlLadderController
            var ilLadderController = SelectedPouController as IlLadderController;
            // The as-cast gives null both when nothing is selected and when the controller is of
            // another type, so in either case the event returns untouched and unhandled.
            if (ilLadderController == null)
            {
                return;
            }

            // These four Ctrl shortcuts are checked before the editing guards below, so only their
            // own checks gate them. They still run with no rung selected, while editing is
            // blocked, or when the last click was not over the editor. Each one marks the key
            // handled and returns, so it never reaches the later switches.
            if (e.IsDown)
            {
                // HasFlag is true whenever Control is among the held modifiers, so Ctrl+Shift+R
                // adds a rung just as Ctrl+R does.
                if (e.Key == Key.R && Keyboard.Modifiers.HasFlag(ModifierKeys.Control) && ilLadderController.AddNewRungCommandCanExecute())
                {
                    ilLadderController.AddNewRungCommandExecute();
                    e.Handled = true;
                    return;
                }

                if (e.Key == Key.I && Keyboard.Modifiers.HasFlag(ModifierKeys.Control) && ilLadderController.InsertRungCommandCanExecute())
                {
                    ilLadderController.InsertRungCommandExecute();
                    e.Handled = true;
                    return;
                }

                // HasFlag with the combined value needs both Control and Shift held, so Ctrl+S
                // alone is not taken here. Ctrl+Shift+S flips the symbol display, and Ctrl+Shift+M
                // below flips the comment display; each negates the current value.
                if (e.Key == Key.S && Keyboard.Modifiers.HasFlag(ModifierKeys.Control | ModifierKeys.Shift))
                {
                    //Change the symbols display settings
                    ilLadderController.DisplaySymbols = !ilLadderController.DisplaySymbols;
                    e.Handled = true;

                    return;
                }


                if (e.Key == Key.M && Keyboard.Modifiers.HasFlag(ModifierKeys.Control | ModifierKeys.Shift))
                {
                    // Change the comments display settings
                    ilLadderController.DisplayComments = !ilLadderController.DisplayComments;
                    e.Handled = true;
                    return;
                }
            }

            // Everything after this point, for key down and key up alike, needs five things: a
            // selected rung, permission to edit the program, a last click over the editor, a rung
            // that can be edited, and no edit under way in _isInEdition. If any one fails, the key
            // is dropped unhandled. For example, while _isInEdition is true, even the Escape
            // key-up that clears the selection is skipped.
            if (ilLadderController.SelectedRung == null || !ApplicationContext.CanEditProgram || !_lastClickOverEditor ||
                !ilLadderController.SelectedRung.CanEditRung || _isInEdition)
            {
                return;
            }

            if (e.IsDown)
            {
                switch (e.Key)
                {
                    // Delete and Backspace try three actions in priority order and run at most
                    // one: remove the selected ladder items; else, for Delete only, remove IL
                    // instructions; else delete the whole selected rung. Backspace therefore never
                    // takes the second step and goes straight on to the rung check.
                    case Key.Delete:
                    case Key.Back:
                        //Check if we are clicked the editor before processing the keys 
                        if (_lastClickOverEditor)
                        {
                            if (ilLadderController.CanDeleteSelectedLadderItems())
                            {
                                ilLadderController.DeleteSelectedLadderItemsExecute();
                            }
                            else if (ilLadderController.CanDeleteInstructions() && e.Key == Key.Delete)
                            {
                                ilLadderController.DeleteInstructions();
                            }
                            else if (ilLadderController.DeleteSelectedRungCommandCanExecute()) // After deleting the contact which has comment attached.
                            {
                                ilLadderController.DeleteSelectedRungCommandExecute();
                            }
                        }
                        break;
                    case Key.I:
                        if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control) && ilLadderController.InsertRungCommandCanExecute())
                        {
                            ilLadderController.InsertRungCommandExecute();
                        }
                        break;
                }
                // Ladder view handling. Cases that return end the whole handler, so those keys
                // never reach the configurable shortcut set at the end. Cases that break, and the
                // default, fall through to it.
                if ((ilLadderController.SelectedRung != null) && ilLadderController.SelectedRung.IsLadderSelected)
                {
                    switch (e.Key)
                    {
                        // Escape first drops any temporary branch. It then takes one of two exits:
                        // reset the selected tool to none, or restore every floating element to
                        // its backup cell and cancel dragging. Either way the key is marked
                        // handled and the handler returns.
                        case Key.Escape:
                            {
                                //Cancel Branching
                                ilLadderController.SelectedRung.RemoveBranch();

                                // The tool is reset only when a tool is set and no drawing was
                                // just cancelled. Example with a link tool while drawing: the
                                // first Escape calls CancelDrawing, and if that returns true the
                                // tool stays and floating elements are restored. The second Escape
                                // finds no drawing and resets the tool to none. A third Escape,
                                // with the tool now none, restores floating elements again.
                                var shouldSetToolToDefault = true;
                                // We check here if we are currently drawing a link 
                                if (DrawingHelper.IsDrawingTool(ilLadderController.SelectedTool.ElementType))
                                {
                                    if (
                                        ilLadderController.SelectedRung.AttachedView != null &&
                                        ilLadderController.SelectedRung.AttachedView.IsDrawing)
                                    {
                                        shouldSetToolToDefault =
                                            !ilLadderController.SelectedRung.AttachedView.CancelDrawing();
                                    }
                                }
                                if (ilLadderController.SelectedTool.ElementType != ProgramElementTypes.None &&
                                    shouldSetToolToDefault != false)
                                {
                                    ilLadderController.SelectedTool =
                                        new LadderProgramElement(ProgramElementTypes.None);
                                }
                                else
                                {
                                    //Restore Initial Cells Infos for each Ladder Elements
                                    foreach (var ladderElementToReset in
                                             ilLadderController.SelectedRung.LadderElements.Where(
                                                 le => le.IsFloating).ToList()) //To Prevent enum Changed
                                    {
                                        ilLadderController.SelectedRung.RestoreBackupPosition(ladderElementToReset);
                                    }

                                    if (ilLadderController.SelectedRung.AttachedView != null)
                                    {
                                        ilLadderController.SelectedRung.AttachedView.CancelDragging();
                                    }
                                }
                                e.Handled = true;
                                return;
                            }
                        // Return commits the elements being placed or moved. It does nothing while
                        // Mouse.OverrideCursor holds a cursor, yet it still returns, so in that
                        // case the key is neither handled nor passed on to the shortcut set.
                        case Key.Return:
                            if (Mouse.OverrideCursor == null)
                            {
                                // Store Backup position of all Elements in case Rollback during POST_VALIDATION is necessary
                                foreach (var ladderElementsCollection in ilLadderController.SelectedRung.LadderElements)
                                {
                                    ladderElementsCollection.StoreInitialConnection();
                                }

                                // Floating elements with a real type are the ones being dropped.
                                // If none of them is validated, they are new elements and the drop
                                // counts as an addition. If even one is validated, it counts as a
                                // move of existing elements. Example: a new contact floating
                                // together with an already validated coil makes a move.
                                var ladderFloatingElementsModified = ilLadderController.SelectedRung.LadderElements.Where(elem => elem.IsFloating && elem.ElementType != ProgramElementTypes.None).ToList();
                                var addingElementsAllValid = ladderFloatingElementsModified.All(elem => !elem.IsValidated);
                                var isHorizontalLink = ilLadderController.SelectedTool.ElementType == ProgramElementTypes.LadderProgramLink;

                                // Each Begin call here is matched by its End call further down in
                                // this handler. BeginAddingLadderElements pairs with one of the
                                // three EndAddingLadderElements calls, and
                                // BeginMovingLadderElements pairs with EndMovingLadderElements.
                                // Both points test the same flag and a count read before anything
                                // removes from the list, so the pair stays balanced. With nothing
                                // floating, no Begin runs and the rung is snapshot instead.
                                if (ladderFloatingElementsModified.Count > 0)
                                {
                                    if (addingElementsAllValid)
                                    {
                                        RungControllerChanges.BeginAddingLadderElements();
                                    }
                                    else
                                    {
                                        RungControllerChanges.BeginMovingLadderElements();
                                    }
                                }
                                else
                                {
                                    // With nothing floating, a LadderEntity is built from each
                                    // element's entity and id and kept in _cloneLadderEntities.
                                    // This Return press never reads it. A later Return press that
                                    // ends a move passes it to EndMovingLadderElements as the
                                    // state before the move.
                                    _cloneLadderEntities = (from ladderElement in ilLadderController.SelectedRung.LadderElements
                                                            select
                                                                new LadderEntity(ladderElement.Entity,
                                                                    ladderElement.Entity.Id)).ToList();
                                }

                                //Check if final element is moved in the last column
                                if (!ilLadderController.SelectedRung.LadderElements.Any(
                                    elem => elem.IsFloating && elem.IsFinal && !elem.IsFunctionBlock && (elem.Column + elem.Width) != ilLadderController.ColumnCount))
                                {
                                    ilLadderController.SelectedRung.ValidateBranchingItem();
                                }
                                // SwitchFloatingState(true) changes the rung before the checks
                                // below, which look each dropped element up in LadderElements
                                // again to see whether the rung still holds it.
                                ilLadderController.SwitchFloatingState(true);

                                if (ladderFloatingElementsModified.Count > 0)
                                {
                                    //Check Adddable elements disposition to see if the drop is authorized
                                    var invalidItems = new List<LadderElementViewModel>();
                                    // Function blocks, horizontal links and vertical links are
                                    // left out of the collision check. The filter is copied with
                                    // ToList because the loop removes items from
                                    // ladderFloatingElementsModified, and removing from a list
                                    // while a Where over it is being enumerated would throw
                                    // InvalidOperationException.
                                    foreach (var droppedElement in ladderFloatingElementsModified.Where(elem => elem.ElementType != ProgramElementTypes.FunctionBlock
                                                                                                                 && elem.ElementType != ProgramElementTypes.LadderProgramLink && elem.ElementType != ProgramElementTypes.LadderProgramVerticalLink).ToList())
                                    {
                                        var testElement = ilLadderController.SelectedRung.LadderElements.FirstOrDefault(
                                            elem => elem.Equals(droppedElement));
                                        //If not found, one added element collided with an existing one
                                        if ((testElement == null))
                                        {
                                            // A collided element leaves the list and goes back to
                                            // its backup row and column. It is reported as invalid
                                            // only if that backup cell lies inside the editor,
                                            // with row and column both zero or more. An element
                                            // whose backup row is -1 is just dropped from the
                                            // list.
                                            ladderFloatingElementsModified.Remove(droppedElement);
                                            droppedElement.Row = droppedElement.BackupPosition.Row;
                                            droppedElement.Column = droppedElement.BackupPosition.Column;
                                            //only add if it was not out of the editor
                                            if (droppedElement.Row >= 0 && droppedElement.Column >= 0)
                                            {
                                                invalidItems.Add(droppedElement);
                                            }
                                        }
                                        else if (droppedElement.Column == droppedElement.BackupPosition.Column &&
                                                 droppedElement.Row == droppedElement.BackupPosition.Row)
                                        {
                                            //Element was moved to the place it previously had, no need to add it as a new one
                                            ladderFloatingElementsModified.Remove(droppedElement);
                                        }
                                    }


                                    // For an addition, the first remaining element picks one of
                                    // three paths: a vertical link not found in the rung, any
                                    // element while the horizontal link tool is selected, or the
                                    // general case. Every path calls EndAddingLadderElements,
                                    // closing the BeginAddingLadderElements call made above.
                                    if (addingElementsAllValid)
                                    {
                                        var addableElement = ladderFloatingElementsModified.FirstOrDefault();
                                        if (addableElement != null && !ilLadderController.SelectedRung.LadderElements.Contains(addableElement) &&
                                            addableElement.ElementType == ProgramElementTypes.LadderProgramVerticalLink)
                                        {
                                            // Each neighbour of the new vertical link is recorded
                                            // twice, and both maps go to DrawLine. The first map
                                            // holds its connections with the bit toward the link
                                            // cleared, and the second holds its current
                                            // connections. The link's own cell loses
                                            // UpperConnected, and the cell one row above loses
                                            // LowerConnected. Example: an upper element with
                                            // LeftConnected, RightConnected and LowerConnected is
                                            // stored as LeftConnected and RightConnected in the
                                            // first map.
                                            var initialConnectionPreviousElement =
                                                new Dictionary<LadderEntity, Connections>();
                                            var initialConnectionPreviousComments =
                                                new Dictionary<LadderEntity, Connections>();
                                            var concernedAddable = ilLadderController.SelectedRung.LadderElements.GetItemFromCell(
                                                addableElement.Row, addableElement.Column);
                                            var verticalLink = ilLadderController.SelectedRung.LadderElements.GetItemFromCell(addableElement.Row - 1,
                                                addableElement.Column);
                                            if (concernedAddable != null)
                                            {
                                                initialConnectionPreviousElement.Add(concernedAddable.Entity,
                                                    concernedAddable.Connections &
                                                    ~Connections.UpperConnected);
                                                initialConnectionPreviousComments.Add(concernedAddable.Entity,
                                                    concernedAddable.Connections);
                                            }
                                            if (verticalLink != null)
                                            {
                                                initialConnectionPreviousElement.Add(verticalLink.Entity,
                                                    verticalLink.Connections &
                                                    ~Connections.LowerConnected);
                                                initialConnectionPreviousComments.Add(verticalLink.Entity,
                                                    verticalLink.Connections);
                                            }

                                            // The added and invalid lists are empty here. The link
                                            // reaches RungControllerChanges through DrawLine,
                                            // which is called after EndAddingLadderElements.
                                            RungControllerChanges.EndAddingLadderElements(
                                                ilLadderController.SelectedRung.Entity.Id,
                                                new List<LadderElementViewModel>(), new List<LadderElementViewModel>());


                                            RungControllerChanges.DrawLine(ilLadderController.SelectedRung.Entity.Id,
                                                initialConnectionPreviousElement,
                                                initialConnectionPreviousComments);
                                        }
                                        else if (addableElement != null && isHorizontalLink)
                                        {
                                            // Add a LadderProgramLink without validate the dropped element directly
                                            var initialConnectionPreviousElement = new Dictionary<LadderEntity, Connections>();
                                            var initialConnectionPreviousComments = new Dictionary<LadderEntity, Connections>();
                                            //Remove connection for element on the right of the initial line
                                            var concernedAddable =
                                                ilLadderController.SelectedRung.LadderElements.GetItemFromCell(
                                                    addableElement.Row, addableElement.Column);
                                            // The element one column to the left has
                                            // RightConnected cleared in the first map, while the
                                            // element in the link's own cell loses LeftConnected.
                                            // Example: a link at row 2, column 5 looks up cells
                                            // (2, 5) and (2, 4).
                                            var horizontalLink = ilLadderController.SelectedRung.LadderElements.GetItemFromCell(addableElement.Row, addableElement.Column - 1);

                                            if (concernedAddable != null)
                                            {
                                                initialConnectionPreviousElement.Add(concernedAddable.Entity,
                                                    concernedAddable.Connections &
                                                    ~Connections.LeftConnected);
                                                initialConnectionPreviousComments.Add(concernedAddable.Entity,
                                                    concernedAddable.Connections);
                                            }

                                            if (horizontalLink != null)
                                            {
                                                initialConnectionPreviousElement.Add(horizontalLink.Entity,
                                                    horizontalLink.Connections &
                                                    ~Connections.RightConnected);
                                                initialConnectionPreviousComments.Add(horizontalLink.Entity,
                                                    horizontalLink.Connections);
                                            }

                                            RungControllerChanges.EndAddingLadderElements(
                                                   ilLadderController.SelectedRung.Entity.Id, new List<LadderElementViewModel>(), new List<LadderElementViewModel>());

                                            RungControllerChanges.DrawLine(ilLadderController.SelectedRung.Entity.Id,
                                                    initialConnectionPreviousElement,
                                                    initialConnectionPreviousComments);
                                        }
                                        else
                                        {
                                            // General case: only the floating elements the rung
                                            // still contains after the drop are reported as added.
                                            // invalidItems lists the collided ones already sent
                                            // back to their earlier cells.
                                            RungControllerChanges.EndAddingLadderElements(ilLadderController.SelectedRung.Entity.Id, ladderFloatingElementsModified.Where(elem => ilLadderController.SelectedRung.LadderElements.Contains(elem)).ToList(), invalidItems);
                                        }
                                    }
                                    else
                                    {
                                        // Move path: the rung after the drop is rebuilt as
                                        // LadderEntity objects and passed as the new state, next
                                        // to _cloneLadderEntities, the snapshot stored by an
                                        // earlier Return press that found nothing floating.
                                        // Clearing the field afterwards means the next move needs
                                        // a fresh snapshot.
                                        var newLadderElementsEntities = (from ladderElement in ilLadderController.SelectedRung.LadderElements
                                                                         select
                                                                             new LadderEntity(ladderElement.Entity,
                                                                                 ladderElement.Entity.Id)).ToList();

                                        RungControllerChanges.EndMovingLadderElements(ilLadderController.SelectedRung.Entity.Id, ladderFloatingElementsModified, _cloneLadderEntities, newLadderElementsEntities);
                                        _cloneLadderEntities = null;
                                    }


                                }
                                e.Handled = true;
                            }
                            return;

                        // Tab with exactly one selected element raises its EditionIndex, which
                        // moves editing to the next part of that element; the key-up code compares
                        // this value with LadderPart values. The key is still marked handled when
                        // the toolbar has focus, though nothing changes then. With zero or several
                        // selected elements, the key returns unhandled.
                        case Key.Tab:
                            if (ilLadderController.SelectedRung.SelectedElements.Count() == 1)
                            {
                                if (!IsToolbarFocused)
                                {
                                    ilLadderController.SelectedRung.SelectedElements.First().EditionIndex += 1;
                                }
                                e.Handled = true;
                            }
                            return;
                        // Shift+C inserts a column and Ctrl+Shift+C deletes one, each only when
                        // its command can run. Without Shift the case breaks, so plain C or Ctrl+C
                        // goes on to the configurable shortcut set.
                        case Key.C:
                            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                            {
                                if (!IsToolbarFocused)
                                {
                                    if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                                    {
                                        if (ilLadderController.DeleteLadderColumnCommandCanExecute())
                                        {
                                            ilLadderController.DeleteLadderColumnCommandExecute();
                                        }
                                    }
                                    else
                                    {
                                        if (ilLadderController.InsertLadderColumnCommandCanExecute())
                                        {
                                            ilLadderController.InsertLadderColumnCommandExecute();
                                        }
                                    }
                                }
                                e.Handled = true;
                                return;
                            }
                            break;
                        // Pressing Ctrl has two meanings. With a drawing tool selected, it starts
                        // drawing on the attached view and marks the first selected element as not
                        // floating. With any other tool, it turns on multi-selection, which the
                        // key-up code turns off once Control is no longer held.
                        case Key.LeftCtrl:
                        case Key.RightCtrl:
                            if (!IsToolbarFocused)
                            {
                                if (DrawingHelper.IsDrawingTool(ilLadderController.SelectedTool.ElementType))
                                {
                                    if (ilLadderController.SelectedRung.AttachedView != null)
                                    {
                                        ilLadderController.SelectedRung.AttachedView.StartDrawing();
                                        LadderElementViewModel elemUnderDrawing = ilLadderController.SelectedRung.SelectedElements.FirstOrDefault();

                                        if (elemUnderDrawing != null)
                                        {
                                            elemUnderDrawing.IsFloating = false;
                                        }
                                    }
                                }
                                else
                                {
                                    ilLadderController.ActivateLadderMultiSelection();
                                }
                            }
                            e.Handled = true;
                            return;
                        // Shift turns on extended selection, and the key-up code turns it off once
                        // Shift is no longer held. The key is marked handled even when the toolbar
                        // has focus.
                        case Key.LeftShift:
                        case Key.RightShift:
                            if (!IsToolbarFocused)
                            {
                                ilLadderController.ActivateLadderExtendedSelection();
                            }
                            e.Handled = true;
                            return;
                        // Same pattern as C: Shift+L inserts a line and Ctrl+Shift+L deletes one.
                        // Without Shift, the key goes on to the shortcut set.
                        case Key.L:
                            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                            {
                                if (!IsToolbarFocused)
                                {
                                    if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                                    {
                                        if (ilLadderController.DeleteLadderLineCommandCanExecute())
                                        {
                                            ilLadderController.DeleteLadderLineCommandExecute();
                                        }
                                    }
                                    else
                                    {
                                        if (ilLadderController.InsertLadderLineCommandCanExecute())
                                        {
                                            ilLadderController.InsertLadderLineCommandExecute();
                                        }
                                    }
                                }
                                e.Handled = true;
                                return;
                            }
                            break;
                        // While a drawing tool is drawing, arrow keys extend the link in their own
                        // direction; otherwise Left and Right move the selection. Every arrow is
                        // marked handled, even when the toolbar has focus and nothing happens.
                        case Key.Left:
                            if (!IsToolbarFocused)
                            {
                                if (DrawingHelper.IsDrawingTool(ilLadderController.SelectedTool.ElementType) && ilLadderController.SelectedRung.AttachedView != null && ilLadderController.SelectedRung.AttachedView.IsDrawing)
                                {
                                    ilLadderController.SelectedRung.AttachedView.DrawInDirection(DrawingDirection.Left);
                                }
                                else
                                {
                                    if (!IsToolbarFocused)
                                    {
                                        ilLadderController.UpdateLadderSelection(e.Key);
                                    }
                                }
                            }
                            e.Handled = true;
                            return;
                        // Up and Down move the selection when an element is selected. With no
                        // selection, they go to the previous or next rung, found from the current
                        // RungIndex.
                        case Key.Up:
                            if (!IsToolbarFocused)
                            {
                                if (DrawingHelper.IsDrawingTool(ilLadderController.SelectedTool.ElementType) && ilLadderController.SelectedRung.AttachedView != null && ilLadderController.SelectedRung.AttachedView.IsDrawing)
                                {
                                    ilLadderController.SelectedRung.AttachedView.DrawInDirection(DrawingDirection.Top);
                                }
                                else if (ilLadderController.SelectedRung.SelectedElements.Any())
                                {
                                    ilLadderController.UpdateLadderSelection(e.Key);
                                }
                                else
                                {
                                    ilLadderController.SelectPreviousRung(ilLadderController.SelectedRung.Entity.RungIndex);
                                }
                            }
                            e.Handled = true;
                            return;
                        case Key.Right:
                            if (!IsToolbarFocused)
                            {
                                if (DrawingHelper.IsDrawingTool(ilLadderController.SelectedTool.ElementType) && ilLadderController.SelectedRung.AttachedView != null && ilLadderController.SelectedRung.AttachedView.IsDrawing)
                                {
                                    ilLadderController.SelectedRung.AttachedView.DrawInDirection(DrawingDirection.Right);
                                }
                                else
                                {
                                    if (!IsToolbarFocused)
                                    {
                                        ilLadderController.UpdateLadderSelection(e.Key);
                                    }
                                }
                            }
                            e.Handled = true;
                            return;
                        case Key.Down:
                            if (!IsToolbarFocused)
                            {
                                if (DrawingHelper.IsDrawingTool(ilLadderController.SelectedTool.ElementType) && ilLadderController.SelectedRung.AttachedView != null && ilLadderController.SelectedRung.AttachedView.IsDrawing)
                                {
                                    ilLadderController.SelectedRung.AttachedView.DrawInDirection(DrawingDirection.Bottom);
                                }
                                else if (ilLadderController.SelectedRung.SelectedElements.Any())
                                {
                                    ilLadderController.UpdateLadderSelection(e.Key);
                                }
                                else
                                {
                                    ilLadderController.SelectNextRung(ilLadderController.SelectedRung.Entity.RungIndex);
                                }
                            }
                            e.Handled = true;
                            return;
                        // Ctrl+A selects every item of the rung, while plain A goes on to the
                        // shortcut set.
                        case Key.A:
                            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                            {
                                if (!IsToolbarFocused)
                                {
                                    ilLadderController.SelectAllSelectedRungItems();
                                }
                                e.Handled = true;
                                return;
                            }
                            break;

                        // Any other key ends both multi and extended selection before the shortcut
                        // set is checked. So an unlisted key, such as a digit, ends those modes
                        // even while Ctrl or Shift is still held.
                        default:
                            ilLadderController.DesactivateLadderMultiSelection();
                            ilLadderController.DesactivateLadderExtendedSelection();
                            break;
                    }
                }

                // IL view handling. It needs the ladder view not selected, while the shortcut
                // block below needs it selected, so at most one of the two runs for a key. Most
                // cases here break and leave the key unhandled.
                if (ilLadderController.SelectedRung != null && !ilLadderController.SelectedRung.IsLadderSelected && ilLadderController.SelectedRung.AttachedView != null)
                {
                    switch (e.Key)
                    {
                        // Return with no modifiers splits the line being edited at the caret. It
                        // stops when no line is being edited, when the caret position is -1, or
                        // when CanInsertNewLine refuses that SerialNumber. The key is not marked
                        // handled in any of these cases.
                        case Key.Return:
                            if (Keyboard.Modifiers == ModifierKeys.None)
                            {
                                var instructionLine =
                                    ilLadderController.SelectedRung.InstructionLines.FirstOrDefault(
                                        inst => inst.IsEditing);
                                var carretPosition =
                                    ilLadderController.SelectedRung.AttachedView.GetInstructionLineCarretPosition(e.OriginalSource);
                                if ((instructionLine == null) || (carretPosition == -1) || !ilLadderController.CanInsertNewLine(instructionLine.SerialNumber))
                                {
                                    break;
                                }

                                // The line box saves its text when it loses the focus: what was typed
                                // in it is saved first, so the split takes the text the user sees.
                                var lineBox = e.OriginalSource as System.Windows.Controls.TextBox;
                                // UpdateSource runs only when the Text property has a binding. A
                                // TextBox without one, or a source that is not a TextBox, is
                                // skipped.
                                if (lineBox != null && lineBox.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty) != null)
                                {
                                    lineBox.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty).UpdateSource();
                                }

                                // Insert the new line after the editing line.
                                ilLadderController.InsertNewLine(new Tuple<InstructionLineViewModel, int>(instructionLine, carretPosition));
                            }
                            break;

                        // Modifiers must equal Control exactly, so Ctrl+Shift+A does not select
                        // all IL lines here, unlike the HasFlag tests in ladder view.
                        case Key.A:
                            if (Keyboard.Modifiers != ModifierKeys.Control ||
                                !ilLadderController.CanSelectAllIlLine())
                            {
                                break;
                            }
                            ilLadderController.SelectAllIlLine();
                            break;

                        // Left is swallowed when no instruction is selected, or when instructions
                        // are selected but none is editing its text or comment. During such an
                        // edit the key is left unhandled.
                        case Key.Left:
                            if (ilLadderController.SelectedRung.SelectedInstructions.Any())
                            {
                                var editingOrCommentInstruction =
                                    ilLadderController.SelectedRung.InstructionLines.FirstOrDefault(
                                        instruction =>
                                        instruction.IsEditing || instruction.IsEditingComment);

                                if (editingOrCommentInstruction == null)
                                {
                                    e.Handled = true;
                                }
                            }
                            else
                            {
                                e.Handled = true;
                            }
                            return;

                        // Right selects the first IL line, index 0, after clearing the others,
                        // unless a selected instruction is editing its text or comment. All
                        // returns true on an empty sequence, so with nothing selected the first
                        // line is selected.
                        case Key.Right:
                            if (ilLadderController.SelectedRung == null || !ilLadderController.SelectedRung.SelectedInstructions.All(
                                instruction =>
                                !instruction.IsEditing && !instruction.IsEditingComment))
                            {
                                break;
                            }
                            ilLadderController.SelectedRung.UnSelectAllInstructionsLines();
                            ilLadderController.SelectedRung.SelectIlLine(0, true);
                            break;

                        // With a selection, Up and Down use the first line that is editing,
                        // editing its comment, or selected, and move one line by SerialNumber
                        // within 0 to Count - 1. Example: with 5 lines and serial 4, Down fails 4
                        // < 4 and nothing moves, yet the key is still handled. Unless exactly
                        // Control is held, other selections are cleared first; with Control they
                        // are kept.
                        case Key.Up:
                        case Key.Down:
                            if (ilLadderController.SelectedRung.SelectedInstructions.Any())
                            {
                                var editingOrCommentOrSelectInstruction =
                                    ilLadderController.SelectedRung.InstructionLines.FirstOrDefault(
                                        instruction =>
                                        instruction.IsEditing || instruction.IsEditingComment || instruction.IsSelected);
                                if (editingOrCommentOrSelectInstruction != null)
                                {
                                    var serialNumber = editingOrCommentOrSelectInstruction.SerialNumber;
                                    if ((e.Key == Key.Down &&
                                         serialNumber < ilLadderController.SelectedRung.InstructionLines.Count - 1) ||
                                        (e.Key == Key.Up && serialNumber > 0))
                                    {
                                        if (Keyboard.Modifiers != ModifierKeys.Control && ilLadderController.CanUnSelectAllInstructionsLines())
                                        {
                                            ilLadderController.UnSelectAllInstructionsLines();
                                        }
                                        ilLadderController.ChangeLine(serialNumber, (e.Key == Key.Up ? serialNumber - 1 : serialNumber + 1));
                                    }
                                }
                                e.Handled = true;
                            }
                            else
                            {
                                // With no IL selection, Down and Up go to the next or previous
                                // rung, and the key stays unhandled.
                                if (e.Key == Key.Down)
                                {
                                    ilLadderController.SelectNextRung(ilLadderController.SelectedRung.Entity.RungIndex);
                                }
                                else if (e.Key == Key.Up)
                                {
                                    ilLadderController.SelectPreviousRung(ilLadderController.SelectedRung.Entity.RungIndex);
                                }
                            }
                            break;

                        // Plain Tab calls SwitchIlComment; with any modifier held, nothing
                        // happens.
                        case Key.Tab:
                            if (Keyboard.Modifiers == ModifierKeys.None)
                            {
                                ilLadderController.SwitchIlComment();
                            }
                            break;

                        // Ctrl+F shows cross references from the IL view; the guard above already
                        // made sure AttachedView is set.
                        case Key.F:
                            if (Keyboard.Modifiers == ModifierKeys.Control)
                            {
                                ilLadderController.SelectedRung.AttachedView.ShowCrossRefFromIl();
                            }
                            break;
                    }
                }

                // Configurable ladder shortcuts. Only key-down events reach here, and only in
                // ladder view when a shortcut set exists and IsNotProtected is true. Keys that
                // returned in the ladder switch never get here. Keys that broke, such as Delete,
                // plain C or any key that hit the default case, do.
                if (ilLadderController.SelectedRung != null && ilLadderController.SelectedRung.IsLadderSelected && LadderSettings.ShortcutSet != null && IsNotProtected)
                {
                    // The key and the current modifiers are turned into the text form that is
                    // compared with each shortcut's ShortcutKey.
                    string asciiKey = ShortcutKeysHelper.GetAsciiKey(e.Key, Keyboard.Modifiers);

                    
                    foreach (
                       var shortcut in
                           LadderSettings.ShortcutSet.Shortcuts)
                    {
                        // A shortcut matches in any of three ways. Its text form equals asciiKey,
                        // ignoring case. Or its Key, when set, equals the pressed key with exactly
                        // its ModifierKeys held. Or it has an alternative whose key matches with
                        // exactly its alternative modifiers. SystemKey is compared as well as Key
                        // because WPF reports keys pressed with Alt through SystemKey.
                        bool shortcutMatching = asciiKey.Equals(shortcut.ShortcutKey,
                                                       StringComparison.OrdinalIgnoreCase) ||
                                   (shortcut.Key != Key.None &&
                                    (e.Key == shortcut.Key || e.SystemKey == shortcut.Key) &&
                                    Keyboard.Modifiers == shortcut.ModifierKeys) ||
                                   (shortcut.HasAlternativeShortcut &&
                                    (e.Key == shortcut.AlternativeKey || e.SystemKey == shortcut.AlternativeKey) &&
                                    Keyboard.Modifiers == shortcut.AlternativeModifierKeys);
                        // Only the first matching shortcut in the set is applied: the handler
                        // returns after it, whatever the action did.
                        if (shortcutMatching)
                        {
                            // While connected, a shortcut not enabled online ends the handler with
                            // no change and the key unhandled.
                            if (ApplicationContext.IsConnected && !shortcut.IsEnabledOnline)
                            {
                                return;
                            }
                            // initialConnection starts as LeftConnected and gains UpperConnected
                            // in branch mode or for the parallel actions; VerticalLink replaces it
                            // with UpperConnected alone. Example: ParallelContactNO with branch
                            // mode off gives LeftConnected | UpperConnected.
                            var addToolElement = false;
                            var initialConnection = Connections.LeftConnected;
                            if (ilLadderController.IsBranchMode)
                            {
                                initialConnection |= Connections.UpperConnected;
                            }

                            // Any pending branch is removed before every action, including those
                            // that add no element, such as opening a menu.
                            ilLadderController.SelectedRung.RemoveBranch();

                            switch (shortcut.Action)
                            {
                                case LadderAction.ContactNO:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramInput);
                                    addToolElement = true;
                                    break;
                                case LadderAction.ParallelContactNO:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOpenBranch);
                                    initialConnection |= Connections.UpperConnected;
                                    addToolElement = true;
                                    break;
                                case LadderAction.ContactNC:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramInputClosed);
                                    addToolElement = true;
                                    break;
                                case LadderAction.ParallelContactNC:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOpenBranchClosed);
                                    initialConnection |= Connections.UpperConnected;
                                    addToolElement = true;
                                    break;
                                case LadderAction.PositiveTransitionDetection:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOutputEdgeRisingCoil);
                                    addToolElement = true;
                                    break;
                                case LadderAction.ParallelPositiveTransitionDetection:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOpenBranchEdgeRise);
                                    initialConnection |= Connections.UpperConnected;
                                    addToolElement = true;
                                    break;
                                case LadderAction.NegativeTransitionDetection:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOutputEdgeFallingCoil);
                                    addToolElement = true;
                                    break;
                                case LadderAction.ParallelNegativeTransitionDetection:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOpenBranchEdgeFall);
                                    initialConnection |= Connections.UpperConnected;
                                    addToolElement = true;
                                    break;
                                case LadderAction.Coil:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOutputCoil);
                                    addToolElement = true;
                                    break;
                                case LadderAction.ReverseCoil:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOutputCoilClosed);
                                    addToolElement = true;
                                    break;
                                case LadderAction.PositiveEdge:
                                    // These tools are not offered in a TransitionPouController.
                                    // There the shortcut does nothing, and addToolElement stays
                                    // false, so no element is added.
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOutputSetCoil);
                                        addToolElement = true;
                                    }
                                    break;
                                case LadderAction.NegativeEdge:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOutputResetCoil);
                                        addToolElement = true;
                                    }
                                    break;
                                case LadderAction.PositiveTransitionDetectionCoil:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOutputEdgeRisingBoxCoil);
                                        addToolElement = true;
                                    }
                                    break;
                                case LadderAction.NegativeTransitionDetectionCoil:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOutputEdgeFallingBoxCoil);
                                        addToolElement = true;
                                    }
                                    break;
                                case LadderAction.Jump:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramJump);
                                        addToolElement = true;
                                    }
                                    break;
                                case LadderAction.JumpCondition:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramJumpCondition);
                                        addToolElement = true;
                                    }
                                    break;
                                case LadderAction.Return:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramReturn);
                                        addToolElement = true;
                                    }
                                    break;
                                case LadderAction.ReturnCondition:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramReturnCondition);
                                        addToolElement = true;
                                    }
                                    break;
                                case LadderAction.OperationBlock:
                                    if (!(ilLadderController is TransitionPouController))
                                    {
                                        ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramOperationBlock);
                                        addToolElement = true;
                                    }
                                    break;
                                case LadderAction.VerticalLink:
                                    initialConnection = Connections.UpperConnected;
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramVerticalLink);
                                    addToolElement = true;
                                    break;
                                case LadderAction.HorizontalLink:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramLink);
                                    addToolElement = true;
                                    break;
                                // BranchMode turns on branch mode and, when branching is enabled,
                                // prepares the first floating element. A non-final element gets
                                // UpperConnected before StoreTemporaryConnection, and on row 0 the
                                // bit is then cleared again, so only the stored temporary
                                // connection keeps it. Example: a row 0 contact with LeftConnected
                                // is stored as LeftConnected | UpperConnected but keeps
                                // LeftConnected. A final element keeps its connections, and
                                // UpdateBranch runs in both cases.
                                case LadderAction.BranchMode:
                                    ilLadderController.IsBranchMode = true;
                                    if (ilLadderController.IsBranchingEnabled())
                                    {
                                        var elementToBranch =
                                            ilLadderController.SelectedRung.LadderElements.FirstOrDefault(
                                                i => i.IsFloating);
                                        if (elementToBranch != null)
                                        {
                                            if (!elementToBranch.IsFinal)
                                            {
                                                elementToBranch.Connections |= Connections.UpperConnected;
                                                elementToBranch.StoreTemporaryConnection();
                                                if (elementToBranch.Row == 0)
                                                {
                                                    elementToBranch.Connections &= ~Connections.UpperConnected;
                                                }
                                            }
                                            ilLadderController.SelectedRung.UpdateBranch(elementToBranch);
                                        }
                                    }
                                    break;
                                // SeriesMode turns branch mode off, then clears UpperConnected
                                // from the first floating element before storing that as its
                                // temporary connection.
                                case LadderAction.SeriesMode:
                                    ilLadderController.IsBranchMode = false;
                                    var firstElement =
                                        ilLadderController.SelectedRung.LadderElements.FirstOrDefault(
                                            i => i.IsFloating);
                                    if (firstElement != null)
                                    {
                                        firstElement.Connections &= ~Connections.UpperConnected;
                                        firstElement.StoreTemporaryConnection();
                                    }
                                    break;
                                // These tools only change the selected tool. addToolElement stays
                                // false, so no element is added and the key is not marked handled.
                                case LadderAction.FunctionBlock:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.FunctionBlock);
                                    break;
                                case LadderAction.Pou:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderPou);
                                    break;
                                case LadderAction.FreeLine:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderFreeLine);
                                    break;
                                case LadderAction.CustomComment:
                                    ilLadderController.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderCustomComment);
                                    break;
                                // The three menu actions raise OpenLadderMenuRequested, with this
                                // presenter as sender, only when it has a handler. They add
                                // nothing and leave the key unhandled.
                                case LadderAction.UserVariables:
                                    if (ilLadderController.OpenLadderMenuRequested != null)
                                    {
                                        ilLadderController.OpenLadderMenuRequested(this, new ProgramLadderToolbarEventArgs(LadderAction.UserVariables));
                                    }
                                    break;
                                case LadderAction.PauProgramming:
                                    if (ilLadderController.OpenLadderMenuRequested != null)
                                    {
                                        ilLadderController.OpenLadderMenuRequested(this, new ProgramLadderToolbarEventArgs(LadderAction.PauProgramming));
                                    }
                                    break;
                                case LadderAction.MessageError:
                                    if (ilLadderController.OpenLadderMenuRequested != null)
                                    {
                                        ilLadderController.OpenLadderMenuRequested(this, new ProgramLadderToolbarEventArgs(LadderAction.MessageError));
                                    }
                                    break;
                            }

                            // Every matched action, including those that add nothing, ends with
                            // each element storing its present connections as its initial ones.
                            foreach (var elem in ilLadderController.SelectedRung.LadderElements)
                            {
                                elem.StoreInitialConnection();
                            }

                            // Only the element-adding actions mark the key handled, end multi and
                            // extended selection, add a new element of the selected tool with
                            // initialConnection, and select it. BranchMode, SeriesMode, the
                            // tool-only actions and the menu actions leave the key unhandled.
                            if (addToolElement)
                            {
                                e.Handled = true;
                                ilLadderController.DesactivateLadderMultiSelection();
                                ilLadderController.DesactivateLadderExtendedSelection();
                                var newElement = ilLadderController.SelectedRung.AddNewElement(ilLadderController.SelectedTool, initialConnection,
                                    ilLadderController.IsBranchingEnabled());
                                ilLadderController.UpdateLadderSelection(newElement, true);
                            }
                            return;
                        }
                    }
                }
            }
            else if (e.IsUp && ilLadderController.SelectedRung != null) // On Key Up
            {
                // Key up in ladder view. Releasing any key ends extended selection if Shift is no
                // longer held and multi-selection if Control is no longer held, so letting go of
                // Shift or Ctrl itself turns its mode off.
                if (ilLadderController.SelectedRung.IsLadderSelected)
                {
                    if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Shift))
                    {
                        ilLadderController.DesactivateLadderExtendedSelection();
                    }
                    if (!Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
                    {
                        ilLadderController.DesactivateLadderMultiSelection();
                    }

                    // Releasing Ctrl while a drawing tool is selected cancels the drawing if Z or
                    // Y is still held down; otherwise it stops the drawing.
                    if (e.Key == Key.LeftCtrl || e.Key == Key.RightCtrl)
                    {
                        if (DrawingHelper.IsDrawingTool(ilLadderController.SelectedTool.ElementType) &&
                            ilLadderController.SelectedRung.AttachedView != null)
                        {
                            if (Keyboard.IsKeyDown(Key.Z) || Keyboard.IsKeyDown(Key.Y))
                            {
                                ilLadderController.SelectedRung.AttachedView.CancelDrawing();
                            }
                            else
                            {
                                ilLadderController.SelectedRung.AttachedView.StopDrawing();
                            }
                        }
                    }

                    // Releasing Return or Escape first checks for a single selected element whose
                    // EditionIndex points at its Details, NumberOfArray or RefTable part. That
                    // edit is ended by setting EditionIndex to -1, and nothing else runs;
                    // otherwise only Escape does more.
                    if (e.Key == Key.Return || e.Key == Key.Escape)
                    {

                        var specialCaseProcessed = false;

                        //Special Case concerning ladder details (Comment, labels)
                        if (ilLadderController.SelectedRung.SelectedElements.Count() == 1)
                        {
                            var element = ilLadderController.SelectedRung.SelectedElements.First();
                            if ((element.EditionIndex == (int)LadderPart.Details) ||
                                (element.EditionIndex == (int)LadderPart.NumberOfArray) ||
                                (element.EditionIndex == (int)LadderPart.RefTable))
                            {
                                element.EditionIndex = -1;
                                specialCaseProcessed = true;
                            }
                        }

                        if (!specialCaseProcessed)
                        {
                            // Escape clears temporary items, the selection and empty cells, in
                            // that order, then recomputes the rung height on what remains and
                            // gives focus back to the POU view. Return does nothing further on key
                            // up.
                            if (e.Key == Key.Escape)
                            {
                                ilLadderController.SelectedRung.ResetTemporaryItems(false);
                                ilLadderController.UnselectAllLadderItems();
                                ilLadderController.SelectedRung.RemoveEmptyCells(null);
                                ilLadderController.SelectedRung.UpdateRungHeight(true, true, true);
                                base.AttachedView.SetFocusToPouView();
                            }
                        }
                    }
                }
                else
                {
                    // Key up in IL view: Escape clears the IL line selection, removes empty lines,
                    // recomputes the rung height and refocuses the POU view. Other keys do nothing
                    // on release.
                    if (e.Key == Key.Escape)
                    {
                        ilLadderController.UnSelectAllInstructionsLines();
                        ilLadderController.SelectedRung.RemoveEmptyLines(null);
                        ilLadderController.SelectedRung.UpdateRungHeight(true, true, true);
                        base.AttachedView.SetFocusToPouView();
                    }
                }
            }
        }

        #endregion
    }
}
