using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo.UndoRedoCommands;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet
{
    /// <summary>
    /// The controller of a Grafcet program organization unit: adds, links, moves and removes the
    /// elements of the chart on its grid, checks it, and records every change for undo.
    /// </summary>
    public partial class GrafcetController : PouController
    {
        private static List<IGrafcetElement> _clipboard;
        private static List<RungEntity> _rungClipboard;
        private readonly bool _isVirtual;
        private GrafcetPou _subscribedPou;
        private ObservableCollection<IGrafcetElement> _subscribedElements;
        private PouController _selectedPouController;
        private bool _popupMode;
        private MessageLevel _pouStatus = MessageLevel.Success;

        public GrafcetController()
            : this(SoMachineBasicContext.Instance, null)
        {
        }

        public GrafcetController(ISoMachineBasicContext context, ITransactionManager transactionManager)
        {
            Context = context;
            TransactionManager = transactionManager;
            GrafcetElementControllers = new ObservableCollection<PouController>();
            Messages = new List<DebugMessageViewModelBase>();
            MonitoredSteps = new ObservableCollection<GrafcetStep>();
        }

        /// <summary>
        /// A controller of a copy of a chart (to try out a change): its changes are not recorded
        /// in the project's undo history and do not allocate step bits.
        /// </summary>
        public GrafcetController(GrafcetPou pou, bool isVirtual)
            : this(SoMachineBasicContext.Instance, isVirtual ? new TransactionManager() : null)
        {
            _isVirtual = isVirtual;
            Pou = pou;
        }

        /// <summary>
        /// The program's message list, which takes the messages of each check of the chart.
        /// </summary>
        public Services.Program.IDebugMessageService DebugMessageService { get; set; }

        /// <summary>
        /// Raised by each check of the chart; handlers may add messages of their own.
        /// </summary>
        public event EventHandler<GrafcetValidationEventArgs> ValidateChart;

        public IApplicationContext ApplicationContext
        {
            get { return Context.ApplicationContext; }
        }

        public ProjectDescriptor CurrentProject
        {
            get { return Context.CurrentProject; }
        }

        private ITransactionManager Transactions
        {
            get { return TransactionManager ?? (TransactionManager = ServiceLocator.Current.GetInstance<ITransactionManager>()); }
        }

        public new GrafcetPou Pou
        {
            get { return (GrafcetPou)base.Pou; }
            set { base.Pou = value; }
        }

        /// <summary>
        /// The editor view of the chart, if one shows it.
        /// </summary>
        public ICommonView AttachedView { get; set; }

        public IGrafcetView AttachedGrafcetView
        {
            get { return AttachedView as IGrafcetView; }
        }

        /// <summary>
        /// One controller for the actions of each step and the condition of each transition.
        /// </summary>
        public ObservableCollection<PouController> GrafcetElementControllers { get; private set; }

        /// <summary>
        /// The step or transition controller whose POU is selected in the chart, or null.
        /// </summary>
        public PouController SelectedPouController
        {
            get { return _selectedPouController; }
            set
            {
                if (_selectedPouController != value)
                {
                    _selectedPouController = value;
                    RaisePropertyChanged("SelectedPouController");
                }
            }
        }

        /// <summary>
        /// True while the chart's editor is shown in its own floating window.
        /// </summary>
        public bool PopupMode
        {
            get { return _popupMode; }
            set
            {
                if (_popupMode != value)
                {
                    _popupMode = value;
                    RaisePropertyChanged("PopupMode");
                }
            }
        }

        /// <summary>
        /// The messages of the last check of the chart.
        /// </summary>
        public List<DebugMessageViewModelBase> Messages { get; private set; }

        /// <summary>
        /// The worst level of the last check: Success, Warning or Error.
        /// </summary>
        public MessageLevel PouStatus
        {
            get { return _pouStatus; }
            private set
            {
                if (_pouStatus != value)
                {
                    _pouStatus = value;
                    RaisePropertyChanged("PouStatus");
                }
            }
        }

        private bool CanEditChart
        {
            get { return ApplicationContext.CanEditConfiguration && Pou != null; }
        }

        protected override void OnPouChanged()
        {
            if (_subscribedPou != null)
            {
                _subscribedPou.PropertyChanged -= OnPouPropertyChanged;
            }
            _subscribedPou = base.Pou as GrafcetPou;
            if (_subscribedPou != null)
            {
                _subscribedPou.PropertyChanged += OnPouPropertyChanged;
            }
            SubscribeElements();
            SyncElementControllers();
        }

        /// <summary>
        /// A step or transition added to the chart has its unit's controller before the diagram
        /// makes its node (which takes the controller then) and before the change is recorded (whose
        /// program check gives the unit its status).
        /// </summary>
        private void SubscribeElements()
        {
            if (_subscribedElements != null)
            {
                _subscribedElements.CollectionChanged -= OnElementsCollectionChanged;
            }
            _subscribedElements = _subscribedPou != null ? _subscribedPou.Elements : null;
            if (_subscribedElements != null)
            {
                _subscribedElements.CollectionChanged += OnElementsCollectionChanged;
            }
        }

        private void OnElementsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            SyncElementControllers();
        }

        private void OnPouPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Elements")
            {
                SubscribeElements();
                SyncElementControllers();
            }
        }

        public void UnsubscribeEvent()
        {
            if (_subscribedPou != null)
            {
                _subscribedPou.PropertyChanged -= OnPouPropertyChanged;
                _subscribedPou = null;
            }
            SubscribeElements();
        }

        #region Steps and transitions

        public bool CanAddStep(int row, int column)
        {
            return CanEditChart && IsInGrid(row, column) && StepAt(row, column) == null && FreeStepNumbers().Any();
        }

        /// <summary>
        /// Adds a step in the cell with the lowest free step number; the first step of a chart is
        /// its initial step. Returns null when the cell cannot take a step.
        /// </summary>
        public GrafcetNodeStep AddStep(int row, int column)
        {
            if (!CanAddStep(row, column))
            {
                return null;
            }
            GrafcetNodeStep step = null;
            Change("Add step", () => step = NewStep(row, column, FreeStepNumbers().First(), !Pou.Elements.OfType<GrafcetNodeStep>().Any()));
            return step;
        }

        /// <summary>
        /// Links a step to a step through a new transition under the first one.
        /// </summary>
        public void AddLinkStep(GrafcetNodeStep from, GrafcetNodeStep to)
        {
            if (from == null || to == null || from == to)
            {
                return;
            }
            Change("Add link", () =>
            {
                DetachTo(from);
                DetachFrom(to);
                var transition = NewTransition(from.Row, from.Column);
                Connect(from, transition);
                Connect(transition, to);
            });
        }

        public void AddLinkStep(GrafcetNodeStep from, GrafcetTransition to)
        {
            LinkSingle(from, to);
        }

        public void AddLinkStep(GrafcetNodeStep from, GrafcetAndJunction to)
        {
            LinkSingle(from, to);
        }

        public void AddLinkStep(GrafcetNodeStep from, GrafcetOrJunction to)
        {
            LinkSingle(from, to);
        }

        public void AddLinkTransition(GrafcetTransition from, GrafcetNodeStep to)
        {
            LinkSingle(from, to);
        }

        /// <summary>
        /// A branch of an OR divergence: a new transition under the fork leads to the step.
        /// </summary>
        public void AddLink(GrafcetOrFork from, GrafcetNodeStep to)
        {
            if (from == null || to == null)
            {
                return;
            }
            Change("Add link", () =>
            {
                DetachFrom(to);
                var transition = NewTransition(from.Row, to.Column);
                Connect(from, transition);
                Connect(transition, to);
            });
        }

        /// <summary>
        /// A branch of an AND divergence: the fork leads straight to the step.
        /// </summary>
        public void AddLink(GrafcetAndFork from, GrafcetNodeStep to)
        {
            if (from == null || to == null)
            {
                return;
            }
            Change("Add link", () =>
            {
                DetachFrom(to);
                Connect(from, to);
            });
        }

        /// <summary>
        /// Removes the link; a transition left without an element before or after goes with it.
        /// </summary>
        public void RemoveLink(IGrafcetElement from, IGrafcetElement to)
        {
            if (from == null || to == null || !CanEditChart)
            {
                return;
            }
            Change("Remove link", () =>
            {
                Disconnect(from, to);
                Prune();
            });
        }

        public void RemoveElements(IEnumerable<IGrafcetElement> elements)
        {
            var toRemove = elements.Where(e => e != null && Pou.Elements.Contains(e)).ToList();
            if (toRemove.Count == 0 || !CanEditChart)
            {
                return;
            }
            Change("Remove elements", () =>
            {
                toRemove.ForEach(RemoveElement);
                Prune();
            });
        }

        /// <summary>
        /// Makes the steps initial, or, when all of them are initial already, ordinary steps.
        /// </summary>
        public void SetOrUnsetInitSteps(IList<GrafcetNodeStep> steps)
        {
            if (steps == null || steps.Count == 0 || !CanEditChart)
            {
                return;
            }
            bool initial = !steps.All(s => s.IsInitialStep);
            Change("Initial steps", () =>
            {
                foreach (var step in steps)
                {
                    step.IsInitialStep = initial;
                }
            });
        }

        public void ChangeStepNumber(GrafcetNodeStep step, int stepNumber)
        {
            if (step == null || step.StepIlLadderPou.StepNumber == stepNumber)
            {
                return;
            }
            Change("Step number", () =>
            {
                step.StepIlLadderPou.StepNumber = stepNumber;
                step.StepIlLadderPou.Name = "X" + stepNumber;
            });
        }

        /// <summary>
        /// Places a transition by the layout of the chart (not a change of the user: not recorded).
        /// </summary>
        public void UpdateTransitionLocation(GrafcetTransition transition, int row, int column)
        {
            transition.Row = row;
            transition.Column = column;
        }

        /// <summary>
        /// Moves each step to its cell (X: row, Y: column) with the transition under it; nothing
        /// moves when a cell is out of the grid or holds a step that stays.
        /// </summary>
        public void MoveSteps(IList<GrafcetNodeStep> steps, IList<System.Drawing.Point> cells)
        {
            if (!CanEditChart || steps.Count != cells.Count
                || cells.Any(c => !IsInGrid(c.X, c.Y) || Pou.Elements.OfType<GrafcetNodeStep>().Any(s => !steps.Contains(s) && s.Row == c.X && s.Column == c.Y)))
            {
                return;
            }
            Change("Move steps", () =>
            {
                for (int i = 0; i < steps.Count; i++)
                {
                    foreach (var transition in steps[i].Successors.OfType<GrafcetTransition>())
                    {
                        transition.Row = cells[i].X;
                        transition.Column = cells[i].Y;
                    }
                    steps[i].Row = cells[i].X;
                    steps[i].Column = cells[i].Y;
                }
            });
        }

        public void MoveTransitions(IList<GrafcetTransition> transitions, IList<System.Drawing.Point> cells)
        {
            if (!CanEditChart || transitions.Count != cells.Count || cells.Any(c => !IsInGrid(c.X, c.Y)))
            {
                return;
            }
            Change("Move transitions", () =>
            {
                for (int i = 0; i < transitions.Count; i++)
                {
                    transitions[i].Row = cells[i].X;
                    transitions[i].Column = cells[i].Y;
                }
            });
        }

        #endregion

        #region Check

        /// <summary>
        /// Checks the chart: an initial step, step numbers given, unique and in range, transitions
        /// with both ends, steps that lead somewhere. Handlers of ValidateChart add theirs.
        /// </summary>
        public void ValidateGrafcetController()
        {
            var args = new GrafcetValidationEventArgs();
            var steps = Pou.Elements.OfType<GrafcetNodeStep>().ToList();
            var project = CurrentProject.SoftwareConfiguration;
            if (steps.Count > 0 && !steps.Any(s => s.IsInitialStep))
            {
                args.DebugMessages.Add(Message("The chart has no initial step.", Pou, MessageLevel.Error));
            }
            foreach (var step in steps)
            {
                int number = step.StepIlLadderPou.StepNumber;
                if (number < 0 || number >= project.GrafcetSteps.Count)
                {
                    args.DebugMessages.Add(Message(string.Format(JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.GrafcetStepOutOfRange, number, project.GrafcetSteps.Count), step, MessageLevel.Error));
                }
                else if (UsedStepPous().Count(p => p.StepNumber == number) > 1)
                {
                    args.DebugMessages.Add(Message(string.Format(JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.GrafcetStepAlreadyDefined, number), step, MessageLevel.Error));
                }
                if (step.To == null)
                {
                    args.DebugMessages.Add(Message("Step " + step.ElementName + " leads to no transition.", step, MessageLevel.Warning));
                }
            }
            foreach (var transition in Pou.Elements.OfType<GrafcetTransition>().Where(t => t.From == null || t.To == null))
            {
                args.DebugMessages.Add(Message("A transition is not linked on both ends.", transition, MessageLevel.Error));
            }
            var handler = ValidateChart;
            if (handler != null)
            {
                handler(this, args);
            }
            Messages = args.DebugMessages;
            PouStatus = Worst(Messages.Select(m => m.Level));
            if (DebugMessageService != null && !_isVirtual)
            {
                DebugMessageService.UpdateGrafcetMessages(Pou, Messages);
            }
        }

        /// <summary>
        /// Checks the chart and takes in the state of the step and transition POUs.
        /// </summary>
        public void ValidateAllGrafcetController()
        {
            ValidateGrafcetController();
            var levels = GrafcetElementControllers.OfType<IlLadder.IlLadderController>().Select(c => c.PouStatus).ToList();
            levels.Add(PouStatus);
            PouStatus = Worst(levels);
        }

        private static MessageLevel Worst(IEnumerable<MessageLevel> levels)
        {
            var list = levels.ToList();
            return list.Contains(MessageLevel.Error) ? MessageLevel.Error : list.Contains(MessageLevel.Warning) ? MessageLevel.Warning : MessageLevel.Success;
        }

        private static DebugMessageViewModelBase Message(string text, object element, MessageLevel level)
        {
            return new DebugMessageViewModelBase(text, element, level, MessageSource.Grafcet);
        }

        #endregion

        #region Chart changes

        /// <summary>
        /// Runs a change of the chart and records it: undo and redo put back the chart (elements,
        /// cells, links, step numbers) as it was before or after.
        /// </summary>
        private void Change(string description, Action change)
        {
            var before = Snapshot();
            change();
            var after = Snapshot();
            // Recorded before the editors and the tree hear of it, so that the change stays
            // undoable whatever they do.
            if (!_isVirtual)
            {
                Transactions.Record(new UndoRedoCommand(description, () => Restore(before), () => Restore(after)));
            }
            AfterChange();
        }

        private void AfterChange()
        {
            SyncElementControllers();
            UpdateStepBits();
            ValidateGrafcetController();
        }

        private List<ElementState> Snapshot()
        {
            return Pou.Elements.Select(e => new ElementState(e)).ToList();
        }

        /// <summary>
        /// Puts back a chart as new element objects (same ids and POUs), so that the editor
        /// rebuilds its view of the whole chart.
        /// </summary>
        private void Restore(List<ElementState> states)
        {
            var copies = states.ToDictionary(s => s.Element, s => s.Restore());
            foreach (var state in states)
            {
                foreach (var next in state.To.Where(copies.ContainsKey))
                {
                    copies[state.Element].AddTo(copies[next]);
                }
                foreach (var previous in state.From.Where(copies.ContainsKey))
                {
                    copies[state.Element].AddFrom(copies[previous]);
                }
            }
            Pou.Elements = new ObservableCollection<IGrafcetElement>(states.Select(s => copies[s.Element]));
            AfterChange();
        }

        private void LinkSingle(IGrafcetElement from, IGrafcetElement to)
        {
            if (from == null || to == null)
            {
                return;
            }
            Change("Add link", () =>
            {
                DetachTo(from);
                if (!(to is GrafcetAndJunction || to is GrafcetOrJunction))
                {
                    DetachFrom(to);
                }
                Connect(from, to);
            });
        }

        private GrafcetNodeStep NewStep(int row, int column, int number, bool initial)
        {
            var step = new GrafcetNodeStep { Row = row, Column = column, IsInitialStep = initial };
            step.StepIlLadderPou.StepNumber = number;
            step.StepIlLadderPou.Name = "X" + number;
            Pou.Elements.Add(step);
            return step;
        }

        /// <summary>
        /// A transition whose condition is the default rung "LD 0 / ENDT" (never true).
        /// </summary>
        private GrafcetTransition NewTransition(int row, int column)
        {
            var transition = new GrafcetTransition { Row = row, Column = column };
            var rung = new RungEntity();
            rung.InstructionLines.Add(new InstructionLineEntity { InstructionLine = "LD 0" });
            rung.InstructionLines.Add(new InstructionLineEntity { InstructionLine = "ENDT" });
            transition.TransitionPou.RungEntities.Add(rung);
            Pou.Elements.Add(transition);
            return transition;
        }

        private static void Connect(IGrafcetElement from, IGrafcetElement to)
        {
            from.AddTo(to);
            to.AddFrom(from);
        }

        private static void Disconnect(IGrafcetElement from, IGrafcetElement to)
        {
            from.RemoveTo(to);
            to.RemoveFrom(from);
        }

        /// <summary>
        /// Frees a single To end before it is linked elsewhere.
        /// </summary>
        private static void DetachTo(IGrafcetElement element)
        {
            if (element.ElementType == GrafcetElementType.Step || element.ElementType == GrafcetElementType.Transition)
            {
                element.Successors.ToList().ForEach(next => Disconnect(element, next));
            }
        }

        private static void DetachFrom(IGrafcetElement element)
        {
            if (element.ElementType == GrafcetElementType.Step || element.ElementType == GrafcetElementType.Transition)
            {
                element.Predecessors.ToList().ForEach(previous => Disconnect(previous, element));
            }
        }

        private void RemoveElement(IGrafcetElement element)
        {
            element.Successors.ToList().ForEach(next => Disconnect(element, next));
            element.Predecessors.ToList().ForEach(previous => Disconnect(previous, element));
            Pou.Elements.Remove(element);
        }

        /// <summary>
        /// Removes the transitions left without an element before or after, and the forks and
        /// junctions left without branches, until none is left.
        /// </summary>
        private void Prune()
        {
            IGrafcetElement loose;
            while ((loose = Pou.Elements.FirstOrDefault(e => e.ElementType != GrafcetElementType.Step
                && (!e.Predecessors.Any() || !e.Successors.Any()))) != null)
            {
                RemoveElement(loose);
            }
        }

        /// <summary>
        /// Keeps one controller for each step and transition POU of the chart.
        /// </summary>
        private void SyncElementControllers()
        {
            var pous = Pou == null ? new List<IlLadderPou>() : Pou.Elements.Select(ElementPou).Where(p => p != null).ToList();
            foreach (var gone in GrafcetElementControllers.Where(c => !pous.Contains(c.Pou)).ToList())
            {
                if (gone == SelectedPouController)
                {
                    SelectedPouController = null;
                }
                GrafcetElementControllers.Remove(gone);
            }
            foreach (var pou in pous.Where(p => GrafcetElementControllers.All(c => c.Pou != p)))
            {
                PouController controller = pou is GrafcetStepPou ? (PouController)new StepPouController(pou, TransactionManager) { GrafcetController = this } : new TransitionPouController(pou, TransactionManager) { GrafcetController = this };
                controller.Context = Context;
                GrafcetElementControllers.Add(controller);
            }
        }

        private static IlLadderPou ElementPou(IGrafcetElement element)
        {
            var step = element as GrafcetNodeStep;
            if (step != null)
            {
                return step.StepIlLadderPou;
            }
            var transition = element as GrafcetTransition;
            return transition != null ? transition.TransitionPou : null;
        }

        /// <summary>
        /// Marks the step bits used by the charts of the project (and this one) as defined.
        /// </summary>
        private void UpdateStepBits()
        {
            if (_isVirtual)
            {
                return;
            }
            var used = new HashSet<int>(UsedStepPous().Select(p => p.StepNumber));
            foreach (var bit in CurrentProject.SoftwareConfiguration.GrafcetSteps)
            {
                bit.Defined = used.Contains(bit.Index);
                bit.IsAllocated |= bit.Defined;
            }
        }

        /// <summary>
        /// The step POUs of every chart of the project, this one included.
        /// </summary>
        private IEnumerable<GrafcetStepPou> UsedStepPous()
        {
            var charts = CurrentProject.SoftwareConfiguration.Pous.OfType<GrafcetPou>().ToList();
            if (!charts.Contains(Pou))
            {
                charts.Add(Pou);
            }
            return charts.SelectMany(c => c.Elements.OfType<GrafcetNodeStep>()).Select(s => s.StepIlLadderPou);
        }

        private IEnumerable<int> FreeStepNumbers()
        {
            var used = new HashSet<int>(UsedStepPous().Select(p => p.StepNumber));
            return Enumerable.Range(0, CurrentProject.SoftwareConfiguration.GrafcetSteps.Count).Where(i => !used.Contains(i));
        }

        private static bool IsInGrid(int row, int column)
        {
            return row >= 0 && row < GrafcetHelper.GridSize && column >= 0 && column < GrafcetHelper.GridSize;
        }

        private GrafcetNodeStep StepAt(int row, int column)
        {
            return Pou.Elements.OfType<GrafcetNodeStep>().FirstOrDefault(s => s.Row == row && s.Column == column);
        }

        #endregion

        /// <summary>
        /// An element of the chart as it was: its cell, links, initial state and step number.
        /// </summary>
        private sealed class ElementState
        {
            private readonly int _row;
            private readonly int _column;
            private readonly bool _isInitialStep;
            private readonly int _stepNumber;

            public ElementState(IGrafcetElement element)
            {
                Element = element;
                _row = element.Row;
                _column = element.Column;
                From = element.Predecessors.ToList();
                To = element.Successors.ToList();
                var step = element as GrafcetNodeStep;
                if (step != null)
                {
                    _isInitialStep = step.IsInitialStep;
                    _stepNumber = step.StepIlLadderPou.StepNumber;
                }
            }

            public IGrafcetElement Element { get; private set; }

            public List<IGrafcetElement> From { get; private set; }

            public List<IGrafcetElement> To { get; private set; }

            public IGrafcetElement Restore()
            {
                var copy = Element.CopyUnlinked();
                copy.Id = Element.Id;
                copy.Row = _row;
                copy.Column = _column;
                var step = copy as GrafcetNodeStep;
                if (step != null)
                {
                    step.StepIlLadderPou = ((GrafcetNodeStep)Element).StepIlLadderPou;
                    step.StepIlLadderPou.StepNumber = _stepNumber;
                    step.IsInitialStep = _isInitialStep;
                }
                var transition = copy as GrafcetTransition;
                if (transition != null)
                {
                    transition.TransitionPou = ((GrafcetTransition)Element).TransitionPou;
                }
                return copy;
            }
        }
    }
}
