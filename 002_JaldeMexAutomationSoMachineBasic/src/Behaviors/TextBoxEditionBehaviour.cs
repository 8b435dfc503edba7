/*
 * Gathers "text editing in progress" signals from every IL/ladder POU in the program workspace and
 * republishes them as one TextBoxEditionChanging event, carrying an editing flag and a
 * SuspendReason. The constructor subscribes only to the workspace's POU collection, so only POUs
 * added after construction get watched. From there the subscriptions spread down a tree, one level
 * at a time: POU controllers, their rungs, and each rung's ladder elements and instruction lines.
 * Each add, remove or clear at a level attaches or detaches the handlers for the items involved
 * and for everything below them. The four PropertyChanged handlers hold the rules that map
 * property names and values to a reason.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors
{
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;

    using Microsoft.Practices.ServiceLocation;

    /// <summary>
    /// Defines the <see cref="TextBoxEditionBehaviour" />
    /// </summary>
    public class TextBoxEditionBehaviour : ITextBoxEditionMode
    {
        /// <summary>
        /// Defines the TextBoxEditionChanging
        /// </summary>
        public event EventHandler<TextBoxEditionModeEventArgs> TextBoxEditionChanging;

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBoxEditionBehaviour"/> class.
        /// </summary>
        public TextBoxEditionBehaviour()
        {
            // The workspace controller comes from the global service locator here, while the other
            // constructor takes it as an argument. In both, PouControllers is cast to
            // INotifyCollectionChanged, and the cast throws InvalidCastException if the collection
            // does not implement it.
            IProgramWorkspaceController programWorkspaceController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            ((INotifyCollectionChanged)programWorkspaceController.PouControllers).CollectionChanged += this.OnPoucollectionChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBoxEditionBehaviour"/> class.
        /// </summary>
        /// <param name="programWorkspaceController">The <see cref="IProgramWorkspaceController"/>.</param>
        public TextBoxEditionBehaviour(IProgramWorkspaceController programWorkspaceController)
        {
            ((INotifyCollectionChanged)programWorkspaceController.PouControllers).CollectionChanged += this.OnPoucollectionChanged;
        }

        /// <summary>
        /// The OnPoucollectionChanged
        /// </summary>
        /// <param name="sender">The <see cref="object"/></param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/></param>
        private void OnPoucollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Old items are handled before new ones, so a Replace notification, which fills both
            // lists, first detaches the outgoing POU and then attaches the incoming one.
            if (e.OldItems != null)
            {
                // remove pou events subscriptions
                foreach (var item in e.OldItems)
                {
                    // Items that are not IlLadderController are skipped, so POUs of any other kind
                    // never raise edition events.
                    IlLadderController ilLadderController = item as IlLadderController;
                    if (ilLadderController != null)
                    {
                        // remove rung subscription
                        foreach (RungController rung in ilLadderController.Rungs)
                        {
                            // remove ladder elements events subscriptions
                            foreach (LadderElementViewModel ladderElementViewModel in rung.LadderElements)
                            {
                                // Detaching walks the same tree as attaching in the NewItems
                                // branch below, so a removed POU leaves no handler on any of its
                                // elements, lines or rungs.
                                ladderElementViewModel.PropertyChanged -= this.OnLadderElementPropertyChanged;
                            }

                            // remove IL events subscriptions
                            foreach (InstructionLineViewModel instructionLineViewModel in rung.InstructionLines)
                            {
                                instructionLineViewModel.PropertyChanged -= this.OnInstructionPropertyChanged;
                            }

                            // remove rung events subscriptions
                            rung.PropertyChanged -= this.OnRungPropertyChanged;
                            // The custom CollectionCleared events are unhooked as well as
                            // CollectionChanged. The cleared handlers detach from e.ClearedItems,
                            // which a standard Reset notification does not provide, because its
                            // OldItems is null.
                            rung.InstructionLines.CollectionChanged -= this.OnInstructionLinesCollectionChanged;
                            rung.InstructionLines.CollectionCleared -= this.OnInstructionLinesCollectionCleared;
                            rung.LadderElements.CollectionChanged -= this.OnLadderElementsCollectionChanged;
                            rung.LadderElements.CollectionCleared -= this.OnLadderElementsCollectionCleared;
                        }

                        //// Remove POU ViewModel Events subscription
                        ilLadderController.PouViewModel.PropertyChanged -= this.OnPouViewModelPropertyChanged;
                        // Dropping the rung collection hooks stops rungs later added to a removed
                        // POU from being subscribed.
                        ilLadderController.Rungs.CollectionChanged -= this.OnRungsCollectionChanged;
                        ilLadderController.Rungs.CollectionCleared -= this.OnRungsCollectionCleared;
                    }
                }
            }

            // Each new IlLadderController is walked in full: existing rungs, their ladder elements
            // and instruction lines, then the collection hooks that follow later changes.
            if (e.NewItems != null)
            {
                // Subscribe pou events
                foreach (var item in e.NewItems)
                {
                    // The same type filter as on removal, so the attach and detach sides always
                    // agree on which POUs are tracked.
                    IlLadderController ilLadderController = item as IlLadderController;
                    if (ilLadderController != null)
                    {
                        // Subscribe rung Events
                        foreach (RungController rung in ilLadderController.Rungs)
                        {
                           // Subscribe Ladder Elements Events
                            foreach (LadderElementViewModel ladderElementViewModel in rung.LadderElements)
                            {
                                // Each pass adds one handler per element. Attaching the same
                                // element again without detaching it would register a second
                                // delegate, and its events would be reported twice.
                                ladderElementViewModel.PropertyChanged += this.OnLadderElementPropertyChanged;
                            }

                            // Subscribe IL Events
                            foreach (InstructionLineViewModel instructionLineViewModel in rung.InstructionLines)
                            {
                                // Instruction lines report IsEditing and IsEditingComment through
                                // OnInstructionPropertyChanged.
                                instructionLineViewModel.PropertyChanged += this.OnInstructionPropertyChanged;
                            }

                            // Subscribe Rung Events
                            rung.PropertyChanged += this.OnRungPropertyChanged;
                            // Rung-level collection hooks let lines and elements added or removed
                            // later in this rung be tracked without re-walking the POU.
                            rung.InstructionLines.CollectionChanged += this.OnInstructionLinesCollectionChanged;
                            rung.InstructionLines.CollectionCleared += this.OnInstructionLinesCollectionCleared;
                            rung.LadderElements.CollectionChanged += this.OnLadderElementsCollectionChanged;
                            rung.LadderElements.CollectionCleared += this.OnLadderElementsCollectionCleared;
                        }

                        // The POU's own rung collection is hooked after its existing rungs are
                        // subscribed, so rungs added later go through OnRungsCollectionChanged.
                        ilLadderController.Rungs.CollectionChanged += this.OnRungsCollectionChanged;
                        ilLadderController.Rungs.CollectionCleared += this.OnRungsCollectionCleared;

                        //// Subscribe POU ViewModel Events
                        ilLadderController.PouViewModel.PropertyChanged += this.OnPouViewModelPropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// This method is used in order to manage events on pou rungs collection
        /// </summary>
        /// <param name="sender">The <see cref="object"/>.</param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/>.</param>
        private void OnRungsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Mirrors the POU-level handler one level down: detach removed rungs and everything
            // under them, then attach the new ones. Old items go first, so a Replace swaps
            // subscriptions cleanly.
            if (e.OldItems != null)
            {
                // remove rung subscription
                foreach (var item in e.OldItems)
                {
                    // Non-RungController items are ignored, matching the filter on the attach
                    // side.
                    RungController rung = item as RungController;
                    if (rung != null)
                    {
                        // remove ladder elements events subscriptions
                        foreach (LadderElementViewModel ladderElementViewModel in rung.LadderElements)
                        {
                            // Existing ladder elements of a removed rung are detached here,
                            // because their own collection hooks are also dropped below and would
                            // not fire for them afterwards.
                            ladderElementViewModel.PropertyChanged -= this.OnLadderElementPropertyChanged;
                        }

                        // remove IL events subscriptions
                        foreach (InstructionLineViewModel instructionLineViewModel in rung.InstructionLines)
                        {
                            instructionLineViewModel.PropertyChanged -= this.OnInstructionPropertyChanged;
                        }

                        // remove rung events subscriptions
                        rung.PropertyChanged -= this.OnRungPropertyChanged;
                        // All four collection hooks are removed, so later edits to a detached
                        // rung's lists no longer change any subscription.
                        rung.InstructionLines.CollectionChanged -= this.OnInstructionLinesCollectionChanged;
                        rung.InstructionLines.CollectionCleared -= this.OnInstructionLinesCollectionCleared;
                        rung.LadderElements.CollectionChanged -= this.OnLadderElementsCollectionChanged;
                        rung.LadderElements.CollectionCleared -= this.OnLadderElementsCollectionCleared;
                    }
                }
            }

            // A newly added rung may already hold elements and lines, so they are subscribed
            // immediately, not only through later collection events.
            if (e.NewItems != null)
            {
                foreach (var item in e.NewItems)
                {
                    RungController rung = item as RungController;
                    if (rung != null)
                    {
                        // Subscribe Ladder Elements Events
                        foreach (LadderElementViewModel ladderElementViewModel in rung.LadderElements)
                        {
                            // Elements present when the rung arrives are subscribed here; later
                            // additions go through OnLadderElementsCollectionChanged.
                            ladderElementViewModel.PropertyChanged += this.OnLadderElementPropertyChanged;
                        }

                        // Subscribe IL Events
                        foreach (InstructionLineViewModel instructionLineViewModel in rung.InstructionLines)
                        {
                            instructionLineViewModel.PropertyChanged += this.OnInstructionPropertyChanged;
                        }

                        // Subscribe Rung Events
                        rung.LadderElements.CollectionChanged += this.OnLadderElementsCollectionChanged;
                        // The attach order here differs from the POU-level handler, but only the
                        // set of handlers matters, not their order.
                        rung.LadderElements.CollectionCleared += this.OnLadderElementsCollectionCleared;
                        rung.InstructionLines.CollectionChanged += this.OnInstructionLinesCollectionChanged;
                        rung.InstructionLines.CollectionCleared += this.OnInstructionLinesCollectionCleared;
                        // Rung PropertyChanged feeds the comment, rename and label renumbering
                        // signals into OnRungPropertyChanged.
                        rung.PropertyChanged += this.OnRungPropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// This method is used in order to manage clearing events on rungs collections
        /// </summary>
        /// <param name="sender">The <see cref="object"/></param>
        /// <param name="e">The <see cref="NotifyCollectionClearedEventArgs{RungController}"/></param>
        private void OnRungsCollectionCleared(object sender, NotifyCollectionClearedEventArgs<RungController> e)
        {
            // remove rung subscription
            foreach (var item in e.ClearedItems)
            {
                // ClearedItems is already typed as RungController, so no cast is needed; the null
                // check still skips null entries.
                RungController rung = item;
                if (rung != null)
                {
                    // remove ladder elements events subscriptions
                    foreach (LadderElementViewModel ladderElementViewModel in rung.LadderElements)
                    {
                        // After a clear, the rungs are gone from the collection, so this list is
                        // the only remaining way to reach their elements and remove the handlers.
                        ladderElementViewModel.PropertyChanged -= this.OnLadderElementPropertyChanged;
                    }

                    // remove IL events subscriptions
                    foreach (InstructionLineViewModel instructionLineViewModel in rung.InstructionLines)
                    {
                        instructionLineViewModel.PropertyChanged -= this.OnInstructionPropertyChanged;
                    }

                    // remove rung events subscriptions
                    rung.PropertyChanged -= this.OnRungPropertyChanged;
                    // Same full detach as on Remove, so clearing and removing rungs leave the same
                    // state.
                    rung.InstructionLines.CollectionChanged -= this.OnInstructionLinesCollectionChanged;
                    rung.InstructionLines.CollectionCleared -= this.OnInstructionLinesCollectionCleared;
                    rung.LadderElements.CollectionChanged -= this.OnLadderElementsCollectionChanged;
                    rung.LadderElements.CollectionCleared -= this.OnLadderElementsCollectionCleared;
                }
            }
        }

        /// <summary>
        /// This method is used in order to manage events on ladder elements collection
        /// </summary>
        /// <param name="sender">The <see cref="object"/></param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/></param>
        private void OnLadderElementsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The typed foreach casts each item directly. A non-LadderElementViewModel item would
            // throw InvalidCastException, unlike the rung and POU levels, which use 'as' and skip
            // it.
            if (e.OldItems != null)
            {
                // remove ladder elements events subscriptions
                foreach (LadderElementViewModel ladderElementViewModel in e.OldItems)
                {
                    // Only the element's own PropertyChanged is hooked at this level; elements
                    // have no child collections to walk.
                    ladderElementViewModel.PropertyChanged -= this.OnLadderElementPropertyChanged;
                }
            }

            // New elements are hooked at once, so editing a freshly inserted contact or coil is
            // reported.
            if (e.NewItems != null)
            {
                // Subscribe Ladder Elements Events
                foreach (LadderElementViewModel ladderElementViewModel in e.NewItems)
                {
                    ladderElementViewModel.PropertyChanged += this.OnLadderElementPropertyChanged;
                }
            }
        }

        /// <summary>
        /// This method is used in order to manage clearing events on ladder elements collection
        /// </summary>
        /// <param name="sender">The <see cref="object"/>.</param>
        /// <param name="e">The <see cref="NotifyCollectionClearedEventArgs{LadderElementViewModel}"/>.</param>
        private void OnLadderElementsCollectionCleared(object sender, NotifyCollectionClearedEventArgs<LadderElementViewModel> e)
        {
            // remove ladder elements events subscriptions
            foreach (LadderElementViewModel ladderElementViewModel in e.ClearedItems)
            {
                // Cleared elements are detached from the list carried by the clear event, since
                // the standard notification would not list them.
                ladderElementViewModel.PropertyChanged -= this.OnLadderElementPropertyChanged;
            }
        }

        /// <summary>
        /// This method is used in order to manage events on ladder IL collection
        /// </summary>
        /// <param name="sender">The <see cref="object"/></param>
        /// <param name="e">The <see cref="NotifyCollectionChangedEventArgs"/></param>
        private void OnInstructionLinesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Works like the ladder element handler: the direct cast throws on any item that is
            // not an InstructionLineViewModel.
            if (e.OldItems != null)
            {
                // remove IL events subscriptions
                foreach (InstructionLineViewModel instructionLineViewModel in e.OldItems)
                {
                    instructionLineViewModel.PropertyChanged -= this.OnInstructionPropertyChanged;
                }
            }

            // New lines are subscribed so that starting to edit an inserted IL line raises
            // TextBoxEditionChanging.
            if (e.NewItems != null)
            {
                // Subscribe IL Events
                foreach (InstructionLineViewModel instructionLineViewModel in e.NewItems)
                {
                    instructionLineViewModel.PropertyChanged += this.OnInstructionPropertyChanged;
                }
            }
        }

        /// <summary>
        /// This method is used in order to manage clearing events on IL collection
        /// </summary>
        /// <param name="sender">The <see cref="object"/>.</param>
        /// <param name="e">The <see cref="NotifyCollectionClearedEventArgs{InstructionLineViewModel}"/>.</param>
        private void OnInstructionLinesCollectionCleared(object sender, NotifyCollectionClearedEventArgs<InstructionLineViewModel> e)
        {
            // remove IL events subscriptions
            foreach (InstructionLineViewModel instructionLineViewModel in e.ClearedItems)
            {
                // Detaching from the cleared items keeps cleared lines from firing editing events
                // after removal.
                instructionLineViewModel.PropertyChanged -= this.OnInstructionPropertyChanged;
            }
        }

        /// <summary>
        ///  This method is used in order to manage events on Pou ViewModel
        /// </summary>
        /// <param name="sender">The <see cref="object"/>.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/>.</param>
        private void OnPouViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the two POU edit flags are acted on; any other property change is ignored.
            // PropertyName is read without a null check, so a notification with a null name throws
            // NullReferenceException here.
            if (e.PropertyName.Equals("IsPouCommentChanging") || e.PropertyName.Equals("IsPouNameChanging"))
            {
                PouViewModel pouViewModel = sender as PouViewModel;
                if (pouViewModel != null)
                {
                    // The flag combines both properties, not only the one that changed. For
                    // example, if IsPouCommentChanging is true and IsPouNameChanging turns false,
                    // the event carries true with reason IsInPouNameEdition.
                    var isPouChanging = pouViewModel.IsPouCommentChanging || pouViewModel.IsPouNameChanging;
                    // The outer condition admits only these two names and each has its own branch,
                    // so this default is always overwritten.
                    SuspendReason suspendReason = SuspendReason.IsInNoReasonInEdition;
                    if (e.PropertyName.Equals("IsPouNameChanging"))
                    {
                        suspendReason = SuspendReason.IsInPouNameEdition;
                    } 
                    else if (e.PropertyName.Equals("IsPouCommentChanging"))
                    {
                        suspendReason = SuspendReason.IsInPouCommentEdition;
                    }

                    // The check avoids calling a null delegate when nobody has subscribed to
                    // TextBoxEditionChanging.
                    if (this.TextBoxEditionChanging != null)
                    {
                        this.TextBoxEditionChanging(this, new TextBoxEditionModeEventArgs(isPouChanging, suspendReason));
                    }
                }
            }
        }

        /// <summary>
        /// This method is used in order to manage events on Rung ViewModel
        /// </summary>
        /// <param name="sender">The <see cref="object"/>.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/>.</param>
        private void OnRungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Three rung properties count as text editing: the comment edit, the rename, and label
            // renumbering.
            if (e.PropertyName.Equals("IsCommentChanging") || e.PropertyName.Equals("IsRenamed") || e.PropertyName.Equals("IsLabelRenumbered"))
            {
                RungController rung = sender as RungController;
                if (rung != null)
                {
                    // As at POU level, the flag is the OR of all three rung properties. For
                    // example, with IsRenamed true and IsCommentChanging turning false, the event
                    // carries true with reason RungCommentEdit.
                    var isRungChanging = rung.IsCommentChanging || rung.IsRenamed || rung.IsLabelRenumbered;
                    SuspendReason suspendReason = SuspendReason.IsInNoReasonInEdition;
                    if (e.PropertyName.Equals("IsCommentChanging"))
                    {
                        // The reason always names the property that changed, even when it turned
                        // off, while the flag may stay true because of another property.
                        suspendReason = SuspendReason.RungCommentEdit;
                    } 
                    else if (e.PropertyName.Equals("IsRenamed"))
                    {
                        suspendReason = SuspendReason.RungRenameEdit;
                    } 
                    else if (e.PropertyName.Equals("IsLabelRenumbered"))
                    {
                        suspendReason = SuspendReason.RungRenumbering;
                    }

                    // Every qualifying change raises the event, for edits both starting and
                    // ending, so listeners receive both transitions.
                    if (this.TextBoxEditionChanging != null)
                    {
                        this.TextBoxEditionChanging(this, new TextBoxEditionModeEventArgs(isRungChanging, suspendReason));
                    }
                }
            }
        }

        /// <summary>
        /// This method is used in order to manage events on Ladder ViewModel
        /// </summary>
        /// <param name="sender">The <see cref="object"/>.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/>.</param>
        private void OnLadderElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only EditionIndex changes matter for ladder elements; its value encodes both whether
            // an edit is active and which kind it is.
            if (e.PropertyName.Equals("EditionIndex"))
            {
                LadderElementViewModel ladder = sender as LadderElementViewModel;
                if (ladder != null)
                {
                    // A value of zero or less means no edit. For example, EditionIndex 0 gives
                    // false with IsInNoReasonInEdition.
                    var isLadderElementEdited = ladder.EditionIndex > 0;
                    SuspendReason suspendReason = SuspendReason.IsInNoReasonInEdition;
                    // 1 means a contact variable edit, 2 a coil variable edit, and 3 a block name
                    // edit. Any other positive value, such as 4, gives true with reason
                    // IsInNoReasonInEdition.
                    if (ladder.EditionIndex == 1)
                    {
                        suspendReason = SuspendReason.LdContactVariableEdition;
                    }
                    else if (ladder.EditionIndex == 2)
                    {
                        suspendReason = SuspendReason.LdCoilVariableEdition;
                    }
                    else if (ladder.EditionIndex == 3)
                    {
                        suspendReason = SuspendReason.BlockNameEdition;
                    }

                    // The element's own index decides the flag, with no combining across
                    // properties as at the rung and POU levels.
                    if (this.TextBoxEditionChanging != null)
                    {
                        this.TextBoxEditionChanging(this, new TextBoxEditionModeEventArgs(isLadderElementEdited, suspendReason));
                    }
                }
            }
        }

        /// <summary>
        /// This method is used in order to manage events on IL ViewModel
        /// </summary>
        /// <param name="sender">The <see cref="object"/></param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/></param>
        private void OnInstructionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // IL lines report IsEditing and IsEditingComment separately; each event's flag comes
            // only from the property that changed.
            if (e.PropertyName.Equals("IsEditing") || e.PropertyName.Equals("IsEditingComment"))
            {
                InstructionLineViewModel instructionLine = sender as InstructionLineViewModel;
                if (instructionLine != null)
                {
                    // The two branches differ only in which flag they read and which reason stands
                    // for an active edit.
                    if (e.PropertyName.Equals("IsEditing"))
                    {
                        bool isEditingContentLine = instructionLine.IsEditing;
                        // An active content edit gives IsInEdition; ending it gives false with
                        // IsInNoReasonInEdition. For example, IsEditing false gives (false,
                        // IsInNoReasonInEdition).
                        SuspendReason suspendReason = isEditingContentLine ? SuspendReason.IsInEdition : SuspendReason.IsInNoReasonInEdition;

                        if (this.TextBoxEditionChanging != null)
                        {
                            this.TextBoxEditionChanging(this, new TextBoxEditionModeEventArgs(isEditingContentLine, suspendReason));
                        }
                    }
                    else
                    {
                        // Comment editing is read on its own, so a line editing both content and
                        // comment can report false for the comment while its content edit is still
                        // active.
                        var isEditingCommentLine = instructionLine.IsEditingComment;
                        // An active comment edit gives IsInCommentEdition; ending it gives
                        // IsInNoReasonInEdition.
                        SuspendReason suspendReason = isEditingCommentLine ? SuspendReason.IsInCommentEdition : SuspendReason.IsInNoReasonInEdition;

                        if (this.TextBoxEditionChanging != null)
                        {
                            // As in the other handlers, the event is raised only when at least one
                            // listener is attached.
                            this.TextBoxEditionChanging(this, new TextBoxEditionModeEventArgs(isEditingCommentLine, suspendReason));
                        }
                    }
                }
            }
        }
    }
}
