/*
 * Presents a grafcet chart as a GoXam graph model. It builds one node view model for each grafcet
 * element of the controller's POU, plus a cell node, and keeps them in the Nodes and Links
 * collections that are bound to the diagram. Changes come in from the POU's element collection,
 * from replacement of the POU's Elements property, and from the controller's validation and
 * element-controller events. Each change becomes node creation or removal, link creation, and
 * staged layout requests. User actions go out through cached relay commands and link insertion,
 * which call into the GrafcetController, while a dictionary from element Id to node view model is
 * shared by all these paths and must stay in step with Nodes. The deletion preview runs removals
 * on a cloned POU and only flags the affected nodes and links as ghosts.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Entities;
using System.Collections.Specialized;
using System.Drawing;
using DevExpress.XtraPrinting.Native;
using Microsoft.Practices.ServiceLocation;
using Northwoods.GoXam.Model;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Port;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Tools;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet
{
    /// <summary>
    /// Node keys and port keys are strings. Elsewhere in this class a link's From and To are
    /// compared with element Guid strings, and its FromPort with a port Guid string, so keys must
    /// keep that format. The presenter itself is handed to the node view models it creates.
    /// </summary>
    public class GrafcetPresenter : GraphLinksModel<GrafcetNodeViewModel, string, string, GrafcetLinkViewModel>, IReleaseEvent, IGrafcetActions, INotifyPropertyChanged
    {
        /// <summary>
        /// Owner of the POU being edited; every edit command and every link insertion ends in a
        /// call to it. It is readonly, so a presenter stays bound to one controller for its life,
        /// even when the POU's Elements property is replaced.
        /// </summary>
        private readonly GrafcetController _grafcetController;
        /// <summary>
        /// The element collection whose CollectionChanged is currently subscribed; it is swapped
        /// when the POU's Elements property is replaced, so the handler can be detached from the
        /// old collection first.
        /// </summary>
        private ObservableCollection<IGrafcetElement> _grafcetElements;
        /// <summary>
        /// May be null while no editor view is attached. Commands that read the selection or depend
        /// on a context menu position report CanExecute false in that case, so their Execute
        /// lambdas are not reached through the command.
        /// </summary>
        private IGrafcetEditorView _view;
        /// <summary>
        /// Created on first access of the GrafcetCommandHandler property and reused afterwards.
        /// </summary>
        private GrafcetCommandHandler _grafcetCommandHandler;

        /// <summary>
        /// Bound as NodesSource while a view is attached; holds the cell node in addition to one
        /// entry per POU element.
        /// </summary>
        private readonly ObservableCollection<GrafcetNodeViewModel> _nodes;
        private readonly ObservableCollection<GrafcetLinkViewModel> _links;
        /// <summary>
        /// Index from grafcet element Id to its node view model. CreateNodeViewModel and
        /// RemoveNodeViewModel update it together with _nodes; the layout passes read it with the
        /// indexer, which throws for an Id that has no entry.
        /// </summary>
        private readonly Dictionary<Guid, GrafcetNodeViewModel> _viewModelNodesByElementId;

        /// <summary>
        /// Guards _canUpdateLayoutStates in the stack and unstack methods.
        /// </summary>
        private readonly object _locker;

        /// <summary>
        /// Backing fields for CurrentRow and CurrentColumn, set from mouse moves in grid units
        /// computed by GrafcetHelper.
        /// </summary>
        private int _currentRow;
        private int _currentColumn;

        // Holds a row and column when the context menu opens when it is raised from the graphics
        // This could be improve to encapsulate all at this level. But the context menu is still in .XAML :(
        public int RowAtContextMenuOpening { get; set; }
        public int ColumnAtContextMenuOpening { get; set; }

        #region Interface

        public GrafcetController GrafcetController
        {
            get { return _grafcetController; }
        }

        /// <summary>
        /// Indent bound observable collection with view.
        /// </summary>
        public ObservableCollection<GrafcetNodeViewModel> Nodes
        {
            get { return _nodes; }
        }
        /// <summary>
        /// Indent bound observable collection with view.
        /// </summary>
        public ObservableCollection<GrafcetLinkViewModel> Links
        {
            get { return _links; }
        }
        /// <summary>
        /// Useful to easily force the update of the selected cell
        /// </summary>
        public GrafcetCellNodeViewModel CellSelectionNodeViewModel
        {
            // Scans Nodes for the cell node on each call; returns null when no cell node is
            // present, for example between clearing the nodes on a Reset and recreating the cell.
            get { return _nodes.FirstOrDefault(n => n.GrafcetElementType == GrafcetElementType.Cell) as GrafcetCellNodeViewModel; }
        }

        /// <summary>
        /// Both lists are fresh snapshots, so callers may add to or remove from Links while
        /// iterating them.
        /// </summary>
        public List<GrafcetLinkViewModel> RealLinks { get { return _links.Where(l => !l.IsInternalLink).ToList(); } }
        public List<GrafcetLinkViewModel> InternalLinks { get { return _links.Where(l => l.IsInternalLink).ToList(); } }

        public GrafcetCommandHandler GrafcetCommandHandler
        {
            get { return _grafcetCommandHandler ?? (_grafcetCommandHandler = new GrafcetCommandHandler(this)); }
        }

        #endregion // Interface

        #region public properties

        /// <summary>
        /// Current row of the user's mouse
        /// </summary>
        public int CurrentRow
        {
            get { return _currentRow; }
            set
            {
                // Raises PropertyChanged only on a real change, so mouse moves inside the same
                // grid cell do not notify bindings.
                if (_currentRow != value)
                {
                    _currentRow = value;
                    OnPropertyChanged("CurrentRow");
                }
            }
        }

        /// <summary>
        /// Current column of the user's mouse
        /// </summary>
        public int CurrentColumn
        {
            get { return _currentColumn; }
            set
            {
                if (_currentColumn != value)
                {
                    _currentColumn = value;
                    OnPropertyChanged("CurrentColumn");
                }
            }
        }

        /// <summary>
        /// The number of used steps (steps with their property Defined)
        /// </summary>
        public int UsedStepsNumber { get { return SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.GrafcetSteps.Count(e => e.Defined); } }

        /// <summary>
        /// The number of allocated steps (max index of the allocated steps + 1)
        /// </summary>
        public int AllocatedStepsNumber
        {
            get
            {
                // Example: allocated steps with indexes 0, 3 and 5 give 6, the highest index plus
                // one, not the count 3. With no allocated step the result is 0, which avoids
                // calling Max on an empty sequence.
                IEnumerable<GrafcetStep> steps = SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.GrafcetSteps.Where(e => e.IsAllocated);
                return steps.Any() ? steps.Max(e => e.Index) + 1 : 0;
            }
        }

        /// <summary>
        /// The number of steps that are defined in the Global variable list
        /// </summary>
        public int TotalStepsNumber { get { return SoMachineBasicContext.Instance.CurrentProject.SoftwareConfiguration.GrafcetSteps.Count; } }

        /// <summary>
        /// Whether all steps (defined in the Global variable list) are used (Defined property)
        /// </summary>
        public bool AllStepsUsed { get { return UsedStepsNumber == TotalStepsNumber; } }

        #region Menu items

        /// <summary>
        /// The lambdas read RowAtContextMenuOpening and ColumnAtContextMenuOpening when they run,
        /// not when the command is created, so the position stored at the latest context menu
        /// opening is used. CanExecute checks edit permission and an attached view before asking
        /// the controller.
        /// </summary>
        public ICommand AddStepCommand
        {
            get
            {
                // The action is located in the presenter and not in a dedicated GrafcetCommandHandler.cs.
                // The reason is simple, we already have a pointer on this object and the column/row are already there.
                // Put it in the GCH would require either to create the GrafcetController or to passe it to execute/canExecute method.
                return _addStepCommand ??
                       (_addStepCommand = new RelayCommand(() => _grafcetController.AddStep(RowAtContextMenuOpening, ColumnAtContextMenuOpening),
                                                            () => _grafcetController.ApplicationContext.CanEditConfiguration && _view != null && _grafcetController.CanAddStep(RowAtContextMenuOpening, ColumnAtContextMenuOpening)));
            }
        }

        /// <summary>
        /// Execute passes only the GrafcetNodeStep elements of the copied selection; CanExecute
        /// enables the command as soon as at least one selected element has the Step type.
        /// </summary>
        public ICommand SetOrUnsetInitStepCommand
        {
            get
            {
                // We copy the selected elements to avoid a WPF exception (can't modify selection while the
                // binding is still active (at least, at this time).
                return _setOrUnsetInitStepCommand ??
                       (_setOrUnsetInitStepCommand = new RelayCommand(() => _grafcetController.SetOrUnsetInitSteps(_view.GetSelectedElements().OfType<GrafcetNodeStep>().ToList()),
                                                                       () => _grafcetController.ApplicationContext.CanEditConfiguration && _view != null &&
                                                                             _view.GetSelectedElements().Any(e => e.ElementType == GrafcetElementType.Step)));
            }
        }

        /// <summary>
        /// The navigate, copy, replace and step insertion commands leave both execution and
        /// enablement entirely to the controller, with no view or edit-permission check in this
        /// class.
        /// </summary>
        public ICommand NavigateToObjectCommand
        {
            get
            {
                return _navigateToObjectCommand ??
                       (_navigateToObjectCommand = new RelayCommand(() => _grafcetController.NavigateToObjectCommandExecute(),
                                                                   () => _grafcetController.NavigateToObjectCommandCanExecute()));
            }
        }
        public ICommand CopyTransitionRungContentCommand
        {
            get
            {
                return _copyTransitionRungContentCommand ??
                       (_copyTransitionRungContentCommand = new RelayCommand(() => _grafcetController.CopyTransitionRungContentCommandExecute(),
                                                                              () => _grafcetController.CopyTransitionRungContentCommandCanExecute()));
            }
        }
        public ICommand ReplaceTransitionRungContentCommand
        {
            get
            {
                return _replaceTransitionRungContentCommand ??
                       (_replaceTransitionRungContentCommand = new RelayCommand(() => _grafcetController.ReplaceTransitionRungContentCommandExecute(),
                                                                                 () => _grafcetController.ReplaceTransitionRungContentCommandCanExecute()));
            }
        }
        /// <summary>
        /// The row and column insert and delete commands share one pattern: edit permission, then
        /// an attached view, then the controller's own check for the stored context menu position.
        /// The checks short-circuit in that order.
        /// </summary>
        public ICommand InsertColumnCommand
        {
            get
            {
                return _insertColumnCommand ??
                       (_insertColumnCommand = new RelayCommand(() => _grafcetController.InsertColumnCommandExecute(RowAtContextMenuOpening, ColumnAtContextMenuOpening),
                                                                 () => _grafcetController.ApplicationContext.CanEditConfiguration && _view != null &&
                                                                        _grafcetController.InsertColumnCommandCanExecute(RowAtContextMenuOpening, ColumnAtContextMenuOpening)));
            }
        }
        public ICommand InsertRowCommand
        {
            get
            {
                return _insertRowCommand ??
                       (_insertRowCommand = new RelayCommand(() => _grafcetController.InsertRowCommandExecute(RowAtContextMenuOpening, ColumnAtContextMenuOpening),
                                                              () => _grafcetController.ApplicationContext.CanEditConfiguration && _view != null &&
                                                                     _grafcetController.InsertRowCommandCanExecute(RowAtContextMenuOpening, ColumnAtContextMenuOpening)));
            }
        }
        public ICommand DeleteColumnCommand
        {
            get
            {
                return _deleteColumnCommand ??
                       (_deleteColumnCommand = new RelayCommand(() => _grafcetController.DeleteColumnCommandExecute(RowAtContextMenuOpening, ColumnAtContextMenuOpening),
                                                                 () => _grafcetController.ApplicationContext.CanEditConfiguration && _view != null &&
                                                                        _grafcetController.DeleteColumnCommandCanExecute(RowAtContextMenuOpening, ColumnAtContextMenuOpening)));
            }
        }
        public ICommand DeleteRowCommand
        {
            get
            {
                return _deleteRowCommand ??
                       (_deleteRowCommand = new RelayCommand(() => _grafcetController.DeleteRowCommandExecute(RowAtContextMenuOpening, ColumnAtContextMenuOpening),
                                                              () => _grafcetController.ApplicationContext.CanEditConfiguration && _view != null &&
                                                                     _grafcetController.DeleteRowCommandCanExecute(RowAtContextMenuOpening, ColumnAtContextMenuOpening)));
            }
        }
        public ICommand InsertStepAboveCommand
        {
            get { return _insertStepAboveCommand ?? (_insertStepAboveCommand = new RelayCommand(() => _grafcetController.InsertStepAboveCommandExecute(),
                                                                                                 () => _grafcetController.InsertStepAboveCommandCanExecute())); }
        }
        public ICommand InsertStepBellowCommand
        {
            get { return _insertStepBellowCommand ?? (_insertStepBellowCommand = new RelayCommand(() => _grafcetController.InsertStepBellowCommandExecute(),
                                                                                                   () => _grafcetController.InsertStepBellowCommandCanExecute())); }
        }

        #region  commands

        /// <summary>
        /// Backing fields for the lazily created commands, so every binding receives the same
        /// ICommand instance.
        /// </summary>
        private ICommand _addStepCommand;
        private ICommand _setOrUnsetInitStepCommand;
        private ICommand _navigateToObjectCommand;
        private ICommand _copyTransitionRungContentCommand;
        private ICommand _replaceTransitionRungContentCommand;
        private ICommand _insertColumnCommand;
        private ICommand _insertRowCommand;
        private ICommand _deleteColumnCommand;
        private ICommand _deleteRowCommand;
        private ICommand _insertStepAboveCommand;
        private ICommand _insertStepBellowCommand;

        #endregion  // commands
        #endregion // Menu items
        #endregion

        #region Constructors

        /// <summary>
        /// Chains to the private constructor first, so the collections, the Id dictionary and the
        /// GoXam source bindings exist before any element is turned into a node.
        /// </summary>
        public GrafcetPresenter(GrafcetController grafcetController, IGrafcetEditorView view)
            : this()
        {
            _view = view;
            _grafcetController = grafcetController;
            // The controller receives the view too; SetGrafcetEditorView keeps the two in step
            // later.
            _grafcetController.AttachedView = view;
            _grafcetController.ValidateChart += OnGrafcetControllerValidateChart;
            _grafcetController.GrafcetElementControllers.CollectionChanged += GrafcetElementControllersOnCollectionChanged;

            // The subscribed collection is kept so it can be detached if the POU's Elements
            // property is later replaced.
            _grafcetElements = _grafcetController.Pou.Elements;
            _locker = new object();
            // The layout-state stack starts with a single true entry, which
            // UnstackCannotUpdateLayout never removes.
            _canUpdateLayoutStates = new List<bool> { true };
            _grafcetController.Pou.PropertyChanged += OnPouPropertyChanged;
            _grafcetElements.CollectionChanged += OnGrafcetElementsCollectionChanged;
            if (_view != null)
                _view.MouseMoved += OnViewMouseMoved;

            // All nodes and links are built first, then the step nodes just created check their
            // step numbers.
            InitFromModel();
            ValidateStepNumberConsistency();
        }

        private GrafcetPresenter()
        {
            _nodes = new ObservableCollection<GrafcetNodeViewModel>();
            _links = new ObservableCollection<GrafcetLinkViewModel>();
            _viewModelNodesByElementId = new Dictionary<Guid, GrafcetNodeViewModel>();

            NodeKeyPath = "Key"; // Magic string pointing on the GrafcetNodeViewModel.Key property used in binding on the Northwoods view
            NodeCategoryPath = "Category"; // Magic string pointing on the GrafcetNodeViewModel.Category property used in binding on the Northwoods view
            // Nodes and Links are bound as the model's sources; SetGrafcetEditorView swaps them
            // for empty collections while no view is attached.
            NodesSource = _nodes;
            LinksSource = _links;
            Modifiable = true;

            // The model's own undo manager is switched off; VirtualizeDeletion works with the
            // ITransactionManager instead.
            HasUndoManager = false;
            UndoManager = null;
        }

        /// <summary>
        /// Returns the last entry of _links as the new link data, or null when Links is empty.
        /// Every element controller is validated after the controller has been asked to add the
        /// link.
        /// </summary>
        protected override GrafcetLinkViewModel InsertLink(GrafcetNodeViewModel fromdata, string fromparam, GrafcetNodeViewModel todata, string toparam)
        {
            // This override is needed because of the parameters but we don't need to use fromparam/toparam, we just use the viewModels.
            // This is done in InsertLink like things aren't centralized at one place.
            InsertLink(fromdata, todata, _grafcetController);
            _grafcetController.ValidateAllGrafcetController();
            return _links.LastOrDefault();
        }
        #endregion //Constructors

        #region UI update
        /// <summary>
        /// Set the grafcet editor view
        /// </summary>
        /// <param name="editorView"></param>
        public void SetGrafcetEditorView(IGrafcetEditorView editorView)
        {
            // The old view loses the sources through a swap to empty collections, so its diagram
            // drops the parts while _nodes and _links keep their contents for the next view.
            if (_view != null)
            {
                // Clear sources
                NodesSource = new ObservableCollection<GrafcetNodeViewModel>();
                LinksSource = new ObservableCollection<GrafcetLinkViewModel>();
                _view.MouseMoved -= OnViewMouseMoved;
            }
            _view = editorView;
            // With a null editorView the sources stay empty and no mouse handler is attached; the
            // controller is still given the null view.
            if (_view != null)
            {
                _view.MouseMoved += OnViewMouseMoved;
                NodesSource = _nodes;
                LinksSource = _links;
            }
            GrafcetController.AttachedView = editorView;
        }

        /// <summary>
        /// Throws on a null element; returns null for an element that has no node view model.
        /// </summary>
        public GrafcetNodeViewModel GetViewModel(IGrafcetElement element)
        {
            if (element == null)
                throw new ArgumentNullException("element");
            GrafcetNodeViewModel viewModel;
            return _viewModelNodesByElementId.TryGetValue(element.Id, out viewModel) ? viewModel : null;
        }

        /// <summary>
        /// Update transition's location after the transition was moved (this function is both called by the view model and on initialization)
        /// </summary>
        /// <param name="transition"></param>
        /// <param name="row"></param>
        /// <param name="column"></param>
        public void UpdateTransitionLocation(GrafcetTransition transition, int row, int column)
        {
            GrafcetController.UpdateTransitionLocation(transition, row, column);
        }

        /// <summary>
        /// Called after structural changes and on validation; each step node rechecks its own step
        /// number.
        /// </summary>
        public void ValidateStepNumberConsistency()
        {
            // Only step nodes are concerned
            foreach (GrafcetStepNodeViewModel stepView in _nodes.OfType<GrafcetStepNodeViewModel>())
                stepView.ValidateStepNumber();
        }

        /// <summary>
        /// Link data store the port key as the port Id's string, so FromPort is compared with
        /// fromPort.Id.ToString(). Only the first matching link is removed, after its event
        /// subscriptions are dropped; no match does nothing.
        /// </summary>
        public void RemoveLink(GrafcetPortViewModel fromPort)
        {
            if (fromPort == null)
                throw new ArgumentNullException("fromPort");

            GrafcetLinkViewModel port = _links.FirstOrDefault(p => p.FromPort.Equals(fromPort.Id.ToString()));
            if (port == null)
                return;

            port.UnsubscribeEvent();
            _links.Remove(port);
        }

        /// <summary>
        /// Force to redraw the node (like the heigt of the node "step/action") modify
        /// </summary>
        /// <param name="nodeToRedraw"></param>
        public void ForceRedraw(GrafcetNodeViewModel nodeToRedraw)
        {
            // A null node throws even without a view; with no view attached nothing is
            // invalidated.
            if (nodeToRedraw == null)
                throw new ArgumentNullException("nodeToRedraw");

            if (_view != null)
                _view.InvalidateNode(nodeToRedraw);
        }

        /// <summary>
        /// Find all the element reachable from the viewModelToStart that are of the same type as type
        /// </summary>
        public IList<T> FindElementsFrom<T>(GrafcetNodeViewModel viewModelToStart, GrafcetElementType typeToFind) where T : GrafcetNodeViewModel
        {
            // The search runs on the grafcet elements through GrafcetHelper. Elements without a
            // node view model are dropped, and each remaining view model is cast to T, which
            // throws if it is not a T.
            IGrafcetElement elementToStart = viewModelToStart.GrafcetElement;
            IList<IGrafcetElement> elementsFound = GrafcetHelper.FindElementsFrom(elementToStart, typeToFind, true);

            return elementsFound.Where(e => _viewModelNodesByElementId.ContainsKey(e.Id)).Select(e => _viewModelNodesByElementId[e.Id]).Cast<T>().ToList();
        }

        /// <summary>
        /// Find all the element reachable from the viewModelToStart that are of the same type as type
        /// </summary>
        public IList<T> FindElementsTo<T>(GrafcetNodeViewModel viewModelToStart, GrafcetElementType typeToFind) where T : GrafcetNodeViewModel
        {
            IGrafcetElement elementToStart = viewModelToStart.GrafcetElement;
            IList<IGrafcetElement> elementsFound = GrafcetHelper.FindElementsTo(elementToStart, typeToFind, true);
            return elementsFound.Where(e => _viewModelNodesByElementId.ContainsKey(e.Id)).Select(e => _viewModelNodesByElementId[e.Id]).Cast<T>().ToList();
        }

        /// <summary>
        /// Adds straight to Links, without the controller call and validation that InsertLink
        /// performs.
        /// </summary>
        public void AddLink(GrafcetPortViewModel from, GrafcetPortViewModel to)
        {
            _links.Add(new GrafcetLinkViewModel(from, to));
        }


        /// <summary>
        /// Update all the nodes that need to notify about a resize of a element.
        /// For example when a step is resize by an action, all the transitions and the links in the chart must notify
        /// </summary>
        public void RequestUpdate(GrafcetNodeViewModel instigationElement)
        {
            // Only a step triggers notifications: the transitions reachable after it and before it
            // are asked to update their layout. Any other element type, or a null argument, does
            // nothing.
            if (instigationElement == null)
                return;
            List<GrafcetNodeViewModel> notifiedNodes = new List<GrafcetNodeViewModel>();
            switch (instigationElement.GrafcetElementType)
            {
                case GrafcetElementType.Step:
                    notifiedNodes.AddRange(FindElementsFrom<GrafcetTransitionNodeViewModel>(instigationElement, GrafcetElementType.Transition));
                    notifiedNodes.AddRange(FindElementsTo<GrafcetTransitionNodeViewModel>(instigationElement, GrafcetElementType.Transition));
                    break;
            }

            foreach (var node in notifiedNodes)
            {
                node.OnUpdateLayoutRequested();
            }
        }
        /// <summary>
        /// Keeps the POU elements whose Id is in ids, ordered as transitions, then AndJunction and
        /// OrFork, then OrJunction and AndFork; steps and cells are not touched. Each Id is read
        /// with the dictionary indexer.
        /// </summary>
        public void UpdateTransitionPositioning(IEnumerable<Guid> ids)
        {
            List<IGrafcetElement> elementToUpdate = _grafcetController.Pou.Elements.Where(e => ids.Contains(e.Id)).ToList();
            List<IGrafcetElement> transitionsToUpdate = elementToUpdate.Where(e => e.ElementType == GrafcetElementType.Transition).ToList();
            List<IGrafcetElement> horizontalJunctionToUpdate = elementToUpdate.Where(e => e.ElementType == GrafcetElementType.AndJunction || e.ElementType == GrafcetElementType.OrFork).ToList();
            List<IGrafcetElement> verticalJunctionToUpdate = elementToUpdate.Where(e => e.ElementType == GrafcetElementType.OrJunction || e.ElementType == GrafcetElementType.AndFork).ToList();
            List<IGrafcetElement> attachedElementsToUpdate = transitionsToUpdate.Concat(horizontalJunctionToUpdate).Concat(verticalJunctionToUpdate).ToList();

            // First pass: every selected node resets its transition column before any node
            // computes a new one.
            GrafcetNodeViewModel elementToNodeViewModel;
            foreach (IGrafcetElement element in attachedElementsToUpdate)
            {
                elementToNodeViewModel = _viewModelNodesByElementId[element.Id];
                if (elementToNodeViewModel != null)
                    elementToNodeViewModel.OnResetTransitionColumnRequested();
            }
            {
                // Four passes follow, each over all selected nodes and each with one port flag and
                // one alignment flag: NoLoopPort|StepAlignment, NoLoopPort|MultiPortAlignment,
                // LoopPort|StepAlignment, then LoopPort|MultiPortAlignment. Every node finishes a
                // pass before the next pass starts.
                PortPriorityEnum priority = PortPriorityEnum.NoLoopPort;

                priority = priority | PortPriorityEnum.StepAlignment;
                foreach (IGrafcetElement element in attachedElementsToUpdate)
                {
                    GrafcetNodeViewModel viewModel = _viewModelNodesByElementId[element.Id];
                    if (viewModel != null)
                        viewModel.OnUpdateTransitionColumnRequested(priority);
                }
                // XOR clears the flag here only because it was set just before; applied to an
                // unset flag it would set it instead.
                priority = priority ^ PortPriorityEnum.StepAlignment; // remove

                priority = priority | PortPriorityEnum.MultiPortAlignment;
                foreach (IGrafcetElement element in attachedElementsToUpdate)
                {
                    GrafcetNodeViewModel viewModel = _viewModelNodesByElementId[element.Id];
                    if (viewModel != null)
                        viewModel.OnUpdateTransitionColumnRequested(priority);
                }
                priority = priority ^ PortPriorityEnum.MultiPortAlignment; // remove

                // Switches from non-loop ports to loop ports for the last two passes.
                priority = priority ^ PortPriorityEnum.NoLoopPort; // remove
                priority = priority | PortPriorityEnum.LoopPort;

                priority = priority | PortPriorityEnum.StepAlignment;
                foreach (IGrafcetElement element in attachedElementsToUpdate)
                {
                    GrafcetNodeViewModel viewModel = _viewModelNodesByElementId[element.Id];
                    if (viewModel != null)
                        viewModel.OnUpdateTransitionColumnRequested(priority);
                }
                priority = priority ^ PortPriorityEnum.StepAlignment;  // remove

                priority = priority | PortPriorityEnum.MultiPortAlignment;
                foreach (IGrafcetElement element in attachedElementsToUpdate)
                {
                    GrafcetNodeViewModel viewModel = _viewModelNodesByElementId[element.Id];
                    if (viewModel != null)
                        viewModel.OnUpdateTransitionColumnRequested(priority);
                }
                priority = priority ^ PortPriorityEnum.MultiPortAlignment; // remove
                priority = priority ^ PortPriorityEnum.LoopPort; // remove
            }
        }
        /// <summary>
        /// Same element selection and reset pass as UpdateTransitionPositioning, but for port
        /// columns and with only two passes, each carrying both alignment flags:
        /// NoLoopPort|StepAlignment|MultiPortAlignment, then
        /// LoopPort|StepAlignment|MultiPortAlignment.
        /// </summary>
        public void UpdatePortsPositioning(IEnumerable<Guid> ids)
        {
            List<IGrafcetElement> elementToUpdate = _grafcetController.Pou.Elements.Where(e => ids.Contains(e.Id)).ToList();
            List<IGrafcetElement> transitionsToUpdate = elementToUpdate.Where(e => e.ElementType == GrafcetElementType.Transition).ToList();
            List<IGrafcetElement> horizontalJunctionToUpdate = elementToUpdate.Where(e => e.ElementType == GrafcetElementType.AndJunction || e.ElementType == GrafcetElementType.OrFork).ToList();
            List<IGrafcetElement> verticalJunctionToUpdate = elementToUpdate.Where(e => e.ElementType == GrafcetElementType.OrJunction || e.ElementType == GrafcetElementType.AndFork).ToList();
            List<IGrafcetElement> attachedElementsToUpdate = transitionsToUpdate.Concat(horizontalJunctionToUpdate).Concat(verticalJunctionToUpdate).ToList();

            GrafcetNodeViewModel elementToNodeViewModel;
            foreach (IGrafcetElement element in attachedElementsToUpdate)
            {
                elementToNodeViewModel = _viewModelNodesByElementId[element.Id];
                if (elementToNodeViewModel != null)
                    elementToNodeViewModel.OnResetPortColumnRequested();
            }

            {
                PortPriorityEnum priority = PortPriorityEnum.NoLoopPort;

                priority = priority | PortPriorityEnum.StepAlignment;
                priority = priority | PortPriorityEnum.MultiPortAlignment;
                foreach (IGrafcetElement element in attachedElementsToUpdate)
                {
                    GrafcetNodeViewModel viewModel = _viewModelNodesByElementId[element.Id];
                    if (viewModel != null)
                        viewModel.OnUpdatePortColumnRequested(priority);
                }
                priority = priority ^ PortPriorityEnum.StepAlignment;
                priority = priority ^ PortPriorityEnum.MultiPortAlignment;

                priority = priority ^ PortPriorityEnum.NoLoopPort; // remove
                priority = priority | PortPriorityEnum.LoopPort;

                priority = priority | PortPriorityEnum.StepAlignment;
                priority = priority | PortPriorityEnum.MultiPortAlignment;
                foreach (IGrafcetElement element in attachedElementsToUpdate)
                {
                    GrafcetNodeViewModel viewModel = _viewModelNodesByElementId[element.Id];
                    if (viewModel != null)
                        viewModel.OnUpdatePortColumnRequested(priority);
                }
                priority = priority ^ PortPriorityEnum.StepAlignment;  // remove
                priority = priority ^ PortPriorityEnum.MultiPortAlignment;
                priority = priority ^ PortPriorityEnum.LoopPort; // remove
            }
        }

        /// <summary>
        /// Same element selection as the positioning methods; each selected transition or junction
        /// node is asked for a layout update, while steps are not included.
        /// </summary>
        public void UpdateLayout(IEnumerable<Guid> ids)
        {
            List<IGrafcetElement> elementToUpdate = _grafcetController.Pou.Elements.Where(e => ids.Contains(e.Id)).ToList();
            List<IGrafcetElement> transitionsToUpdate = elementToUpdate.Where(e => e.ElementType == GrafcetElementType.Transition).ToList();
            List<IGrafcetElement> horizontalJunctionToUpdate = elementToUpdate.Where(e => e.ElementType == GrafcetElementType.AndJunction || e.ElementType == GrafcetElementType.OrFork).ToList();
            List<IGrafcetElement> verticalJunctionToUpdate = elementToUpdate.Where(e => e.ElementType == GrafcetElementType.OrJunction || e.ElementType == GrafcetElementType.AndFork).ToList();
            List<IGrafcetElement> attachedElementsToUpdate = transitionsToUpdate.Concat(horizontalJunctionToUpdate).Concat(verticalJunctionToUpdate).ToList();

            foreach (IGrafcetElement element in attachedElementsToUpdate)
            {
                GrafcetNodeViewModel elementToNodeViewModel = _viewModelNodesByElementId[element.Id];
                if (elementToNodeViewModel != null)
                    elementToNodeViewModel.OnUpdateLayoutRequested();
            }
        }

        /// <summary>
        /// Each node with an internal link, other than operatorToExclude, is treated as a
        /// horizontal segment from its Location to Location.X + Width at the same Y. The method
        /// returns true as soon as one segment meets rectangle.
        /// </summary>
        public bool IsLinkIntersect(System.Drawing.Rectangle rectangle, GrafcetNodeViewModel operatorToExclude)
        {
            // Check for each operator
            foreach (GrafcetNodeWithInternalLinkViewModel nodeWithInternalLink in Nodes.Exclude(operatorToExclude).OfType<GrafcetNodeWithInternalLinkViewModel>())
            {
                if (nodeWithInternalLink.Location.LineIntersectsRect(new System.Windows.Point(nodeWithInternalLink.Location.X + nodeWithInternalLink.Width, nodeWithInternalLink.Location.Y), rectangle))
                    return true;
            }
            return false;
        }

        public bool CanUpdateLayout
        {
            get
            {
                lock (_locker)
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Each call pushes one false entry under the lock; calls are meant to be paired with
        /// UnstackCannotUpdateLayout.
        /// </summary>
        public void StackCannotUpdateLayout()
        {
            lock (_locker)
            {
                _canUpdateLayoutStates.Add(false);
            }
        }

        /// <summary>
        /// The bottom entry is kept. Example: two stacks then three unstacks go [true] to [true,
        /// false, false] and back to [true], and the third unstack is ignored.
        /// </summary>
        public void UnstackCannotUpdateLayout()
        {
            lock (_locker)
            {
                int count = _canUpdateLayoutStates.Count;
                if (count > 1)
                    _canUpdateLayoutStates.RemoveAt(count - 1);
            }
        }

        /// <summary>
        /// The cell node is created first and belongs to no POU element. Links are requested for
        /// steps, then for transitions, and only then for the other elements, with layout after
        /// each group, because link creation changes widths that the later layout passes depend on.
        /// </summary>
        private void InitFromModel()
        {
            CreateNodeViewModel(new GrafcetCell());

            // apply changes on the plc database
            foreach (IGrafcetElement element in _grafcetController.Pou.Elements)
                CreateNodeViewModel(element);

            // Update all the links
            foreach (GrafcetNodeStep step in _grafcetController.Pou.Elements.OfType<GrafcetNodeStep>())
                _viewModelNodesByElementId[step.Id].OnCreateLinksRequested();
            foreach (GrafcetTransition transition in _grafcetController.Pou.Elements.OfType<GrafcetTransition>())
                _viewModelNodesByElementId[transition.Id].OnCreateLinksRequested();
            // Update the links because it increases the width of transitions and then we need to update the width of corresponding steps
            foreach (GrafcetNodeStep step in _grafcetController.Pou.Elements.OfType<GrafcetNodeStep>())
                _viewModelNodesByElementId[step.Id].OnUpdateLayoutRequested();
            foreach (GrafcetTransition transition in _grafcetController.Pou.Elements.OfType<GrafcetTransition>())
                _viewModelNodesByElementId[transition.Id].OnUpdateLayoutRequested();

            // Every element that is neither a step nor a transition gets its links and layout only
            // after steps and transitions are settled.
            foreach (IGrafcetElement element in _grafcetController.Pou.Elements)
                if (!(element.ElementType == GrafcetElementType.Step || element.ElementType == GrafcetElementType.Transition))
                    _viewModelNodesByElementId[element.Id].OnCreateLinksRequested();

            foreach (IGrafcetElement element in _grafcetController.Pou.Elements)
                if (!(element.ElementType == GrafcetElementType.Step || element.ElementType == GrafcetElementType.Transition))
                    _viewModelNodesByElementId[element.Id].OnUpdateLayoutRequested();

            // Full Id lists, so every transition and junction in the POU is repositioned, then
            // port columns, then layout, in that order.
            UpdateTransitionPositioning(_grafcetController.Pou.Elements.Select(e => e.Id));
            UpdatePortsPositioning(_grafcetController.Pou.Elements.Select(e => e.Id));
            UpdateLayout(_grafcetController.Pou.Elements.Select(e => e.Id));

            // Update the route of all the real links that don't go up
            foreach (GrafcetLinkViewModel path in RealLinks.Where(l => !l.GoUp))
            {
                // Routes of links that do not go up are recomputed before those that go up;
                // without a view both loops do nothing.
                if (_view != null)
                {
                    Northwoods.GoXam.Link link = _view.GetLinkByViewModel(path);
                    if (link != null)
                        link.Route.InvalidateRoute();
                }
            }
            // Update the route of all the real links that go up
            foreach (GrafcetLinkViewModel path in RealLinks.Where(l => l.GoUp))
            {
                if (_view != null)
                {
                    Northwoods.GoXam.Link link = _view.GetLinkByViewModel(path);
                    if (link != null)
                        link.Route.InvalidateRoute();
                }
            }
        }

        #endregion UI update

        #region Events

        #region PropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copies the handler first, so a subscriber removing itself between the check and the call
        /// cannot lead to invoking null.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion //PropertyChanged implementation

        /// <summary>
        /// Called when an element was added or removed to the Elements collection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GrafcetElementControllersOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Raised by the controller's element-controller collection; step numbers are rechecked
            // and the three step-count properties are announced so bindings re-read them.
            ValidateStepNumberConsistency();
            OnPropertyChanged("UsedStepsNumber");
            OnPropertyChanged("AllocatedStepsNumber");
            OnPropertyChanged("AllStepsUsed");
        }

        private void OnGrafcetControllerValidateChart(object sender, GrafcetValidationEventArgs eventArgs)
        {
            // On chart validation, step numbers are rechecked and each node with an internal link
            // is tested against the others; an overlap adds a Warning debug message for that
            // node's element to the event args.
            ValidateStepNumberConsistency();
            // Verify if there is operator overlaping
            foreach (GrafcetNodeWithInternalLinkViewModel nodeViewModel in _nodes.OfType<GrafcetNodeWithInternalLinkViewModel>())
            {
                System.Windows.Point location = nodeViewModel.Location;
                // A 2-pixel-high band along the node's top edge. Example: Location (40.7, 120.2)
                // and Width 80 give Rectangle(40, 120, 80, 2), since the casts truncate.
                Rectangle bounds = new Rectangle((int)location.X, (int)nodeViewModel.Location.Y, nodeViewModel.Width, 2);

                // we check if another node intersect this node (the internal link between both crossed)
                if (IsLinkIntersect(bounds, nodeViewModel))
                    eventArgs.DebugMessages.Add(new DebugMessageViewModelBase(Resources.LocalizationResources.GrafcetWarningOperatorOverlaping, nodeViewModel.GrafcetElement, MessageLevel.Warning, MessageSource.Grafcet));
            }
            OnPropertyChanged("AllocatedStepsNumber");
        }

        private void OnPouPropertyChanged(object sender, PropertyChangedEventArgs args)
        {
            // Only replacement of the Elements property triggers a rebuild; other POU property
            // changes are ignored. The removal loops walk a reversed copy, because
            // RemoveNodeViewModel and RemoveLink change the collections being walked.
            if (args.PropertyName == "Elements")
            {
                // On Elements sets, we want to regenerate the view
                // 1. remove nodes
                foreach (GrafcetNodeViewModel node in _nodes.ToList().AsEnumerable().Reverse())
                    RemoveNodeViewModel(node.GrafcetElement);
                // 1.b need to remove all links because RemoveNode doesn't remove them
                foreach (GrafcetLinkViewModel link in _links.ToList().AsEnumerable().Reverse())
                    RemoveLink(link);
                // Unsubscribe/subscribe from old collections (note nodes has been unsuscribe implicitly in RemoveNodeViewModel)
                if (_grafcetElements != null)
                    _grafcetElements.CollectionChanged -= OnGrafcetElementsCollectionChanged;
                // The new collection is subscribed before InitFromModel, so later Add and Remove
                // events on it reach the presenter.
                _grafcetElements = _grafcetController.Pou.Elements;
                _grafcetElements.CollectionChanged += OnGrafcetElementsCollectionChanged;

                // 2. init nodes
                InitFromModel();
                ValidateStepNumberConsistency();
            }
        }

        private void OnGrafcetElementsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // A Reset clears every node and link and recreates only the cell node. Elements added
            // later arrive through Add events.
            if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // hugly STUPID code
                // We need to remove all nodes (and links too) when reseting the whole chart
                // because it is not rise by the controller (the controller removes or adds one by one
                // the grafcet elements from/to the POU). Thus we must remove manually all nodes.
                // 1. remove all nodes
                foreach (GrafcetNodeViewModel node in _nodes.ToList().AsEnumerable().Reverse())
                    RemoveNodeViewModel(node.GrafcetElement);
                // 1.b need to remove all links because RemoveNode doesn't remove them
                foreach (GrafcetLinkViewModel link in _links.ToList().AsEnumerable().Reverse())
                    RemoveLink(link);
                // Recreates the cell node, which the removal loop took away along with the element
                // nodes.
                CreateNodeViewModel(new GrafcetCell());
            }
            else
            {
                // Removals run before additions, so a Replace event frees the old element's
                // dictionary entry first. Each added element gets its node, its links and a layout
                // request at once.
                if (e.OldItems != null)
                {
                    foreach (object item in e.OldItems)
                    {
                        IGrafcetElement element = item as IGrafcetElement;
                        if (element != null)
                            RemoveNodeViewModel(element);
                    }
                }
                if (e.NewItems != null)
                {
                    foreach (object item in e.NewItems)
                    {
                        IGrafcetElement element = item as IGrafcetElement;
                        if (element != null)
                        {
                            GrafcetNodeViewModel viewModelCreated = CreateNodeViewModel(element);
                            viewModelCreated.OnCreateLinksRequested();
                            viewModelCreated.OnUpdateLayoutRequested();
                        }
                    }
                }
                // The step-number check runs for every action except Reset.
                ValidateStepNumberConsistency();
            }
        }

        private void OnViewMouseMoved(object sender, MousePointEventArgs args)
        {
            // The mouse point is converted to grid coordinates, and the cell node's layout is
            // refreshed after CurrentRow and CurrentColumn change.
            CurrentRow = GrafcetHelper.GetGrafcetRow(args.MousePoint);
            CurrentColumn = GrafcetHelper.GetGrafcetColumn(args.MousePoint);
            CellSelectionNodeViewModel.OnUpdateLayoutRequested();
        }

        #endregion //Events

        /// <summary>
        /// Stack of layout states guarded by _locker; it starts as a single true entry.
        /// </summary>
        private readonly List<bool> _canUpdateLayoutStates;

        /// <summary>
        /// The Cell, Step and Transition view models receive the presenter in two arguments, the
        /// other types in one. An unknown type throws NotSupportedException before anything is
        /// added; a duplicate Id throws from the dictionary after the node is already in _nodes.
        /// </summary>
        private GrafcetNodeViewModel CreateNodeViewModel(IGrafcetElement element)
        {
            GrafcetNodeViewModel nodeToCreate;
            switch (element.ElementType)
            {
                case GrafcetElementType.Cell:
                    nodeToCreate = new GrafcetCellNodeViewModel(this, (GrafcetCell)element, this);
                    break;
                case GrafcetElementType.Step:
                    nodeToCreate = new GrafcetStepNodeViewModel(this, (GrafcetNodeStep)element, this);
                    break;
                case GrafcetElementType.Transition:
                    nodeToCreate = new GrafcetTransitionNodeViewModel(this, (GrafcetTransition)element, this);
                    break;
                case GrafcetElementType.AndJunction:
                    nodeToCreate = new GrafcetAndJunctionNodeViewModel(this, (GrafcetAndJunction)element);
                    break;
                case GrafcetElementType.AndFork:
                    nodeToCreate = new GrafcetAndForkNodeViewModel(this, (GrafcetAndFork)element);
                    break;
                case GrafcetElementType.OrJunction:
                    nodeToCreate = new GrafcetOrJunctionNodeViewModel(this, (GrafcetOrJunction)element);
                    break;
                case GrafcetElementType.OrFork:
                    nodeToCreate = new GrafcetOrForkNodeViewModel(this, (GrafcetOrFork)element);
                    break;
                default:
                    throw new NotSupportedException("This kind of grafcet element is not supported");
            }
            _nodes.Add(nodeToCreate);
            _viewModelNodesByElementId.Add(element.Id, nodeToCreate);
            return nodeToCreate;
        }

        /// <summary>
        /// An element without an entry leaves both collections unchanged; a found node is
        /// unsubscribed from its events before it is dropped.
        /// </summary>
        private void RemoveNodeViewModel(IGrafcetElement element)
        {
            GrafcetNodeViewModel nodeToDelete;
            if (_viewModelNodesByElementId.TryGetValue(element.Id, out nodeToDelete))
            {
                nodeToDelete.UnsubscribeEvent();
                _viewModelNodesByElementId.Remove(element.Id);
            }
            _nodes.Remove(nodeToDelete);
        }

        /// <summary>
        /// Insert a link from a GrafcetNodeViewModel to another GrafcetNodeViewModel
        /// </summary>
        /// <param name="fromGrafcetNodeViewModel"></param>
        /// <param name="toGrafcetNodeViewModel"></param>
        /// <param name="grafcetController"></param>
        public void InsertLink(GrafcetNodeViewModel fromGrafcetNodeViewModel, GrafcetNodeViewModel toGrafcetNodeViewModel, GrafcetController grafcetController)
        {
            // Supported pairs are Step to Step, Transition, AndJunction or OrJunction; Transition
            // to Step; and OrFork or AndFork to Step. Step to AndFork and every other pair make no
            // controller call, so no link is added.
            if (fromGrafcetNodeViewModel.GrafcetElementType == GrafcetElementType.Step)
            {
                switch (toGrafcetNodeViewModel.GrafcetElementType)
                {
                    case GrafcetElementType.AndFork:
                        break;
                    case GrafcetElementType.Step:
                        // The as casts match the ElementType already checked, which selects the
                        // AddLinkStep overload for the target type.
                        grafcetController.AddLinkStep(fromGrafcetNodeViewModel.GrafcetElement as GrafcetNodeStep,
                                                       toGrafcetNodeViewModel.GrafcetElement as GrafcetNodeStep);
                        break;
                    case GrafcetElementType.Transition:
                        grafcetController.AddLinkStep(fromGrafcetNodeViewModel.GrafcetElement as GrafcetNodeStep,
                                                       toGrafcetNodeViewModel.GrafcetElement as GrafcetTransition);
                        break;
                    case GrafcetElementType.AndJunction:
                        grafcetController.AddLinkStep(fromGrafcetNodeViewModel.GrafcetElement as GrafcetNodeStep,
                                                       toGrafcetNodeViewModel.GrafcetElement as GrafcetAndJunction);
                        break;
                    case GrafcetElementType.OrJunction:
                        grafcetController.AddLinkStep(fromGrafcetNodeViewModel.GrafcetElement as GrafcetNodeStep,
                                                       toGrafcetNodeViewModel.GrafcetElement as GrafcetOrJunction);
                        break;
                }
            }
            else if (fromGrafcetNodeViewModel.GrafcetElementType == GrafcetElementType.Transition)
            {
                if (toGrafcetNodeViewModel.GrafcetElementType == GrafcetElementType.Step)
                    grafcetController.AddLinkTransition(fromGrafcetNodeViewModel.GrafcetElement as GrafcetTransition,
                                                          toGrafcetNodeViewModel.GrafcetElement as GrafcetNodeStep);
            }
            else if (fromGrafcetNodeViewModel.GrafcetElementType == GrafcetElementType.OrFork)
            {
                if (toGrafcetNodeViewModel.GrafcetElementType == GrafcetElementType.Step)
                    grafcetController.AddLink(fromGrafcetNodeViewModel.GrafcetElement as GrafcetOrFork,
                                               toGrafcetNodeViewModel.GrafcetElement as GrafcetNodeStep);
            }
            else if (fromGrafcetNodeViewModel.GrafcetElementType == GrafcetElementType.AndFork)
            {
                if (toGrafcetNodeViewModel.GrafcetElementType == GrafcetElementType.Step)
                    grafcetController.AddLink(fromGrafcetNodeViewModel.GrafcetElement as GrafcetAndFork,
                                               toGrafcetNodeViewModel.GrafcetElement as GrafcetNodeStep);
            }
        }

        #region Disposing

        /// <summary>
        /// Unsubscribe events
        /// </summary>
        public void UnsubscribeEvent()
        {
            // Detaches from the controller and has it unsubscribe as well, then empties nodes,
            // unsubscribing each one, and links, and finally detaches from the view.
            if (_grafcetController != null)
            {
                _grafcetController.GrafcetElementControllers.CollectionChanged -= GrafcetElementControllersOnCollectionChanged;
                _grafcetController.ValidateChart -= OnGrafcetControllerValidateChart;
                _grafcetController.Pou.PropertyChanged -= OnPouPropertyChanged;
                _grafcetController.UnsubscribeEvent();
            }
            _grafcetElements.CollectionChanged -= OnGrafcetElementsCollectionChanged;
            foreach (GrafcetNodeViewModel viewModel in _nodes.ToList().AsEnumerable().Reverse())
                RemoveNodeViewModel(viewModel.GrafcetElement);
            foreach (GrafcetLinkViewModel link in _links.ToList().AsEnumerable().Reverse())
                RemoveLink(link);
            if (_view != null)
                _view.MouseMoved -= OnViewMouseMoved;
        }

        #endregion // Disposing

        #region Other STUPID PLACE FOR IT

        /// <summary>
        /// Set all the element to false
        /// </summary>
        public void ResetPreviousDeletion()
        {
            // for node
            foreach (GrafcetNodeViewModel node in _nodes)
            {
                // Undoes the ghost marking made by VirtualizeDeletion on every node and link.
                node.IsGhostNode = false;
            }
            // for link
            foreach (GrafcetLinkViewModel link in _links)
            {
                link.IsGhostLink = false;
            }
        }

        /// <summary>
        /// Previews deleting the selected nodes. The POU is cloned, the element is removed from the
        /// clone by a separate controller, and each element missing afterwards is mapped back to
        /// its original Id and flagged as a ghost, along with the links starting or ending at it.
        /// </summary>
        public bool VirtualizeDeletion(IEnumerable<GrafcetNodeViewModel> selectedNodesViewModel)
        {
            // The transaction manager's enabled state is saved and switched off while the clone is
            // edited, then restored on both return paths.
            bool enable = ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable;

            ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable = false;

            foreach (GrafcetNodeViewModel nodeViewModel in selectedNodesViewModel)
            {
                // virtual deep copy
                GrafcetPou virtualizedGrafcetPou = _grafcetController.Pou.Clone() as GrafcetPou;
                // The clone's element Ids before the removal, compared afterwards to find
                // everything the removal took with it.
                List<Guid> oldIds = virtualizedGrafcetPou.Elements.Select(e => e.Id).ToList();

                GrafcetController virtualGrafcetController = new GrafcetController(virtualizedGrafcetPou, true);
                // identify the grafcet element to remove
                Guid oldIdElementToRemove = virtualizedGrafcetPou.DictOldIdNewId[nodeViewModel.GrafcetElement.Id];

                // remove element
                virtualGrafcetController.RemoveElements(new[] { virtualizedGrafcetPou.Elements.First(e => e.Id == oldIdElementToRemove) });

                // get dict new id old id
                List<Guid> newIds = virtualizedGrafcetPou.Elements.Select(e => e.Id).ToList();
                // DictOldIdNewId maps an original Id to its clone Id, so vanished clone Ids are
                // mapped back by searching the values. Example: if removing one step also removes
                // one transition, two clone Ids vanish and two original Ids are flagged.
                List<Guid> deletedIds = oldIds.Except(newIds).ToList();
                List<Guid> oldIdsDeletedElements = deletedIds.Select(deletedId => virtualizedGrafcetPou.DictOldIdNewId.First(d => d.Value == deletedId).Key).ToList();

                foreach (Guid idDeletedElement in oldIdsDeletedElements)
                {
                    // get  depending links
                    IEnumerable<GrafcetLinkViewModel> links = _links.Where(l => l.From == idDeletedElement.ToString());
                    foreach (GrafcetLinkViewModel grafcetLinkViewModel in links)
                    {
                        grafcetLinkViewModel.IsGhostLink = true;
                    }

                    // get depending links to remove
                    IEnumerable<GrafcetLinkViewModel> links2 = _links.Where(l => l.To == idDeletedElement.ToString());
                    foreach (GrafcetLinkViewModel grafcetLinkViewModel in links2)
                    {
                        grafcetLinkViewModel.IsGhostLink = true;
                    }

                    // get depending nodes
                    GrafcetNodeViewModel nodeDeleted = _nodes.FirstOrDefault(n => n.GrafcetElement.Id == idDeletedElement);
                    if (nodeDeleted != null)
                    {
                        nodeDeleted.IsGhostNode = true;
                    }
                }
                ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable = enable;
                // The return sits inside the loop, so only the first node of the sequence is
                // previewed. True means the removal took exactly one element; an empty sequence
                // returns true.
                return oldIdsDeletedElements.Count == 1;
            }
            ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable = enable;
            return true;
        }

        /// <summary>
        /// Same preview for links: the link between the clone's copies of its two end elements is
        /// removed, and any element that disappears as a result is ghosted together with its links.
        /// The link itself is always ghosted.
        /// </summary>
        public bool VirtualizeDeletion(IEnumerable<GrafcetLinkViewModel> grafcetLinkViewModels)
        {
            bool enable = ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable;

            ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable = false;

            foreach (GrafcetLinkViewModel nodeViewModel in grafcetLinkViewModels)
            {
                // virtual deep copy
                GrafcetPou virtualizedGrafcetPou = _grafcetController.Pou.Clone() as GrafcetPou;
                List<Guid> oldIds = virtualizedGrafcetPou.Elements.Select(e => e.Id).ToList();

                GrafcetController virtualGrafcetController = new GrafcetController(virtualizedGrafcetPou, true);
                // identify the grafcet element to remove
                Guid oldIdElementFromToRemove = virtualizedGrafcetPou.DictOldIdNewId[nodeViewModel.FromGrafcetNodeViewModel.GrafcetElement.Id];
                Guid oldIdElementToToRemove = virtualizedGrafcetPou.DictOldIdNewId[nodeViewModel.ToGrafcetNodeViewModel.GrafcetElement.Id];

                // remove element
                virtualGrafcetController.RemoveLink(virtualizedGrafcetPou.Elements.First(e => e.Id == oldIdElementFromToRemove), virtualizedGrafcetPou.Elements.First(e => e.Id == oldIdElementToToRemove));

                // get dict new id old id
                List<Guid> newIds = virtualizedGrafcetPou.Elements.Select(e => e.Id).ToList();
                List<Guid> deletedIds = oldIds.Except(newIds).ToList();
                List<Guid> oldIdsDeletedElements = deletedIds.Select(deletedId => virtualizedGrafcetPou.DictOldIdNewId.First(d => d.Value == deletedId).Key).ToList();

                foreach (Guid idDeletedElement in oldIdsDeletedElements)
                {
                    //  depending links
                    IEnumerable<GrafcetLinkViewModel> links = _links.Where(l => l.From == idDeletedElement.ToString());
                    foreach (GrafcetLinkViewModel grafcetLinkViewModel in links)
                    {
                        grafcetLinkViewModel.IsGhostLink = true;
                    }

                    //  depending links to remove
                    IEnumerable<GrafcetLinkViewModel> links2 = _links.Where(l => l.To == idDeletedElement.ToString());
                    foreach (GrafcetLinkViewModel grafcetLinkViewModel in links2)
                    {
                        grafcetLinkViewModel.IsGhostLink = true;
                    }

                    //  depending nodes
                    GrafcetNodeViewModel nodeDeleted = _nodes.FirstOrDefault(n => n.GrafcetElement.Id == idDeletedElement);
                    if (nodeDeleted != null)
                    {
                        nodeDeleted.IsGhostNode = true;
                    }
                }
                // treat the link
                nodeViewModel.IsGhostLink = true;
                // kill the grafcet controller
                ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable = enable;
                // The temporary controller is unsubscribed before the method returns.
                virtualGrafcetController.UnsubscribeEvent();
                // True when removing the link took no element with it. Like the node overload, it
                // returns after the first link, and an empty sequence returns true.
                return oldIdsDeletedElements.Count == 0;
            }
            ServiceLocator.Current.GetInstance<ITransactionManager>().IsEnable = enable;
            return true;
        }

        #endregion // Other STUPID PLACE FOR IT
    }
}
