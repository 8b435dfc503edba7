// Stands in for Northwoods.GoXam.Diagram: shows a model's nodes and links as parts, with selection, tools and commands.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Northwoods.GoXam.Model;
using Northwoods.GoXam.Tool;

namespace Northwoods.GoXam
{
    public class Diagram : ContentControl
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.Register("Model", typeof(IDiagramModel), typeof(Diagram), new PropertyMetadata(null, OnModelChanged));

        public static readonly DependencyProperty NodeTemplateDictionaryProperty =
            DependencyProperty.Register("NodeTemplateDictionary", typeof(DataTemplateDictionary), typeof(Diagram));

        public static readonly DependencyProperty CommandHandlerProperty =
            DependencyProperty.Register("CommandHandler", typeof(CommandHandler), typeof(Diagram), new PropertyMetadata(null, OnHelperChanged));

        public static readonly DependencyProperty DraggingToolProperty =
            DependencyProperty.Register("DraggingTool", typeof(DraggingTool), typeof(Diagram), new PropertyMetadata(null, OnHelperChanged));

        public static readonly DependencyProperty LinkingToolProperty =
            DependencyProperty.Register("LinkingTool", typeof(LinkingTool), typeof(Diagram), new PropertyMetadata(null, OnHelperChanged));

        public static readonly DependencyProperty RelinkingToolProperty =
            DependencyProperty.Register("RelinkingTool", typeof(RelinkingTool), typeof(Diagram), new PropertyMetadata(null, OnHelperChanged));

        public static readonly DependencyProperty ClickCreatingToolProperty =
            DependencyProperty.Register("ClickCreatingTool", typeof(ClickCreatingTool), typeof(Diagram), new PropertyMetadata(null, OnHelperChanged));

        public static readonly DependencyProperty GridVisibleProperty =
            DependencyProperty.Register("GridVisible", typeof(bool), typeof(Diagram), new PropertyMetadata(false));

        public static readonly DependencyProperty GridPatternProperty =
            DependencyProperty.Register("GridPattern", typeof(GridPattern), typeof(Diagram));

        private readonly ObservableCollection<Part> _selectedParts = new ObservableCollection<Part>();
        private DiagramTool _currentTool;
        private Layout.DiagramLayout _layout;

        public Diagram()
        {
            Panel = new DiagramPanel(this);
            Layout = new Layout.DiagramLayout();
            PartManager = new PartManager(this);
            Content = Panel;
            GridPattern = new GridPattern();
            Focusable = true;
            _selectedParts.CollectionChanged += OnSelectedPartsChanged;
        }

        public event SelectionChangedEventHandler SelectionChanged;

        public event EventHandler<DiagramEventArgs> LayoutCompleted;

        public event EventHandler<DiagramEventArgs> InitialLayoutCompleted;

        public IDiagramModel Model
        {
            get { return (IDiagramModel)GetValue(ModelProperty); }
            set { SetValue(ModelProperty, value); }
        }

        public DataTemplateDictionary NodeTemplateDictionary
        {
            get { return (DataTemplateDictionary)GetValue(NodeTemplateDictionaryProperty); }
            set { SetValue(NodeTemplateDictionaryProperty, value); }
        }

        public CommandHandler CommandHandler
        {
            get { return (CommandHandler)GetValue(CommandHandlerProperty); }
            set { SetValue(CommandHandlerProperty, value); }
        }

        public DraggingTool DraggingTool
        {
            get { return (DraggingTool)GetValue(DraggingToolProperty); }
            set { SetValue(DraggingToolProperty, value); }
        }

        public LinkingTool LinkingTool
        {
            get { return (LinkingTool)GetValue(LinkingToolProperty); }
            set { SetValue(LinkingToolProperty, value); }
        }

        public RelinkingTool RelinkingTool
        {
            get { return (RelinkingTool)GetValue(RelinkingToolProperty); }
            set { SetValue(RelinkingToolProperty, value); }
        }

        public ClickCreatingTool ClickCreatingTool
        {
            get { return (ClickCreatingTool)GetValue(ClickCreatingToolProperty); }
            set { SetValue(ClickCreatingToolProperty, value); }
        }

        public bool GridVisible
        {
            get { return (bool)GetValue(GridVisibleProperty); }
            set { SetValue(GridVisibleProperty, value); }
        }

        public GridPattern GridPattern
        {
            get { return (GridPattern)GetValue(GridPatternProperty); }
            set { SetValue(GridPatternProperty, value); }
        }

        public DiagramPanel Panel { get; private set; }

        public Layout.DiagramLayout Layout
        {
            get { return _layout; }
            set
            {
                _layout = value;
                if (value != null)
                {
                    value.Diagram = this;
                }
            }
        }

        public PartManager PartManager { get; private set; }

        public System.Collections.Generic.IEnumerable<Node> Nodes
        {
            get { return PartManager.Nodes; }
        }

        public System.Collections.Generic.IEnumerable<Link> Links
        {
            get { return PartManager.Links; }
        }

        public ObservableCollection<Part> SelectedParts
        {
            get { return _selectedParts; }
        }

        public Part SelectedPart
        {
            get { return _selectedParts.FirstOrDefault(); }
        }

        public Node SelectedNode
        {
            get { return _selectedParts.OfType<Node>().FirstOrDefault(); }
        }

        public Link SelectedLink
        {
            get { return _selectedParts.OfType<Link>().FirstOrDefault(); }
        }

        public Point LastMousePointInModel { get; private set; }

        public void Select(Part part)
        {
            _selectedParts.Clear();
            if (part != null)
            {
                _selectedParts.Add(part);
            }
        }

        public void SelectElement(object data)
        {
            Part part = PartManager.FindNodeForData(data, Model) ?? (Part)Links.FirstOrDefault(l => Equals(l.Data, data));
            if (part != null && !_selectedParts.Contains(part))
            {
                _selectedParts.Add(part);
            }
        }

        public void UnselectAll()
        {
            _selectedParts.Clear();
        }

        internal void RaiseLayoutCompleted(bool initial)
        {
            DiagramEventArgs args = new DiagramEventArgs();
            if (initial && InitialLayoutCompleted != null)
            {
                InitialLayoutCompleted(this, args);
            }
            if (LayoutCompleted != null)
            {
                LayoutCompleted(this, args);
            }
        }

        /// <summary>
        /// Only the left button is handled. A click on empty space clears the selection, and a
        /// double click there calls ClickCreatingTool.InsertNode. A click on a part selects it, or
        /// toggles it with Ctrl, then starts the dragging tool, or the linking tool when Shift is
        /// held over a node. GoXam routes input through its tool manager, where linking starts from
        /// a port, not from Shift.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            Focus();
            LastMousePointInModel = Panel.TransformViewToModel(e.GetPosition(this));
            Part part = FindPart(e.OriginalSource as DependencyObject);
            if (part == null)
            {
                UnselectAll();
                if (e.ClickCount == 2 && ClickCreatingTool != null)
                {
                    ClickCreatingTool.InsertNode(LastMousePointInModel);
                }
                return;
            }
            if ((Keyboard.Modifiers & ModifierKeys.Control) != 0)
            {
                if (!_selectedParts.Remove(part))
                {
                    _selectedParts.Add(part);
                }
            }
            else if (!_selectedParts.Contains(part))
            {
                Select(part);
            }
            DiagramTool tool = (Keyboard.Modifiers & ModifierKeys.Shift) != 0 && part is Node ? (DiagramTool)LinkingTool : DraggingTool;
            if (tool != null)
            {
                tool.StartPoint = LastMousePointInModel;
                if (tool.CanStart())
                {
                    _currentTool = tool;
                    tool.DoStart();
                    CaptureMouse();
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            LastMousePointInModel = Panel.TransformViewToModel(e.GetPosition(this));
            base.OnMouseMove(e);
            if (_currentTool != null)
            {
                _currentTool.DoMouseMove();
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (_currentTool != null)
            {
                DiagramTool tool = _currentTool;
                _currentTool = null;
                ReleaseMouseCapture();
                tool.DoMouseUp();
                tool.DoDeactivate();
            }
        }

        /// <summary>
        /// Only Delete, Ctrl+C, Ctrl+X, Ctrl+V, Ctrl+Z and F2 reach the command handler; GoXam's
        /// key handling also covers keys such as Ctrl+A and Ctrl+Y, which are left unhandled here.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            CommandHandler handler = CommandHandler;
            if (handler == null || e.Handled)
            {
                return;
            }
            bool control = (Keyboard.Modifiers & ModifierKeys.Control) != 0;
            e.Handled = true;
            if (e.Key == Key.Delete && handler.CanDelete())
            {
                handler.Delete();
            }
            else if (control && e.Key == Key.C && handler.CanCopy())
            {
                handler.Copy();
            }
            else if (control && e.Key == Key.X && handler.CanCut())
            {
                handler.Cut();
            }
            else if (control && e.Key == Key.V && handler.CanPaste())
            {
                handler.Paste();
            }
            else if (control && e.Key == Key.Z && handler.CanUndo())
            {
                handler.Undo();
            }
            else if (e.Key == Key.F2 && handler.CanEdit())
            {
                handler.Edit();
            }
            else
            {
                e.Handled = false;
            }
        }

        private Part FindPart(DependencyObject element)
        {
            while (element != null && !(element is Part))
            {
                element = element is System.Windows.Media.Visual ? System.Windows.Media.VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return element as Part;
        }

        private void OnSelectedPartsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SelectionChangedEventHandler handler = SelectionChanged;
            if (handler != null)
            {
                handler(this, new SelectionChangedEventArgs(Selector.SelectionChangedEvent,
                    e.OldItems ?? new object[0], e.NewItems ?? new object[0]));
            }
        }

        /// <summary>
        /// Any Changed event from the model rebuilds every part and remeasures the panel, whereas
        /// GoXam updates only the parts whose data was added or removed.
        /// </summary>
        private void OnModelSourcesChanged(object sender, EventArgs e)
        {
            PartManager.Rebuild(Model);
            Panel.InvalidateMeasure();
        }

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Diagram diagram = (Diagram)d;
            IDiagramModel old = e.OldValue as IDiagramModel;
            if (old != null)
            {
                old.Changed -= diagram.OnModelSourcesChanged;
            }
            IDiagramModel model = e.NewValue as IDiagramModel;
            if (model != null)
            {
                model.Changed += diagram.OnModelSourcesChanged;
            }
            diagram.Panel.ResetInitialLayout();
            diagram.OnModelSourcesChanged(diagram, EventArgs.Empty);
        }

        private static void OnHelperChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Diagram diagram = (Diagram)d;
            CommandHandler handler = e.NewValue as CommandHandler;
            if (handler != null)
            {
                handler.Diagram = diagram;
            }
            DiagramTool tool = e.NewValue as DiagramTool;
            if (tool != null)
            {
                tool.Diagram = diagram;
            }
        }
    }
}
