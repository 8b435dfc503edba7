/*
 * Shows a grafcet transition as a chart node and keeps its position, its two ports and its
 * outgoing link in step with the underlying GrafcetTransition. It also reports whether the
 * transition's condition rung is the default one. Unless the chart is being exported, the
 * constructor resolves the transition's POU controller. It then subscribes to the transition, its
 * rung list, each rung's instruction lines and ladder elements, and every line and element already
 * in them. The handlers keep those subscriptions matched as items come and go, and they raise
 * notifications so bindings re-read TransitionRungStatus and IsDefaultTransitionRung.
 * UnsubscribeEvent takes the whole subscription tree apart again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Collections.Specialized;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{
    /// <summary>
    /// ViewModel for a transition node.<br/>
    /// Represents a grafcet transition component.
    /// </summary>
    public class GrafcetTransitionNodeViewModel : GrafcetNodeViewModel, IGrafcetSingleInputPort, IGrafcetSingleOutputPort
    {
        #region Fields

        /// <summary>
        /// Controller of the transition POU.
        /// </summary>
        private readonly TransitionPouController _pouController;

        /// <summary>
        /// Input port view model for this node.
        /// </summary>
        private readonly GrafcetPortViewModel _grafcetInputPortViewModel;

        /// <summary>
        /// Output port view model for this node.
        /// </summary>
        private readonly GrafcetPortViewModel _grafcetOutputPortViewModel;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Grafcet transition.
        /// </summary>
        /// <value>The Grafcet transition.</value>
        public GrafcetTransition GrafcetElement
        {
            get
            {
                // Throws InvalidCastException if _grafcetElement holds anything other than a
                // GrafcetTransition.
                return (GrafcetTransition)_grafcetElement;
            }
        }

        /// <summary>
        /// Gets the Grafcet input port view model.
        /// </summary>
        /// <value>The Grafcet input port view model.</value>
        public GrafcetPortViewModel GrafcetInputPortViewModel
        {
            get { return _grafcetInputPortViewModel; }
        }

        /// <summary>
        /// Gets the Grafcet output port view model.
        /// </summary>
        /// <value>The Grafcet output port view model.</value>
        public GrafcetPortViewModel GrafcetOutputPortViewModel
        {
            get { return _grafcetOutputPortViewModel; }
        }

        /// <summary>
        /// The POU status reported by the transition's controller. PouControllerOnPropertyChanged
        /// tells bindings when it changes.
        /// </summary>
        public MessageLevel TransitionRungStatus
        {
            get
            {
                // WPFTOOLKIT-808 : when an application is exported, the POU controller is not instantiated.
                // Because the export does not go through the "refresh" controllers step.
                if (_pouController == null)
                {
                    // With no controller, as during export or for a transition whose POU has no
                    // controller, the rung is reported as Success, so the node shows no error
                    // state.
                    return MessageLevel.Success;
                }

                return _pouController.PouStatus;
            }
        }

        public bool IsDefaultTransitionRung
        {
            get
            {
                // Recomputed on every read. The change handlers below only raise the notification,
                // so bindings call this getter again.
                return ComputeIsDefaultTransitionRung();
            }
        }

        #endregion

        public GrafcetTransitionNodeViewModel(IGrafcetActions grafcetActions, GrafcetTransition grafcetTransition, GrafcetPresenter presenter)
            : base(grafcetTransition, grafcetActions, presenter, 10, 40)
        {
            GrafcetElement.PropertyChanged += OnGrafcetTransitionPropertyChanged;

            // The controller is looked up unless an attached view is exporting. The second clause
            // tests the non-null view again, so in effect this is view == null || !view.DoExport.
            if (presenter.GrafcetController.AttachedGrafcetView == null ||
                (presenter.GrafcetController.AttachedGrafcetView != null && !presenter.GrafcetController.AttachedGrafcetView.DoExport))
            {
                // The controller is found by the Id of the transition's POU. The cast throws if
                // the workspace returns a controller of another type for that Id.
                _pouController = (TransitionPouController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().GetPouController(GrafcetElement.TransitionPou.Id);
                // The ghost transition of a link preview is in no chart yet and has no controller.
                if (_pouController != null)
                {
                    // Subscribed only when a controller exists, so UnsubscribeEvent has to make
                    // the same null check before detaching.
                    _pouController.PropertyChanged += PouControllerOnPropertyChanged;
                }
            }

            // Both ports start at the transition's column with no parent element. Their parent is
            // set later by GetInputPortViewModel, GetOutputPortViewModel or CreateLink.
            _grafcetInputPortViewModel = new GrafcetPortViewModel(this, grafcetTransition.Column, null);

            _grafcetOutputPortViewModel = new GrafcetPortViewModel(this, grafcetTransition.Column, null);

            // Row and Column are copied from the model here. Later moves arrive through
            // OnGrafcetTransitionPropertyChanged.
            this.Row = grafcetTransition.Row;
            this.Column = grafcetTransition.Column;

            // Rungs added or removed later are wired or unwired by the two rung-list handlers. The
            // loop below covers only the rungs that exist now.
            GrafcetElement.TransitionPou.RungEntities.CollectionChanged += OnRungEntitiesCollectionChanged;
            GrafcetElement.TransitionPou.RungEntities.CollectionCleared += OnRungEntitiesCollectionCleared;

            foreach (RungEntity rung in GrafcetElement.TransitionPou.RungEntities)
            {
                // For each rung, both child collections are watched, so IsDefaultTransitionRung is
                // raised again when lines or ladder elements are added or removed.
                rung.InstructionLines.CollectionChanged += OnInstructionLinesCollectionChanged;
                rung.InstructionLines.CollectionCleared += OnInstructionLinesCollectionCleared;

                rung.LadderElements.CollectionChanged += LadderElementsOnCollectionChanged;
                rung.LadderElements.CollectionCleared += LadderElementsOnCollectionCleared;

                // Existing instruction lines and ladder elements are also watched for edits to
                // their content.
                foreach (InstructionLineEntity instructionLine in rung.InstructionLines)
                {
                    instructionLine.PropertyChanged += OnInstructionPropertyChanged;
                }

                foreach (LadderEntity ladderEntity in rung.LadderElements)
                {
                    ladderEntity.PropertyChanged += LadderEntityOnPropertyChanged;
                }
            }
        }

        /// <summary>
        /// Occurs when a <see cref="GrafcetTransition"/> property value changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnGrafcetTransitionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Senders that are not a GrafcetTransition are ignored.
            GrafcetTransition transition = sender as GrafcetTransition;
            if (transition != null)
            {
                if (e.PropertyName.Equals("To"))
                {
                    // The old output link is always removed first, so a change of target never
                    // leaves two links behind. A null To leaves the transition with no outgoing
                    // link.
                    _grafcetActions.RemoveLink(_grafcetOutputPortViewModel);

                    if (transition.To != null)
                    {
                        this.CreateLink();
                    }
                }
                else if (e.PropertyName.Equals("Row") || e.PropertyName.Equals("Column"))
                {
                    // A move copies the new cell into the node and lets UpdateLinks refresh the
                    // ports at both ends. It then recomputes Location through
                    // OnUpdateLayoutRequested.
                    this.Row = transition.Row;
                    this.Column = transition.Column;

                    this.UpdateLinks();
                    this.OnUpdateLayoutRequested();
                }
                else if (e.PropertyName.Equals("From"))
                {
                    // A new source does not move this node. Only the neighbours' ports are
                    // refreshed.
                    this.UpdateLinks();
                }
            }
        }

        private void PouControllerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only PouStatus is relayed. Other controller properties do not change what the node
            // shows.
            if (e.PropertyName.Equals("PouStatus"))
            {
                RaisePropertyChanged("TransitionRungStatus", null, null);
            }
        }

        /// <summary>
        /// Keeps subscriptions aligned with the rung list. Removed rungs are fully detached first,
        /// then added rungs are attached as in the constructor. A Replace event carries both lists,
        /// so the old rung is unwired before the new one is wired. No IsDefaultTransitionRung
        /// notification is raised here.
        /// </summary>
        private void OnRungEntitiesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    // Items that are not a RungEntity are skipped.
                    RungEntity entity = item as RungEntity;
                    if (entity != null)
                    {
                        // We remove the "event registration"
                        foreach (InstructionLineEntity instructionLine in entity.InstructionLines)
                        {
                            instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
                        }

                        foreach (LadderEntity ladderEntity in entity.LadderElements)
                        {
                            ladderEntity.PropertyChanged -= LadderEntityOnPropertyChanged;
                        }

                        //Unsubscribe the action on the instruction lines collection change and collection clear
                        entity.InstructionLines.CollectionChanged -= OnInstructionLinesCollectionChanged;
                        entity.InstructionLines.CollectionCleared -= OnInstructionLinesCollectionCleared;
                        // The ladder collection handlers are detached along with the instruction
                        // line handlers, so a removed rung stops reporting entirely.
                        entity.LadderElements.CollectionChanged -= LadderElementsOnCollectionChanged;
                        entity.LadderElements.CollectionCleared -= LadderElementsOnCollectionCleared;
                    }
                }
            }

            // Collection handlers are attached before the existing children are walked, which
            // matches the order used in the constructor.
            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    RungEntity entity = item as RungEntity;
                    if (entity != null)
                    {
                        //Subscribe the action on the instruction lines collection change
                        entity.InstructionLines.CollectionChanged += OnInstructionLinesCollectionChanged;
                        entity.InstructionLines.CollectionCleared += OnInstructionLinesCollectionCleared;
                        entity.LadderElements.CollectionChanged += LadderElementsOnCollectionChanged;
                        entity.LadderElements.CollectionCleared += LadderElementsOnCollectionCleared;

                        foreach (InstructionLineEntity instructionLine in entity.InstructionLines)
                        {
                            instructionLine.PropertyChanged += OnInstructionPropertyChanged;
                        }

                        foreach (LadderEntity ladderEntity in entity.LadderElements)
                        {
                            ladderEntity.PropertyChanged += LadderEntityOnPropertyChanged;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ClearedItems lists the rungs that were removed, so each one is detached the same way as
        /// in OnRungEntitiesCollectionChanged.
        /// </summary>
        private void OnRungEntitiesCollectionCleared(object sender, NotifyCollectionClearedEventArgs<RungEntity> e)
        {
            foreach (RungEntity rung in e.ClearedItems)
            {
                // We remove the "event registration"
                foreach (InstructionLineEntity instructionLine in rung.InstructionLines)
                {
                    instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
                }

                foreach (LadderEntity ladderEntity in rung.LadderElements)
                {
                    ladderEntity.PropertyChanged -= LadderEntityOnPropertyChanged;
                }

                //Unsubscribe the action on the instruction lines collection change and collection clear
                rung.InstructionLines.CollectionChanged -= OnInstructionLinesCollectionChanged;
                rung.InstructionLines.CollectionCleared -= OnInstructionLinesCollectionCleared;
                rung.LadderElements.CollectionChanged -= LadderElementsOnCollectionChanged;
                rung.LadderElements.CollectionCleared -= LadderElementsOnCollectionCleared;
            }
        }

        /// <summary>
        /// Moves the PropertyChanged subscription onto lines as they enter a rung and off them as
        /// they leave. It then raises IsDefaultTransitionRung, because the number of non-empty
        /// lines may have changed.
        /// </summary>
        private void OnInstructionLinesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    InstructionLineEntity entity = item as InstructionLineEntity;
                    if (entity != null)
                    {
                        entity.PropertyChanged -= OnInstructionPropertyChanged;
                    }
                }
            }

            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    InstructionLineEntity entity = item as InstructionLineEntity;
                    if (entity != null)
                    {
                        entity.PropertyChanged += OnInstructionPropertyChanged;
                    }
                }
            }

            RaisePropertyChanged("IsDefaultTransitionRung", null, null);
        }

        /// <summary>
        /// Only detaches the cleared lines. Unlike the change handler, it raises no
        /// IsDefaultTransitionRung notification.
        /// </summary>
        private void OnInstructionLinesCollectionCleared(object sender, NotifyCollectionClearedEventArgs<InstructionLineEntity> e)
        {
            foreach (InstructionLineEntity instructionLine in e.ClearedItems)
            {
                instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
            }
        }

        private void OnInstructionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only edits to the InstructionLine text are relayed, since that text is what
            // ComputeIsDefaultTransitionRung compares.
            if (e.PropertyName.Equals("InstructionLine"))
            {
                RaisePropertyChanged("IsDefaultTransitionRung", null, null);
            }
        }

        private void LadderEntityOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on a ladder element is relayed, whatever its name, because
            // element types decide the ladder check.
            RaisePropertyChanged("IsDefaultTransitionRung", null, null);
        }

        /// <summary>
        /// Same pattern as OnInstructionLinesCollectionChanged, applied to ladder elements, ending
        /// with an IsDefaultTransitionRung notification.
        /// </summary>
        private void LadderElementsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    LadderEntity entity = item as LadderEntity;
                    if (entity != null)
                    {
                        entity.PropertyChanged -= LadderEntityOnPropertyChanged;
                    }
                }
            }

            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    LadderEntity entity = item as LadderEntity;
                    if (entity != null)
                    {
                        entity.PropertyChanged += LadderEntityOnPropertyChanged;
                    }
                }
            }

            RaisePropertyChanged("IsDefaultTransitionRung", null, null);
        }

        /// <summary>
        /// Only detaches the cleared elements and raises no notification.
        /// </summary>
        private void LadderElementsOnCollectionCleared(object sender, NotifyCollectionClearedEventArgs<LadderEntity> e)
        {
            foreach (LadderEntity ladderEntity in e.ClearedItems)
            {
                ladderEntity.PropertyChanged -= LadderEntityOnPropertyChanged;
            }
        }

        /// <summary>
        /// Updates the links following the changes of the To and From properties of the Grafcet transition.
        /// </summary>
        private void UpdateLinks()
        {
            // The returned ports are discarded. The calls are made for what they update on the
            // neighbours' ports, with force set to true so the column comparison is skipped.
            if (GrafcetElement.To != null)
            {
                _grafcetActions.GetViewModel(GrafcetElement.To).GetInputPortViewModel(this, GrafcetElement.Column, true);
            }

            if (GrafcetElement.From != null)
            {
                _grafcetActions.GetViewModel(GrafcetElement.From).GetOutputPortViewModel(this, GrafcetElement.Column, true);
            }
        }

        /// <summary>
        /// Creates the output link for this transition node.
        /// </summary>
        private void CreateLink()
        {
            // Here force is false, so the target node compares columns before updating its port.
            // The output port then takes the target port's column and node element before AddLink
            // joins the two.
            GrafcetPortViewModel inputTo = _grafcetActions.GetViewModel(GrafcetElement.To).GetInputPortViewModel(this, GrafcetElement.Column, false);

            _grafcetOutputPortViewModel.Column = inputTo.Column;
            _grafcetOutputPortViewModel.ParentElement = inputTo.NodeElement;

            _grafcetActions.AddLink(_grafcetOutputPortViewModel, inputTo);
        }

        /// <summary>
        /// A rung is the default one when it is the only rung, its status is Success, and it holds
        /// just the two default elements: a RungLdEdge and a RungInternalRelay in ladder, or the
        /// lines LD 0 and ENDT in instruction list.
        /// </summary>
        private bool ComputeIsDefaultTransitionRung()
        {
            if (_pouController == null)
            {
                // With no controller there is nothing to inspect, so the rung is reported as
                // default.
                return true;
            }

            // Two rungs, no rungs, or any status other than Success all give false at once.
            if (_pouController.Rungs.Count != 1 || TransitionRungStatus != MessageLevel.Success)
            {
                return false;
            }

            RungController currentRungController = _pouController.Rungs.First();

            // The rung is judged in the language it is edited in: its ladder elements when
            // IsLadderSelected is set, otherwise its instruction lines.
            if (currentRungController.IsLadderSelected)
            {
                // Elements of type None are left out, so only placed elements are counted.
                List<LadderEntity> ladderEntities =
                    currentRungController.Entity.LadderElements.Where(l => l.ElementType != ProgramElementTypes.None).ToList();

                if (ladderEntities.Count() != 2)
                {
                    return false;
                }

                // With exactly two placed elements, one must be a RungLdEdge and the other a
                // RungInternalRelay. For example, two RungLdEdge elements fail the second Any.
                if (ladderEntities.Any(l => l.ElementType == ProgramElementTypes.RungLdEdge) &&
                    ladderEntities.Any(l => l.ElementType == ProgramElementTypes.RungInternalRelay))
                {
                    return true;
                }

                return false;
            }

            // Null or empty lines are dropped. Lines made only of spaces are kept and then fail
            // the comparison below, since they reduce to an empty string.
            List<InstructionLineEntity> instructions = currentRungController.Entity.InstructionLines.Where(i => !string.IsNullOrEmpty(i.InstructionLine)).ToList();

            if (instructions.Count() != 2)
            {
                return false;
            }

            // Each line is compared with all spaces removed. "LD   0" becomes "LD0" and matches,
            // while "LD 01" becomes "LD01" and fails. Only the space character is stripped, and
            // Equals compares case-sensitively, so "ld 0" fails.
            string[] instructionArray1 = instructions[0].InstructionLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToArray();
            string instruction1 = instructionArray1.Aggregate(string.Empty, (current, s) => current + s);

            // The expected first line is built the same way, so it reduces to "LD0".
            string[] instructionArray2 = ("LD" + " 0").Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToArray();
            string instruction2 = instructionArray2.Aggregate(string.Empty, (current, s) => current + s);

            string[] instructionArray3 = instructions[1].InstructionLine.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToArray();
            string instruction3 = instructionArray3.Aggregate(string.Empty, (current, s) => current + s);

            // Both lines must match, and the second one, with its spaces removed, must be exactly
            // "ENDT".
            return instruction1.Equals(instruction2) && instruction3.Equals("ENDT");
        }

        #region IGrafcetNode implementation

        /// <summary>
        /// Called when layout should be updated.
        /// </summary>
        public override void OnUpdateLayoutRequested()
        {
            // Adds a fixed offset of 50 horizontally and 160 vertically, plus one extra cell on
            // each axis. For example, with a CellSize of 20, column 0 and row 2 give (50 + 20, 160
            // + 60) = (70, 220).
            this.Location = new Point(50 + (GrafcetElement.Column + 1) * GrafcetHelper.CellSize, 160 + (GrafcetElement.Row + 1) * GrafcetHelper.CellSize);
        }

        /// <summary>
        /// Called when links should be created.
        /// </summary>
        public override void OnCreateLinksRequested()
        {
            // A transition with no target gets no link.
            if (GrafcetElement.To != null)
            {
                this.CreateLink();
            }
        }

        /// <summary>
        /// Gets the input port view model of this node.
        /// </summary>
        /// <param name="sourceViewModel">The source view model.</param>
        /// <param name="column">The column.</param>
        /// <param name="force">If set to <c>true</c> forces the column update without comparing.</param>
        /// <returns></returns>
        public override GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            // The column and force arguments are unused. The single port is reused for every
            // caller, so the last caller becomes its parent.
            this._grafcetInputPortViewModel.ParentElement = sourceViewModel;
            // Port column does not change

            return this._grafcetInputPortViewModel;
        }

        /// <summary>
        /// Gets the output port view model of this node.
        /// </summary>
        /// <param name="sourceViewModel">The source view model.</param>
        /// <param name="column">The column.</param>
        /// <param name="force">If set to <c>true</c> forces the column update without comparing.</param>
        /// <returns></returns>
        public override GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            // Like the input port, the single output port takes the last caller as its parent. Its
            // column is changed only by CreateLink.
            this._grafcetOutputPortViewModel.ParentElement = sourceViewModel;
            // Port column does not change

            return this._grafcetOutputPortViewModel;
        }

        /// <summary>
        /// Resets the column of the transition.
        /// </summary>
        protected override void ResetTransitionColumn()
        {
            // Only a transition between two steps is placed again. Both branches pass the current
            // Row and -1 as the column.
            if ((GrafcetElement.To is GrafcetNodeStep) && (GrafcetElement.From is GrafcetNodeStep))
            {
                // Counter-sustention
                if (((GrafcetNodeStep)GrafcetElement.To).Row <= this.GrafcetElement.Row)
                {
                    _grafcetActions.UpdateTransitionLocation(GrafcetElement, Row, -1);
                }
                else
                {
                    _grafcetActions.UpdateTransitionLocation(GrafcetElement, Row, -1);
                }
            }
        }

        /// <summary>
        /// Updates the column of the transition.
        /// </summary>
        /// <param name="priority">The priority.</param>
        protected override void UpdateTransitionColumn(PortPriorityEnum priority)
        {
            // Nothing moves unless StepAlignment is set. NoLoopPort is tested before LoopPort, so
            // when both flags are set only the NoLoopPort branch runs.
            if ((priority & PortPriorityEnum.StepAlignment) == PortPriorityEnum.StepAlignment)
            {
                if ((priority & PortPriorityEnum.NoLoopPort) == PortPriorityEnum.NoLoopPort)
                {
                    // Counter-sustention
                    if ((GrafcetElement.To is GrafcetNodeStep) && (GrafcetElement.From is GrafcetNodeStep) &&
                        (((GrafcetNodeStep)GrafcetElement.To).Row > this.GrafcetElement.Row))
                    {
                        // A forward link: a transition in row 3 whose target step is in row 5
                        // takes the target step's column.
                        _grafcetActions.UpdateTransitionLocation(GrafcetElement, Row, ((GrafcetNodeStep)GrafcetElement.To).Column);
                    }
                }
                else if ((priority & PortPriorityEnum.LoopPort) == PortPriorityEnum.LoopPort)
                {
                    // Counter-sustention
                    if ((GrafcetElement.To is GrafcetNodeStep) && (GrafcetElement.From is GrafcetNodeStep) &&
                        (((GrafcetNodeStep)GrafcetElement.To).Row <= this.GrafcetElement.Row))
                    {
                        // A backward link: a target step in row 1, at or above row 3, forms a
                        // loop, so the transition follows the source step's column instead.
                        _grafcetActions.UpdateTransitionLocation(GrafcetElement, Row, ((GrafcetNodeStep)GrafcetElement.From).Column);
                    }
                }
            }
            else
            {
                // Do nothing, transitions don't move
            }
        }

        protected override void ResetPortColumn()
        {
            // The port transition does not move
        }

        protected override void UpdatePortColumn(PortPriorityEnum priority)
        {
            // The port transition does not move
        }

        /// <summary>
        /// Takes apart every subscription the constructor and the collection handlers made. While
        /// these handlers stay attached, the transition, its rungs and their entities keep
        /// references to this view model.
        /// </summary>
        public override void UnsubscribeEvent()
        {
            // If GrafcetElement is null, nothing is detached.
            if (this.GrafcetElement != null)
            {
                // The controller is null during export or when the lookup found none, so it is
                // detached only when present.
                if (_pouController != null)
                {
                    _pouController.PropertyChanged -= PouControllerOnPropertyChanged;
                }

                GrafcetElement.PropertyChanged -= OnGrafcetTransitionPropertyChanged;
                GrafcetElement.TransitionPou.RungEntities.CollectionChanged -= OnRungEntitiesCollectionChanged;
                GrafcetElement.TransitionPou.RungEntities.CollectionCleared -= OnRungEntitiesCollectionCleared;

                // Only rungs still in the list are walked. Rungs removed earlier were detached by
                // the rung-list handlers when they left.
                foreach (RungEntity rung in GrafcetElement.TransitionPou.RungEntities)
                {
                    rung.InstructionLines.CollectionChanged -= OnInstructionLinesCollectionChanged;
                    rung.InstructionLines.CollectionCleared -= OnInstructionLinesCollectionCleared;

                    rung.LadderElements.CollectionChanged -= LadderElementsOnCollectionChanged;
                    rung.LadderElements.CollectionCleared -= LadderElementsOnCollectionCleared;

                    foreach (InstructionLineEntity instructionLine in rung.InstructionLines)
                    {
                        instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
                    }

                    foreach (LadderEntity ladderEntity in rung.LadderElements)
                    {
                        ladderEntity.PropertyChanged -= LadderEntityOnPropertyChanged;
                    }
                }
            }
        }

        #endregion
    }
}
