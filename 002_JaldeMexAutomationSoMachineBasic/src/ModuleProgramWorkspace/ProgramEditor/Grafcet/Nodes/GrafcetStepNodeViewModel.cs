/*
 * Presents one Grafcet step on the editor canvas. It wraps a GrafcetNodeStep and mirrors the
 * step's row, column, initial-step flag and step number into bindable properties, and keeps its
 * single input and output port, and the link leaving the output port, in line with the model. The
 * constructor hooks change events on the step, its step POU, that POU's rungs and their
 * instruction lines, and, unless the attached view is exporting, on the POU's controller.
 * UnsubscribeEvent removes the same handlers and should run before the view model is discarded.
 * Step number edits are pushed to the Grafcet controller and revalidated, and the IDataErrorInfo
 * indexer reports whether the typed number parses, is already in use or lies outside the PLC's
 * Grafcet range.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Project;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes
{

    /// <summary>
    /// This class defines the Grafcet Step View model
    /// </summary>
    public class GrafcetStepNodeViewModel : GrafcetNodeViewModel, IGrafcetSingleInputPort, IGrafcetSingleOutputPort, IDataErrorInfo
    {
        #region Fields
        /// <summary>
        /// The Grafcet input port view model
        /// </summary>
        private readonly GrafcetPortViewModel _grafcetInputPortViewModel;
        /// <summary>
        /// The Grafcet output port view model
        /// </summary>
        private readonly GrafcetPortViewModel _grafcetOutputPortViewModel;
        /// <summary>
        /// The requested Step number
        /// </summary>
        private string _stepNumber;
        /// <summary>
        /// Flag indicating if Grafcet element is an initial step or not
        /// </summary>
        private bool _isInitialStep;
        /// <summary>
        /// Base object associated to Grafcet Step
        /// </summary>
        private BasePlcObject _baseObject;
        /// <summary>
        /// The validation service
        /// </summary>
        private readonly IValidationService _validationService;
        /// <summary>
        /// Controller associated to this view model
        /// </summary>
        private readonly StepPouController _pouController;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Grafcet element
        /// </summary>
        public new GrafcetNodeStep GrafcetElement
        {
            get
            {
                // Casts the base class field; the cast holds because the constructor hands a
                // GrafcetNodeStep to the base constructor.
                return (GrafcetNodeStep) _grafcetElement;
            }
        }

        /// <summary>
        /// Gets the Grafcet Step input port view model
        /// </summary>
        public GrafcetPortViewModel GrafcetInputPortViewModel
        {
            get
            {
                return _grafcetInputPortViewModel;
            }
        }

        /// <summary>
        /// Gets the Grafcet Step output port view model
        /// </summary>
        public GrafcetPortViewModel GrafcetOutputPortViewModel
        {
            get
            {
                return _grafcetOutputPortViewModel;
            }
        }

        /// <summary>
        /// Gets/Sets the step number as text, so the editor can hold input that does not parse; the
        /// indexer below then reports it as invalid.
        /// </summary>
        public string StepNumber
        {
            get
            {
                return _stepNumber;
            }

            set
            {
                // Compared as strings, so "5" and "05" count as a change even though both parse to
                // 5.
                if (_stepNumber != value)
                {
                    string oldValue = _stepNumber;
                    _stepNumber = value;
                    RaisePropertyChanged("StepNumber", oldValue, value);

                    int stepNumberValue;
                    // Only parseable text reaches the controller. Text such as "abc" is kept and
                    // displayed, but the model keeps its previous number.
                    if (int.TryParse(value, out stepNumberValue))
                    {
                        Presenter.GrafcetController.ChangeStepNumber(GrafcetElement, stepNumberValue);
                    }

                    // Validation runs whether or not the parse succeeded, so the error state
                    // refreshes for invalid text as well.
                    Presenter.GrafcetController.ValidateGrafcetController();
                    // The presenter's consistency check runs after the controller validation on
                    // every accepted change.
                    Presenter.ValidateStepNumberConsistency();
                }
            }
        }

        /// <summary>
        /// Gets/Sets the flag indicating if Grafcet Step is an initial step or not
        /// </summary>
        public bool IsInitialStep
        {
            get
            {
                return _isInitialStep;
            }
            set
            {
                // Only changes the view model. Changes made to the model arrive through
                // GrafcetStepOnPropertyChanged, which sets this property.
                if (value != _isInitialStep)
                {
                    bool oldValue = _isInitialStep;
                    _isInitialStep = value;
                    RaisePropertyChanged("IsInitialStep", oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets/Sets the base object associated to Grafcet Step
        /// </summary>
        public BasePlcObject BaseObject
        {
            get { return _baseObject; }
            set
            {
                if (_baseObject != value)
                {
                    // Moves the subscription from the old object to the new one. Only the current
                    // base object can then trigger validation, and an object dropped after a
                    // renumbering stops calling back.
                    if (_baseObject != null)
                        _baseObject.PropertyChanged -= OnGrafcetStepPropertyChanged;

                    var oldValue = _baseObject;
                    _baseObject = value;
                    if (_baseObject != null)
                        _baseObject.PropertyChanged += OnGrafcetStepPropertyChanged;

                    RaisePropertyChanged("BaseObject", oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets the message level of the associated controller
        /// </summary>
        public MessageLevel StepPouStatus
        {
            get
            {
                // Without a controller (the export case) or without any rungs the status is
                // Warning; otherwise it is the controller's own PouStatus.
                if (_pouController != null)
                {
                    if (!_pouController.Rungs.Any())
                    {
                        return MessageLevel.Warning;
                    }
                    return _pouController.PouStatus;
                }
                return MessageLevel.Warning;
            }
        }

        /// <summary>
        /// Gets whether the step's POU has no rungs. Returns false when there is no controller, so
        /// in export mode a node is not reported as empty even though StepPouStatus is Warning.
        /// </summary>
        public bool IsPouEmpty
        {
            get
            {
                if (_pouController != null)
                    return !_pouController.Rungs.Any();
                else
                    return false;
            }
        }

        #endregion Properties

        #region Constructor
        /// <summary>
        /// Initializes a new GrafcetStepNodeViewModel instance
        /// </summary>
        /// <param name="grafcetActions">The Grafcet actions</param>
        /// <param name="grafcetStep">The Grafcet element to attach in the view model</param>
        /// <param name="presenter">The Grafcet presenter</param>
        public GrafcetStepNodeViewModel(IGrafcetActions grafcetActions, GrafcetNodeStep grafcetStep, GrafcetPresenter presenter)
            : base(grafcetStep, grafcetActions, presenter, 80, 200)
        {

            // Resolved once from the service locator when the view model is created.
            _validationService = ServiceLocator.Current.GetInstance<IValidationService>();
            GrafcetElement.PropertyChanged += GrafcetStepOnPropertyChanged;
            GrafcetElement.StepIlLadderPou.PropertyChanged += GrafcetPouOnPropertyChanged;
            // The condition reduces to "no attached view, or the attached view is not exporting".
            // During export _pouController stays null, and StepPouStatus, IsPouEmpty and
            // UnsubscribeEvent all check for that.
            if (presenter.GrafcetController.AttachedGrafcetView == null || presenter.GrafcetController.AttachedGrafcetView != null && !presenter.GrafcetController.AttachedGrafcetView.DoExport)
            {
                var programWorkspaceController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
                // The cast expects the controller registered for this POU id to be a
                // StepPouController; any other type throws InvalidCastException here.
                _pouController = (StepPouController)programWorkspaceController.GetPouController(GrafcetElement.StepIlLadderPou.Id);
                _pouController.PropertyChanged += PouControllerOnPropertyChanged;
                // Rung additions and removals can change whether the POU is empty, so IsPouEmpty
                // is refreshed from this event.
                _pouController.Rungs.CollectionChanged += RungsOnCollectionChanged;
            }            
            // Both ports take this node as owner; they must exist before any link is created
            // through OnCreateLinksRequested.
            _grafcetInputPortViewModel = new GrafcetPortViewModel(this);
            _grafcetOutputPortViewModel = new GrafcetPortViewModel(this);

            // Subscribes through the field rather than the BaseObject property, so no BaseObject
            // change notification is raised during construction.
            _baseObject = GrafcetHelper.GetStep(grafcetStep.StepIlLadderPou.StepNumber);
            if (_baseObject != null)
                _baseObject.PropertyChanged += OnGrafcetStepPropertyChanged;

            // Assigning through the property runs the setter. Because _stepNumber starts as null
            // the values always differ: for step number 3 the text "3" is stored,
            // ChangeStepNumber(element, 3) is called and both validations run. This relies on
            // Presenter already being set by the base constructor.
            StepNumber = GrafcetElement.StepIlLadderPou.StepNumber.ToString(CultureInfo.InvariantCulture);
            Row = grafcetStep.Row;
            Column = grafcetStep.Column;
            // Set on the field directly, so no IsInitialStep notification is raised during
            // construction.
            _isInitialStep = grafcetStep.IsInitialStep;

            // Nested subscriptions: the POU's rung list, each rung's instruction lines and each
            // line. The collection handlers below keep these in step as rungs and lines are added,
            // removed or cleared.
            GrafcetElement.StepIlLadderPou.RungEntities.CollectionChanged += OnRungEntitiesCollectionChanged;
            GrafcetElement.StepIlLadderPou.RungEntities.CollectionCleared += OnRungEntitiesCollectionCleared;
            foreach (var rungEntity in GrafcetElement.StepIlLadderPou.RungEntities)
            {
                rungEntity.InstructionLines.CollectionChanged += OnInstructionLinesCollectionChanged;
                rungEntity.InstructionLines.CollectionCleared += OnInstructionLinesCollectionCleared;
                foreach (var instructionLine in rungEntity.InstructionLines)
                {
                    instructionLine.PropertyChanged += OnInstructionPropertyChanged;
                }
            }
           
            // Null old and new values only ask bindings to re-read the computed properties, now
            // that the controller subscriptions exist.
            RaisePropertyChanged("StepPouStatus", null, null);
            RaisePropertyChanged("IsPouEmpty", null, null);
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Handles any Grafcet Step PropertyChanged events
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The PropertyChanged event data</param>
        private void GrafcetStepOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var grafcetStep = sender as GrafcetNodeStep;
            if (grafcetStep != null)
            {
                // Copies both coordinates, then refreshes the neighbours' ports so they take the
                // new column, and then recomputes Location.
                if (e.PropertyName.Equals("Row") || e.PropertyName.Equals("Column"))
                {
                    this.Row = grafcetStep.Row;
                    this.Column = grafcetStep.Column;
                    UpdateLinks();
                    OnUpdateLayoutRequested();
                }
                else if (e.PropertyName.Equals("IsInitialStep"))
                {
                    this.IsInitialStep = grafcetStep.IsInitialStep;
                }
                else if (e.PropertyName.Equals("To"))
                {
                    // The outgoing link is removed on every change of To and is rebuilt only when
                    // a target exists, so setting To to null just disconnects the step.
                    _grafcetActions.RemoveLink(_grafcetOutputPortViewModel);
                    if (grafcetStep.To != null)
                    {
                        CreateLink();
                    }
                }
                else if (e.PropertyName.Equals("From"))
                {
                    // This node only builds links from its own output port, so a change of the
                    // predecessor only refreshes port parents and columns.
                    UpdateLinks();
                }
            }
        }
        /// <summary>
        /// Handles the pou controller message level change events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PouControllerOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only PouStatus changes affect StepPouStatus; other controller properties are
            // ignored.
            if (e.PropertyName.Equals("PouStatus"))
            {
                RaisePropertyChanged("StepPouStatus", null, null);
            }
        }
        
        /// <summary>
        /// Raises IsPouEmpty on any change to the controller's rungs, since an add, remove or reset
        /// can change emptiness.
        /// </summary>
        private void RungsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            RaisePropertyChanged("IsPouEmpty", null, null);
        }

        /// <summary>
        /// Handles any PropertyChanged events from an associated pou
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The PropertyChanged event data</param>
        private void GrafcetPouOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var stepPou = sender as GrafcetStepPou;
            if (stepPou != null)
            {
                if (e.PropertyName.Equals("StepNumber"))
                {
                    // Writing the text re-enters the StepNumber setter, which passes the same
                    // number back to the controller and revalidates. The base object is then
                    // swapped for the one matching the new number, moving the Defined subscription
                    // with it.
                    this.StepNumber = stepPou.StepNumber.ToString(CultureInfo.InvariantCulture);
                    this.BaseObject = GrafcetHelper.GetStep(stepPou.StepNumber);
                }
            }
        }

        /// <summary>
        /// Handles any PropertyChanged events from an associated base object
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The PropertyChanged event data</param>
        private void OnGrafcetStepPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The base object is typed as BasePlcObject, so only GrafcetStep senders are handled,
            // and only their Defined changes trigger a revalidation of the Grafcet.
            var grafcetStep = sender as GrafcetStep;
            if (grafcetStep != null)
            {
                if (e.PropertyName.Equals("Defined"))
                {
                    Presenter.GrafcetController.ValidateGrafcetController();
                }
            }
        }

        /// <summary>
        /// Handles any CollectionChanged event from RungEntities property
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The CollectionChanged event data</param>
        private void OnRungEntitiesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Detaches from removed rungs before attaching to added ones. A Replace event carries
            // both lists, so both branches can run for one event.
            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    RungEntity rungEntity = item as RungEntity;
                    if (rungEntity != null)
                    {
                        // A removed rung stays reachable elsewhere, so each of its lines is
                        // unhooked individually to stop it calling into this view model.
                        foreach (InstructionLineEntity instructionLine in rungEntity.InstructionLines)
                        {
                            instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
                        }
                        rungEntity.InstructionLines.CollectionChanged -= OnInstructionLinesCollectionChanged;
                        rungEntity.InstructionLines.CollectionCleared -= OnInstructionLinesCollectionCleared;
                    }
                }
            }
            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    RungEntity rungEntity = item as RungEntity;
                    if (rungEntity != null)
                    {
                        rungEntity.InstructionLines.CollectionChanged += OnInstructionLinesCollectionChanged;
                        rungEntity.InstructionLines.CollectionCleared += OnInstructionLinesCollectionCleared;
                        foreach (InstructionLineEntity instructionLine in rungEntity.InstructionLines)
                        {
                            instructionLine.PropertyChanged += OnInstructionPropertyChanged;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles any CollectionCleared event from RungEntities property
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The NotifyCollectionClearedEventArgs event data</param>
        private void OnRungEntitiesCollectionCleared(object sender, NotifyCollectionClearedEventArgs<RungEntity> e)
        {
            // The cleared event lists the removed rungs, which a standard Reset notification does
            // not, so their handlers can still be detached here.
            foreach (RungEntity rungEntity in e.ClearedItems)
            {
                foreach (InstructionLineEntity instructionLine in rungEntity.InstructionLines)
                {
                    instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
                }
                rungEntity.InstructionLines.CollectionChanged -= OnInstructionLinesCollectionChanged;
                rungEntity.InstructionLines.CollectionCleared -= OnInstructionLinesCollectionCleared;
            }
        }

        /// <summary>
        /// Handles any CollectionChanged event from InstructionLines property
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The CollectionChanged event data</param>
        private void OnInstructionLinesCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Same detach-then-attach pattern as for rungs, applied to the lines of one rung.
            if (e.OldItems != null)
            {
                foreach (object item in e.OldItems)
                {
                    InstructionLineEntity instructionLine = item as InstructionLineEntity;
                    if (instructionLine != null)
                    {
                        instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
                    }
                }
            }
            if (e.NewItems != null)
            {
                foreach (object item in e.NewItems)
                {
                    InstructionLineEntity instructionLine = item as InstructionLineEntity;
                    if (instructionLine != null)
                    {
                        instructionLine.PropertyChanged += OnInstructionPropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Handles any CollectionCleared event from InstructionLines property
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The NotifyCollectionClearedEventArgs event data</param>
        private void OnInstructionLinesCollectionCleared(object sender, NotifyCollectionClearedEventArgs<InstructionLineEntity> e)
        {
            // Unhooks every line removed by a clear of one rung's instruction lines.
            foreach (InstructionLineEntity instructionLine in e.ClearedItems)
            {
                instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
            }
        }

        /// <summary>
        /// Handles any PropertyChanged event from Instruction
        /// </summary>
        /// <param name="sender">The event sender</param>
        /// <param name="e">The PropertyChanged event data</param>
        private void OnInstructionPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        #endregion Helpers

        #region Methods

        /// <summary>
        /// Updates the links
        /// </summary>
        private void UpdateLinks()
        {
            // The returned ports are discarded. The calls only set the neighbours' port parents
            // and columns to this node and its current column.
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
        /// Creates a new link
        /// </summary>
        private void CreateLink()
        {
            // Assumes To is not null; both callers check it first. The output port takes the
            // target input port's column so the two ends of the link line up before the link is
            // added.
            GrafcetPortViewModel inputPortViewModel = _grafcetActions.GetViewModel(GrafcetElement.To).GetInputPortViewModel(this, GrafcetElement.Column, true);
            _grafcetOutputPortViewModel.Column = inputPortViewModel.Column;
            _grafcetActions.AddLink(_grafcetOutputPortViewModel, inputPortViewModel);
        }

        /// <summary>
        /// Validation step number
        /// </summary>
        public void ValidateStepNumber()
        {                       
            // Raises the change with unchanged old and new values, so bindings re-query the
            // indexer and redisplay the error without changing the number.
            RaisePropertyChanged("StepNumber", _stepNumber, _stepNumber);            
        }

        /// <summary>
        /// Internal. Unsuscribes and frees view model.
        /// </summary>
        public override void UnsubscribeEvent()
        {
            if (GrafcetElement != null)
            {
                // Detaches from the current BaseObject only; earlier base objects were already
                // detached by the BaseObject setter.
                if (BaseObject != null)
                    BaseObject.PropertyChanged -= OnGrafcetStepPropertyChanged;

                // The controller is null when the view model was built during export, so there is
                // nothing to detach.
                if (_pouController!= null)
                {
                    _pouController.PropertyChanged -= PouControllerOnPropertyChanged;
                    _pouController.Rungs.CollectionChanged -= RungsOnCollectionChanged;
                }

                GrafcetElement.PropertyChanged -= GrafcetStepOnPropertyChanged;
                GrafcetElement.StepIlLadderPou.PropertyChanged -= GrafcetPouOnPropertyChanged;


                GrafcetElement.StepIlLadderPou.RungEntities.CollectionChanged -= OnRungEntitiesCollectionChanged;
                GrafcetElement.StepIlLadderPou.RungEntities.CollectionCleared -= OnRungEntitiesCollectionCleared;
                // Walks the same tree the constructor hooked, so every rung and line subscription
                // added since then is removed as well.
                foreach (RungEntity rungEntity in GrafcetElement.StepIlLadderPou.RungEntities)
                {
                    rungEntity.InstructionLines.CollectionChanged -= OnInstructionLinesCollectionChanged;
                    rungEntity.InstructionLines.CollectionCleared -= OnInstructionLinesCollectionCleared;
                    foreach (InstructionLineEntity instructionLine in rungEntity.InstructionLines)
                    {
                        instructionLine.PropertyChanged -= OnInstructionPropertyChanged;
                    }
                }
            }
        }

        /// <summary>
        /// Handle when location is updated
        /// </summary>
        public override void OnUpdateLayoutRequested()
        {
            // Places the node one cell past its grid index, with a 50-unit margin. With a cell
            // size of 100, column 0 and row 2 give (150, 350).
            Location = new Point(50 + (GrafcetElement.Column + 1) * GrafcetHelper.CellSize, 50 + (GrafcetElement.Row + 1) * GrafcetHelper.CellSize);
        }

        /// <summary>
        /// Handle when the links need to be created
        /// </summary>
        public override void OnCreateLinksRequested()
        {
            if (GrafcetElement.To != null)
            {
                CreateLink();
            }
        }

        /// <summary>
        /// Gets the input port view model
        /// </summary>
        /// <param name="sourceViewModel">The source view model of the link</param>
        /// <param name="column">The associated column</param>
        /// <param name="force">A value indicating if validation is forced</param>
        /// <returns>The requested IGrafcetPortViewModel instance</returns>
        public override GrafcetPortViewModel GetInputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            // The column and force arguments are ignored. The port's parent becomes the requesting
            // node, and its column always follows this step's own column.
            GrafcetInputPortViewModel.ParentElement = sourceViewModel;
            GrafcetInputPortViewModel.Column = GrafcetElement.Column;
            return GrafcetInputPortViewModel;
        }

        /// <summary>
        /// Gets the output port view model
        /// </summary>
        /// <param name="sourceViewModel">The source view model of the link</param>
        /// <param name="column">The associated column</param>
        /// <param name="force">A value indicating if validation is forced</param>
        /// <returns>The requested IGrafcetPortViewModel instance</returns>
        public override GrafcetPortViewModel GetOutputPortViewModel(GrafcetNodeViewModel sourceViewModel, int column, bool force)
        {
            // Same as the input port: the parent is set to the requester and the column follows
            // this step, whatever column is passed in.
            GrafcetOutputPortViewModel.ParentElement = sourceViewModel;
            GrafcetOutputPortViewModel.Column = GrafcetElement.Column;
            return GrafcetOutputPortViewModel;
        }
            
        /// <summary>
        /// Left empty, because this node's port columns are set from GrafcetElement.Column in the
        /// port getters above.
        /// </summary>
        protected override void ResetTransitionColumn()
        {
        }

        /// <summary>
        /// Left empty for the same reason; the priority value plays no part in placing a step's
        /// ports.
        /// </summary>
        protected override void UpdateTransitionColumn(PortPriorityEnum priority)
        {
        }

        /// <summary>
        /// Left empty, like the other column hooks of this node.
        /// </summary>
        protected override void ResetPortColumn()
        {
        }

        /// <summary>
        /// Left empty, like the other column hooks of this node.
        /// </summary>
        protected override void UpdatePortColumn(PortPriorityEnum priority)
        {
        }

        #endregion

        #region IDataErrorInfo implementation

        /// <summary>
        /// Validates only StepNumber, checking in this order: parse, the -1 value, duplicates,
        /// range. Unparseable text such as "abc" gets the invalid message. -1 returns no error
        /// without any project check. A number used by another step POU (this POU is passed in to
        /// be excluded) gets the already-defined message. A number the project rejects gets the
        /// out-of-range message, which quotes the CPU's GrafcetBitsMax.
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                if (columnName.Equals("StepNumber"))
                {
                    int stepValue;
                    if (int.TryParse(_stepNumber, out stepValue))
                    {
                        if (stepValue == -1)
                        {
                            return string.Empty;
                        }
                        if (ProjectDescriptorUtils.IsExistingGrafcetStep(Presenter.GrafcetController.CurrentProject, stepValue, GrafcetElement.StepIlLadderPou))
                        {
                            return string.Format(LocalizationResources.GrafcetStepAlreadyDefined, stepValue);
                        }
                        if (!ProjectDescriptorUtils.IsValidGrafcetStep(Presenter.GrafcetController.CurrentProject, stepValue))
                        {
                            return string.Format(LocalizationResources.GrafcetStepOutOfRange, stepValue, Presenter.GrafcetController.CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.GrafcetBitsMax);
                        }
                        return string.Empty;
                    }

                    return string.Format(LocalizationResources.GrafcetStepInvalid, _stepNumber);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the StepNumber error, so the object-level error always matches the error shown
        /// on the field.
        /// </summary>
        public string Error
        {
            get
            {
                return this["StepNumber"];
            }
        }

        #endregion
    }
}
