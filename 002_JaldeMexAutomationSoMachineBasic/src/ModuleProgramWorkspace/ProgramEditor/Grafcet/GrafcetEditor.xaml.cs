/*
 * Hosts a diagram editor for a Grafcet program unit and keeps the diagram's selection in step with
 * the Grafcet controller's selected step or transition unit. Setting PouController or
 * GrafcetPresenterManager rebuilds the presenter through SetGrafcetPresenter. A Grafcet controller
 * gets a presenter, data context and link redraw helper; any other value tears them down and
 * stores the unit id, scroll position and scale in the manager, so OnDiagramLayoutCompleted can
 * restore the view later. Selection flows both ways, and a flag plus a temporary unsubscribe keep
 * the two directions from feeding each other. Double-clicks open a step or transition in its
 * ladder editor, or add a step in an empty cell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Northwoods.GoXam;
using Northwoods.GoXam.Layout;
using Northwoods.GoXam.Model;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using CopyService = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Link;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet.Nodes;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Grafcet
{
   public partial class GrafcetEditor : UserControl, IGrafcetEditorView
   {
      #region Fields

      /// <summary>
      /// Unit being edited; only a GrafcetController value produces a presenter, and any other
      /// value, null included, tears the current one down.
      /// </summary>
      public static readonly DependencyProperty PouControllerProperty =
        DependencyProperty.Register("PouController", typeof(PouController), typeof(GrafcetEditor), new PropertyMetadata(OnPouControllerChanged));

      /// <summary>
      /// Source of presenters and holder of the view state saved between editors; while it is null,
      /// SetGrafcetPresenter does nothing.
      /// </summary>
      public static readonly DependencyProperty GrafcetPresenterManagerProperty =
         DependencyProperty.Register("GrafcetPresenterManager", typeof(IGrafcetPresenterManager), typeof(GrafcetEditor), new PropertyMetadata(OnGrafcetPresenterManagerChanged));

      /// <summary>
      /// Passed to GetGrafcetPresenter; it has no change callback, so a new value only takes effect
      /// the next time the presenter is rebuilt.
      /// </summary>
      public static readonly DependencyProperty DoExportProperty =
         DependencyProperty.Register("DoExport", typeof(bool), typeof(GrafcetEditor), new PropertyMetadata(false));

      /// <summary>
      /// When true, double-clicks never switch the workspace's selected unit; a step double-click
      /// then does nothing at all.
      /// </summary>
      public static readonly DependencyProperty PopupModeProperty =
        DependencyProperty.Register("PopupMode", typeof(bool), typeof(GrafcetEditor), new PropertyMetadata(false));

      public static readonly DependencyProperty PopupHandlingCommandProperty =
        DependencyProperty.Register("PopupHandlingCommand", typeof(ICommand), typeof(GrafcetEditor), new PropertyMetadata(null));

      private GrafcetPresenter _grafcetPresenter;
      /// <summary>
      /// At most one instance at a time: it is tied to the current presenter and disposed whenever
      /// the presenter is replaced or cleared.
      /// </summary>
      private AutomaticLinksRedraw _automaticLinksRedraw;
      private readonly IProgramWorkspaceController _programWorkspaceController;
      /// <summary>
      /// True while SelectPartsAccordingToGrafcetSelectedPou changes the diagram selection, so
      /// OnDiagramSelectionChanged does not write that selection back to the controller.
      /// </summary>
      private bool _ignoreDiagramSelectionChange;

      #endregion

      #region Events

      /// <summary>
      /// Raised on each diagram mouse move, carrying the pointer position in model coordinates.
      /// </summary>
      public event EventHandler<MousePointEventArgs> MouseMoved;

      #endregion

      #region Properties

      public GrafcetPresenter GrafcetPresenter
      {
         get
         {
            return _grafcetPresenter;
         }
      }

      /// <summary>
      /// Order matters: the old controller is unsubscribed before the presenter is rebuilt. The new
      /// one has its selection mirrored onto the diagram first and is subscribed only afterwards.
      /// </summary>
      private static void OnPouControllerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         var grafcetEditor = d as GrafcetEditor;
         if (grafcetEditor != null)
         {
            // Clears the diagram selection when leaving a Grafcet unit, so no stale node stays
            // selected.
            if((e.NewValue as GrafcetController) == null)
            {
               grafcetEditor.diagram.UnselectAll();
            }

            if (e.OldValue is GrafcetController)
            {
               grafcetEditor.UnsubscribeToGrafcetControllerSelectedPouChanged((GrafcetController)e.OldValue);
            }

            grafcetEditor.SetGrafcetPresenter();

            if (e.NewValue is GrafcetController)
            {
               grafcetEditor.SelectPartsAccordingToGrafcetSelectedPou(e.NewValue as GrafcetController);
               grafcetEditor.SubscribeToGrafcetControllerSelectedPouChanged((GrafcetController)e.NewValue);
            }
         }
      }

      private static void OnGrafcetPresenterManagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
      {
         var grafcetEditor = d as GrafcetEditor;
         if (grafcetEditor != null)
         {
            grafcetEditor.SetGrafcetPresenter();
         }
      }

      /// <summary>
      /// Without a manager nothing changes, so the presenter is rebuilt again once the manager is
      /// set.
      /// </summary>
      private void SetGrafcetPresenter()
      {
         if (GrafcetPresenterManager != null)
         {
            GrafcetController grafcetController = PouController as GrafcetController;
            if (grafcetController != null)
            {
               // The manager supplies the presenter for this controller, with this editor as its
               // view.
               _grafcetPresenter = GrafcetPresenterManager.GetGrafcetPresenter(grafcetController, this, DoExport);
               // -1 marks that no context-menu cell is pending until OnContextMenuOpening records
               // one.
               _grafcetPresenter.ColumnAtContextMenuOpening = -1;
               _grafcetPresenter.RowAtContextMenuOpening = -1;

               DataContext = _grafcetPresenter;

               _grafcetPresenter.GrafcetController.UpdateMonitoredDescriptors();

               if (_automaticLinksRedraw != null)
                  _automaticLinksRedraw.Dispose();

               // The previous helper is disposed first so only one stays bound to the editor.
               _automaticLinksRedraw = new AutomaticLinksRedraw(this, _grafcetPresenter);
            }
            else
            {
               if (_grafcetPresenter != null)
               {
                  // Detaches the view, stops monitoring and records which unit, scroll position
                  // and scale were last shown; OnDiagramLayoutCompleted reads these back when that
                  // unit is reopened.
                  _grafcetPresenter.SetGrafcetEditorView(null);

                  _grafcetPresenter.GrafcetController.StopMonitoring();

                  GrafcetPresenterManager.LastSelectedGrafcetPou = _grafcetPresenter.GrafcetController.Pou.Id;
                  GrafcetPresenterManager.LastPositionValues = diagram.Panel.Position;
                  GrafcetPresenterManager.LastScaleValue = diagram.Panel.Scale;
                  // Clears the pending node id so no node is reselected when a diagram is next
                  // laid out.
                  GrafcetPresenterManager.GrafcetNodeSelectedId = Guid.Empty;
               }

               DataContext = null;

               _grafcetPresenter = null;

               if(_automaticLinksRedraw != null)
                  _automaticLinksRedraw.Dispose();

               _automaticLinksRedraw = null;
            }
         }
      }

      public PouController PouController
      {
         get
         {
            return (PouController)GetValue(PouControllerProperty);
         }
         set
         {
            SetValue(PouControllerProperty, value);
         }
      }

      public IGrafcetPresenterManager GrafcetPresenterManager
      {
         get
         {
            return (IGrafcetPresenterManager)GetValue(GrafcetPresenterManagerProperty);
         }
         set
         {
            SetValue(GrafcetPresenterManagerProperty, value);
         }
      }

      public bool DoExport
      {
         get
         {
            return (bool)GetValue(DoExportProperty);
         }
         set
         {
            SetValue(DoExportProperty, value);
         }
      }

      public bool PopupMode
      {
         get
         {
            return (bool)GetValue(PopupModeProperty);
         }
         set
         {
            SetValue(PopupModeProperty, value);
         }
      }
      #endregion
      public ICommand PopupHandlingCommand
      {
         get { return (ICommand)GetValue(PopupHandlingCommandProperty); }
         set { SetValue(PopupHandlingCommandProperty, value); }
      }

      #region Constructor

      public GrafcetEditor()
      {
         InitializeComponent();

         _programWorkspaceController = Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();

         Loaded += OnGrafcetEditorLoaded;
         Unloaded += OnGrafcetEditorUnloaded;
      }

      #endregion

      #region Event handlers

      private void OnGrafcetEditorUnloaded(object sender, RoutedEventArgs e)
      {
         if (diagram != null)
         {
            diagram.MouseMove -= OnDiagramMouseMove;
            diagram.InitialLayoutCompleted -= OnDiagramLayoutCompleted;
            diagram.SelectionChanged -= OnDiagramSelectionChanged;
         }
      }

      private void OnGrafcetEditorLoaded(object sender, RoutedEventArgs e)
      {
         // Fixes the canvas bounds and zoom range; the start scale is 1/√2, about 0.707, within
         // the 0.25 to 4 range.
         diagram.MaxWidth = 2420;
         diagram.Panel.FixedBounds = new Rect(20, 180, 7440, 7120);
         diagram.Panel.MinimumScale = .25;
         diagram.Panel.MaximumScale = 4;
         diagram.Panel.Scale = 1 / Math.Sqrt(2);
         diagram.Panel.AutoScrollRegion = new Thickness(200, 200, 200, 200);
         diagram.Panel.AutoScrollDelay = 100;

         // Handlers are added on each load and removed on unload, so repeated load/unload cycles
         // do not stack them.
         diagram.MouseMove += OnDiagramMouseMove;
         diagram.InitialLayoutCompleted += OnDiagramLayoutCompleted;
         diagram.SelectionChanged += OnDiagramSelectionChanged;
      }

      /// <summary>
      /// Maps the first selected diagram part to the matching element controller and writes it to
      /// SelectedPouController. The PropertyChanged handler is detached around the write so the
      /// change does not echo back into a diagram reselection. This code assumes a presenter
      /// exists.
      /// </summary>
      private void OnDiagramSelectionChanged(object sender, SelectionChangedEventArgs e)
      {
         if (!_ignoreDiagramSelectionChange)
         {
            //Step or transition selection changed
            UnsubscribeToGrafcetControllerSelectedPouChanged(_grafcetPresenter.GrafcetController);

            Part selectedPart = diagram.SelectedParts.FirstOrDefault();
            if (selectedPart is Node)
            {
               GrafcetNodeViewModel nodeViewModel = selectedPart.Data as GrafcetNodeViewModel;
               if (nodeViewModel != null)
               {
                  // A node whose data is not a Grafcet view model, or that is neither a step nor a
                  // transition, leaves SelectedPouController unchanged.
                  if (nodeViewModel.GrafcetElementType== GrafcetElementType.Step
                     || nodeViewModel.GrafcetElementType == GrafcetElementType.Transition)
                  {
                     if (nodeViewModel.GrafcetElementType == GrafcetElementType.Step)
                     {
                        // Matches the controller whose unit id equals the step's ladder unit id;
                        // null if no controller has it.
                        _grafcetPresenter.GrafcetController.SelectedPouController =
                           _grafcetPresenter.GrafcetController.GrafcetElementControllers.FirstOrDefault(
                              g =>
                              g.Pou.Id ==
                              ((GrafcetNodeStep)((GrafcetNodeViewModel)((Node)selectedPart).Data).GrafcetElement).
                                 StepIlLadderPou.Id);
                     }
                     else if (nodeViewModel.GrafcetElementType == GrafcetElementType.Transition)
                     {
                        _grafcetPresenter.GrafcetController.SelectedPouController =
                           _grafcetPresenter.GrafcetController.GrafcetElementControllers.FirstOrDefault(
                              g =>
                              g.Pou.Id ==
                              ((GrafcetTransition)((GrafcetNodeViewModel)((Node)selectedPart).Data).GrafcetElement).
                                 TransitionPou.Id);
                     }
                  }
               }
            }
            else
            {

               // Reached for any non-node part and for an empty selection, both of which clear the
               // selected unit.
               _grafcetPresenter.GrafcetController.SelectedPouController = null;
            }

            SubscribeToGrafcetControllerSelectedPouChanged(_grafcetPresenter.GrafcetController);
         }
      }

      private void SubscribeToGrafcetControllerSelectedPouChanged(GrafcetController grafcetController)
      {
         grafcetController.PropertyChanged += GrafcetController_PropertyChanged;
      }

      private void UnsubscribeToGrafcetControllerSelectedPouChanged(GrafcetController grafcetController)
      {
         grafcetController.PropertyChanged -= GrafcetController_PropertyChanged;
      }

      /// <summary>
      /// Only SelectedPouController changes are mirrored to the diagram; other property changes are
      /// ignored.
      /// </summary>
      private void GrafcetController_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
      {
         if (e.PropertyName == "SelectedPouController")
         {
            SelectPartsAccordingToGrafcetSelectedPou(sender as GrafcetController);
         }
      }

      /// <summary>
      /// Clears the diagram selection, then selects the node whose step ladder unit or transition
      /// unit id equals the controller's selected unit id. The flag is set for the whole call so
      /// these selection events are not sent back to the controller.
      /// </summary>
      private void SelectPartsAccordingToGrafcetSelectedPou(GrafcetController grafcetController)
      {
         _ignoreDiagramSelectionChange = true;
         //deselect all
         diagram.SelectedParts.Clear();
         
         // A null controller or null selected unit leaves the diagram with nothing selected.
         if (grafcetController != null && grafcetController.SelectedPouController != null)
         {
            Node nodeToSelect = null;
            if (grafcetController.SelectedPouController is TransitionPouController)
            {
               nodeToSelect = diagram.Nodes.FirstOrDefault(
                  node =>
                  (node.Data is GrafcetNodeViewModel) &&
                  ((GrafcetNodeViewModel)node.Data).GrafcetElementType == GrafcetElementType.Transition &&
                  ((GrafcetTransition)((GrafcetNodeViewModel)node.Data).GrafcetElement).TransitionPou.Id == grafcetController.SelectedPouController.Pou.Id);
            }
            else if (grafcetController.SelectedPouController is StepPouController)
            {
               nodeToSelect = diagram.Nodes.FirstOrDefault(
                  node =>
                  (node.Data is GrafcetNodeViewModel) &&
                  ((GrafcetNodeViewModel)node.Data).GrafcetElementType == GrafcetElementType.Step &&
                  ((GrafcetNodeStep)((GrafcetNodeViewModel)node.Data).GrafcetElement).StepIlLadderPou.Id == grafcetController.SelectedPouController.Pou.Id);
            }

            if (nodeToSelect != null)
            {
               diagram.Select(nodeToSelect);
            }
         }

         _ignoreDiagramSelectionChange = false;
      }

      private void OnDiagramMouseMove(object sender, MouseEventArgs e)
      {
         if (MouseMoved != null)
         {
            MouseMoved(this, new MousePointEventArgs(GetLastMousePoint()));
         }
      }

      /// <summary>
      /// Restores the view after a layout. When the stored node id resolves to a parent element
      /// with a view model, the saved scale is applied and that node is selected and centred.
      /// Otherwise, if this is the unit that was last shown, the saved scale and scroll position
      /// are reapplied.
      /// </summary>
      private void OnDiagramLayoutCompleted(object sender, DiagramEventArgs e)
      {
         if (GrafcetPresenterManager != null)
         {
            IGrafcetElement grafcetElement = _grafcetPresenter.GrafcetController.Pou.GetParentGrafcetElementByPouId(GrafcetPresenterManager.GrafcetNodeSelectedId);
            if (grafcetElement != null)
            {
               GrafcetNodeViewModel nodeViewModel = _grafcetPresenter.GetViewModel(grafcetElement);
               if (nodeViewModel != null)
               {
                  diagram.Panel.Scale = GrafcetPresenterManager.LastScaleValue;
                  SelectNode(nodeViewModel);
               }
            }
            else if (PouController.Pou.Id == GrafcetPresenterManager.LastSelectedGrafcetPou)
            {
               diagram.Panel.Scale = GrafcetPresenterManager.LastScaleValue;
               diagram.Panel.Position = GrafcetPresenterManager.LastPositionValues;
            }
         }
      }

      /// <summary>
      /// Acts only on double-clicks. A selected step opens its ladder unit in the workspace, a
      /// selected transition has its first rung selected and is opened unless PopupMode is set, and
      /// empty space gets a new step.
      /// </summary>
      private void OnGrafcetElementClick(object sender, MouseButtonEventArgs args)
      {
         if (args.ClickCount == 2)
         {
            if (diagram.SelectedNode != null)
            {
               GrafcetNodeViewModel grafcetNodeViewModel = (GrafcetNodeViewModel)diagram.SelectedNode.Data;
               if (grafcetNodeViewModel.GrafcetElementType == GrafcetElementType.Step && !PopupMode)
               {
                  var grafcetStep = (GrafcetNodeStep)grafcetNodeViewModel.GrafcetElement;
                  //double click on a step => Open its LD editor and take the focus
                  IlLadderController ldPouController = _programWorkspaceController.GetPouController(grafcetStep.StepIlLadderPou);
                  _programWorkspaceController.SelectedPouController = ldPouController;
               }
               else if (grafcetNodeViewModel.GrafcetElementType == GrafcetElementType.Transition)
               {
                  GrafcetTransition transition = (GrafcetTransition) grafcetNodeViewModel.GrafcetElement;
                  IlLadderController ldPouTransitionController = _programWorkspaceController.GetPouController(transition.TransitionPou);
                  if (ldPouTransitionController != null)
                  {
                     // Runs in PopupMode too, so the transition's first rung is selected even when
                     // the workspace is not switched.
                     ldPouTransitionController.SelectedRung = ldPouTransitionController.Rungs.First();
                     if(!PopupMode)
                        _programWorkspaceController.SelectedPouController = ldPouTransitionController;
                  }
               }
            }
            else
            {
               //double click on empty space => try to add a step
               GrafcetPresenter grafcetPresenter = (GrafcetPresenter) DataContext;
               // The grid cell is derived from the model-space mouse point, not the screen point.
               int column = GrafcetHelper.GetGrafcetColumn(diagram.LastMousePointInModel);
               int row = GrafcetHelper.GetGrafcetRow(diagram.LastMousePointInModel);

               // A step is added only when configuration editing is allowed and the controller
               // accepts that cell; the new step then becomes the only selection.
               if (grafcetPresenter != null && grafcetPresenter.GrafcetController != null &&
                   grafcetPresenter.GrafcetController.ApplicationContext != null &&
                   grafcetPresenter.GrafcetController.ApplicationContext.CanEditConfiguration &&
                   grafcetPresenter.GrafcetController.CanAddStep(row, column))
               {
                  GrafcetNodeStep step = grafcetPresenter.GrafcetController.AddStep(row, column);
                  diagram.UnselectAll();
                  diagram.SelectElement(grafcetPresenter.GetViewModel(step));
               }
            }
         }
      }

      private void OnGrafcetStatusMouseClick(object sender, MouseButtonEventArgs e)
      {
         if (_grafcetPresenter != null)
         {
            // Assumes the workspace controller is a ProgramWorkspacePresenter; the cast throws
            // otherwise.
            var programPresenter = (ProgramWorkspacePresenter) _programWorkspaceController;

            programPresenter.DisplayView(WorkspaceViewType.Industrial, null);

            // After switching to the industrial view, announces that a Grafcet element is the
            // current program-tree item type.
            PresenterHelper.Publish<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(new ProgramTreeSelectionChangeEventArgs { ProgramTreeItemType = ProgramTreeItemType.GrafcetElement });
         }
      }

      private void OnZoomSliderValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
      {
         Point zoompoint = diagram.Panel.ZoomPoint;
         // A NaN zoom point means there is no anchor for the zoom, so the view is scrolled back to
         // the diagram's top-left corner.
         if (double.IsNaN(zoompoint.X) || double.IsNaN(diagram.Panel.ZoomPoint.Y))
         {
            diagram.Panel.Position = diagram.Panel.DiagramBounds.TopLeft;
         }
      }

      #endregion

      #region IGrafcetEditorView implementation

      /// <summary>
      /// Does nothing if the view model has no node in the diagram; otherwise it selects the node
      /// and scrolls it to the centre.
      /// </summary>
      public void SelectNode(GrafcetNodeViewModel nodeViewModel)
      {
         var part = diagram.PartManager.FindNodeForData(nodeViewModel, diagram.Model);

         if (part != null)
         {
            diagram.Select(part);
            diagram.Panel.CenterPart(part);
         }
      }

      public void Display(string message, string title, InformationLevel level)
      {
      }

      public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
      {
         return default(QuestionResponses);
      }

      public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
      {
      }

      public Diagram GetDiagram()
      {
         // Removes the diagram from its border so it can be given another parent, since a WPF
         // element can have only one. After this call the editor no longer displays it.
         GrafcetBorder.Child = null;
         return diagram;
      }

      /// <summary>
      /// Re-runs WPF layout for the node bound to the view model; unknown view models are ignored.
      /// </summary>
      public void InvalidateNode(GrafcetNodeViewModel vm)
      {
            Node node = diagram.PartManager.FindNodeForData(vm, _grafcetPresenter) as Node;
            if (node != null)
            {
                node.UpdateLayout();
            }
      }

      public Point GetLastMousePoint()
      {
         Point lastPoint = diagram.LastMousePointInModel;
         return new Point(lastPoint.X, diagram.LastMousePointInModel.Y);
      }

      /// <summary>
      /// Links and parts without a Grafcet view model are skipped; only the selected nodes' Grafcet
      /// elements are returned.
      /// </summary>
      public IList<IGrafcetElement> GetSelectedElements()
      {
         return
            diagram.SelectedParts.OfType<Node>().Where(
               node => (node.Data as GrafcetNodeViewModel) != null).Select(node => ((GrafcetNodeViewModel)node.Data).GrafcetElement).ToList();
      }

      public Northwoods.GoXam.Link GetLinkByViewModel(GrafcetLinkViewModel linkViewModel)
      {
         if (diagram != null)
         {
            // Matches by reference to the link's data; null when no link has that view model.
            return diagram.Links.FirstOrDefault(l => l.Data == linkViewModel);
         }
         return null;
      }

       /// <summary>
       /// Returns the non-internal links that start or end at the node. The result is a deferred
       /// query, so it reflects the diagram's links at enumeration time; it is null when there is
       /// no diagram.
       /// </summary>
       public IEnumerable<Northwoods.GoXam.Link> GetLinkByViewModel(GrafcetNodeViewModel nodeViewModel)
       {
           if (diagram != null)
           {
               return diagram.Links.Where(l => (l.Data is GrafcetLinkViewModel) && !((GrafcetLinkViewModel)l.Data).IsInternalLink 
                   && (((GrafcetLinkViewModel)l.Data).ToGrafcetNodeViewModel == nodeViewModel || ((GrafcetLinkViewModel)l.Data).FromGrafcetNodeViewModel == nodeViewModel));
           }
           return null;
       }

      public bool ConfirmIncreaseColumnCountForConversion(int minColumn)
      {
         bool response = ProgramViewDialogHelper.ConfirmIncreaseColumnCountForConversion(minColumn);
         // Returns keyboard focus to the editor after the dialog closes.
         Focus();
         return response;
      }

      /// <summary>
      /// Checks whether the main window's focused element shows data of the kind the copy type
      /// needs, judged by its DataContext type. For example, an IL instruction copy needs an
      /// InstructionLineViewModel. Grafcet element and program section copies both need a Grafcet
      /// presenter, and unknown types give false.
      /// </summary>
      public bool HasFocus(CopyService.CopyType copyType)
      {
         var focusedElement = FocusManager.GetFocusedElement(Application.Current.MainWindow) as FrameworkElement;

         if (focusedElement != null && focusedElement.DataContext != null)
         {
            switch (copyType)
            {
               case CopyService.CopyType.GrafcetElement:
               case CopyService.CopyType.ProgramSection:
                  return focusedElement.DataContext is GrafcetPresenter;
               case CopyService.CopyType.IlLadderElement:
                  return focusedElement.DataContext is RungController;
               case CopyService.CopyType.IL_Instruction:
                  return focusedElement.DataContext is InstructionLineViewModel;
               case CopyService.CopyType.ProgramTreePou:
                  return focusedElement.DataContext is IlLadderRungTreeItemViewModel;
               default:
                  return false;
            }


         }
         return false;

      }

      #endregion

      /// <summary>
      /// Records the grid cell under the mouse for the menu commands. Marking the event handled
      /// suppresses the menu outside the 32×32 grid: row 32 or column −1 gets no menu, while rows
      /// and columns 0 to 31 do.
      /// </summary>
      protected override void OnContextMenuOpening(ContextMenuEventArgs e)
      {
         if (_grafcetPresenter != null)
         {
            _grafcetPresenter.ColumnAtContextMenuOpening = GrafcetHelper.GetGrafcetColumn(diagram.LastMousePointInModel);
            _grafcetPresenter.RowAtContextMenuOpening = GrafcetHelper.GetGrafcetRow(diagram.LastMousePointInModel);

            if(_grafcetPresenter.RowAtContextMenuOpening < 0 || _grafcetPresenter.RowAtContextMenuOpening >= 32
               || _grafcetPresenter.ColumnAtContextMenuOpening < 0 || _grafcetPresenter.ColumnAtContextMenuOpening >= 32)
               e.Handled = true;
         }
      }

      /// <summary>
      /// Resets the cell to -1 so a later command cannot reuse the last menu's position.
      /// </summary>
      protected override void OnContextMenuClosing(ContextMenuEventArgs e)
      {
         base.OnContextMenuClosing(e);
         if (_grafcetPresenter != null)
         {
            _grafcetPresenter.ColumnAtContextMenuOpening = -1;
            _grafcetPresenter.RowAtContextMenuOpening = -1;
         }
      }
   }
}
