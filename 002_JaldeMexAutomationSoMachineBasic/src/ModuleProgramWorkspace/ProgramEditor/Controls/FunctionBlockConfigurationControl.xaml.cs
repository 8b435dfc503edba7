/*
 * Builds, at run time, an editing grid for the configuration parameters of the function block held
 * by the ladder element in this control's DataContext, and applies or reverts the edits. A
 * DataContext change swaps the subscriptions to the element, its rung and its POU controller. A
 * relevant property change on those objects, on the application context, or a call to Analyze goes
 * through BuildDataConfigurationViewModel: it clears the old rows, picks a view model for the kind
 * of block, works out the side for the adorner, and lets FillProperties create one title and one
 * bound editor per property found by reflection. The apply and cancel commands save or revert that
 * view model and then revalidate the rung, and on apply they may also push the block to the
 * connected controller. The first and last editors are captured when they load, and
 * OnPreviewKeyDown uses them to make Tab and Shift+Tab wrap around the panel.
 */
#region Using directives

using System;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.Services.IndexedFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.ReportTool;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Behaviors;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Converters;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using Microsoft.Practices.ServiceLocation;
using System.Windows.Input;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;
#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    /// <summary>
    /// Interaction logic for FunctionBlockConfigurationControl.xaml
    /// </summary>
    public partial class FunctionBlockConfigurationControl : UserControl
    {
        #region Fields (12)

        /// <summary>
        /// Sizes in device-independent units for the generated controls: the title font, the text
        /// box value font, the combo box font, and a fixed height shared by every title and editor.
        /// </summary>
        private const double TitleFontSize = 12;
        private const double ValueFontSize = 12;
        private const double ComboFontSize = 10;
        private const double DefaultHeight = 20;
        private readonly ISoMachineBasicContext _projectContext;
        /// <summary>
        /// Cast with as, so the field holds the registered controller only when that instance is a
        /// ProgramWorkspacePresenter.
        /// </summary>
        private readonly ProgramWorkspacePresenter _presenter;
        private readonly IAsyncCodeGeneratorService _codeGeneratorService;
        /// <summary>
        /// The ladder element currently shown, taken from the DataContext. It, its ParentRung and
        /// that rung's PouController are the event sources that trigger rebuilds.
        /// </summary>
        private LadderFunctionBlockViewModel _basedLadderElementViewModel;
        /// <summary>
        /// The configuration view model for the current element. BuildDataConfigurationViewModel
        /// replaces it, and ClearProperties detaches and drops it. It stays null when the element's
        /// object has no matching view model, and FillProperties then hides the grid.
        /// </summary>
        private IDataConfigurationViewModel _viewModel;
        /// <summary>
        /// Set by PlaceAdorner from the element's column position within the rung grid.
        /// </summary>
        private bool _isOnTheRightSide;
        /// <summary>
        /// The focus targets at the two ends of the generated editor rows. They stay null until the
        /// first and last editors raise Loaded, and ClearProperties resets them, so Tab wrapping is
        /// off while no editors exist.
        /// </summary>
        private UIElement _firstChildren;
        private UIElement _lastChildren;
        /// <summary>
        /// Created on first access by the public command properties and kept for the life of the
        /// control.
        /// </summary>
        private ICommand _applyAllCommand;
        private ICommand _cancelAllCommand;

        #endregion Fields

        #region Properties (5)

        /// <summary>
        /// The source of the Binding("ViewModel") that FillProperties sets as DataContext on
        /// MainGrid and ApplyCancelControl, so editor paths such as "ConcreteViewModel.Preset"
        /// resolve against it.
        /// </summary>
        public IDataConfigurationViewModel ViewModel
        {
            get { return _viewModel; }
        }

        /// <summary>
        /// Is Being Edited
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is being edited; otherwise, <c>false</c>.
        /// </value>
        public bool IsBeingEdited
        {
            // Uses the same condition as CancelAllCanExecute: there is a view model and it reports
            // deep changes.
            get { return _viewModel != null && _viewModel.DeepDirty; }
        }

        /// <summary>
        /// Computed by PlaceAdorner on each rebuild of an element that has a BaseObject. Until the
        /// first rebuild it keeps its default value, false.
        /// </summary>
        public bool IsOnTheRightSide
        {
            get { return _isOnTheRightSide; }
        }

        /// <summary>
        /// ClearProperties resets it to false. FillProperties sets it to true when at least one
        /// property name was found, or when it shows the not-online text instead of the grid.
        /// </summary>
        public bool HasProperties { get; private set; }

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Initializes a new <see cref="FunctionBlockConfigurationControl"/> class.
        /// </summary>
        public FunctionBlockConfigurationControl()
        {
            // Must run first, because every later path touches MainGrid, ApplyCancelControl or
            // NotOnlineText, which the markup creates.
            InitializeComponent();
            // The services are resolved once per control instance and reused for every rebuild and
            // command.
            _projectContext = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            _presenter = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>() as ProgramWorkspacePresenter;
            _codeGeneratorService = ServiceLocator.Current.GetInstance<IAsyncCodeGeneratorService>();
            // Loaded and Unloaded attach and detach the keyboard and application-context handlers
            // as a pair. DataContextChanged alone moves the ladder-element subscriptions.
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
            DataContextChanged += OnDataContextChanged;
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Removing the handler from the application context matters because an event subscription
        /// on that object keeps this control reachable. The ladder-element handlers are not touched
        /// here; they change only when the DataContext changes.
        /// </summary>
        private void OnUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            PreviewKeyDown -= OnPreviewKeyDown;
            _projectContext.ApplicationContext.PropertyChanged -= ApplicationContext_PropertyChanged;
        }

        /// <summary>
        /// Called when [loaded].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs" /> instance containing the event data.</param>
        private void OnLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Loaded can occur again after an Unloaded. Each pair adds and removes exactly one
            // handler, so handlers do not pile up.
            PreviewKeyDown += OnPreviewKeyDown;
            _projectContext.ApplicationContext.PropertyChanged += ApplicationContext_PropertyChanged;
        }

        /// <summary>
        /// Unsubscribes the ladder function block event handlers.
        /// </summary>
        private void UnsubscribeLadderFunctionBlockEventHandlers()
        {
            // Must run against the previous element before the field is replaced. Otherwise the
            // old element, rung and POU controller would keep calling
            // BuildDataConfigurationViewModel on this control.
            if (_basedLadderElementViewModel != null)
            {
                _basedLadderElementViewModel.PropertyChanged -= OnLadderFunctionBlockViewModelPropertyChanged;
                // Assumes that an element which is present always has a ParentRung with a
                // PouController. The subscribe method relies on the same assumption.
                _basedLadderElementViewModel.ParentRung.PropertyChanged -= ParentRung_PropertyChanged;
                _basedLadderElementViewModel.ParentRung.PouController.PropertyChanged -= OnPouControllerPropertyChanged;
            }
        }

        /// <summary>
        /// Subscribes the ladder function block event handlers.
        /// </summary>
        private void SubscribeLadderFunctionBlockEventHandlers()
        {
            // Mirrors UnsubscribeLadderFunctionBlockEventHandlers handler for handler, so the two
            // stay balanced across DataContext swaps.
            if (_basedLadderElementViewModel != null)
            {
                _basedLadderElementViewModel.PropertyChanged += OnLadderFunctionBlockViewModelPropertyChanged;
                _basedLadderElementViewModel.ParentRung.PropertyChanged += ParentRung_PropertyChanged;
                _basedLadderElementViewModel.ParentRung.PouController.PropertyChanged += OnPouControllerPropertyChanged;
            }
        }

        /// <summary>
        /// Called when [preview key down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.KeyEventArgs"/> instance containing the event data.</param>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Acts only once both end editors have loaded. Setting Handled replaces WPF's default
            // Tab traversal with a loop that runs from the editors through Apply and Cancel and
            // back.
            if (e.Key == Key.Tab && _firstChildren != null && _lastChildren != null)
            {
                if (Keyboard.Modifiers == ModifierKeys.None)
                {
                    // Tab leaves the loop at the Cancel button, or at the last editor when both
                    // buttons are disabled and nothing focusable follows. Either way focus returns
                    // to the first editor.
                    if (ApplyCancelControl.CancelButton.IsFocused || (_lastChildren.IsFocused && !ApplyCancelControl.ApplyButton.IsEnabled && !ApplyCancelControl.CancelButton.IsEnabled))
                    {
                        Keyboard.Focus(_firstChildren);
                        e.Handled = true;
                    }
                }

                // Shift+Tab on the first editor goes back to Cancel when it is enabled, otherwise
                // to the last editor, which closes the loop in the reverse direction.
                if (Keyboard.Modifiers == ModifierKeys.Shift && _firstChildren.IsFocused)
                {
                    if (ApplyCancelControl.CancelButton.IsEnabled)
                    {
                        Keyboard.Focus(ApplyCancelControl.CancelButton);
                    }
                    else
                    {
                        Keyboard.Focus(_lastChildren);
                    }
                    
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Applications the context_ property changed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void ApplicationContext_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Both flags decide in FillProperties whether the grid, the not-online text or nothing
            // is shown, so the whole panel is rebuilt.
            if (e.PropertyName == "IsConnected" || e.PropertyName == "CanEditProgram")
            {
                BuildDataConfigurationViewModel();
            }
        }

        /// <summary>
        /// Called when [data context changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The DependencyPropertyChangedEventArgs instance containing the event data.</param>
        private void OnDataContextChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            // The order matters: unsubscribe from the old element, then take the new one, then
            // subscribe. A DataContext that is not a LadderFunctionBlockViewModel leaves the field
            // null, and the subscribe call then does nothing.
            UnsubscribeLadderFunctionBlockEventHandlers();
            _basedLadderElementViewModel = e.NewValue as LadderFunctionBlockViewModel;
            SubscribeLadderFunctionBlockEventHandlers();
        }

        /// <summary>
        /// Called when [pou controller property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnPouControllerPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The POU column count is an input to PlaceAdorner's side computation, so the panel is
            // rebuilt when it changes.
            if (e.PropertyName == "ColumnCount")
            {
                BuildDataConfigurationViewModel();
            }
        }

        /// <summary>
        /// Handles the PropertyChanged event of the ParentRung control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        void ParentRung_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A change in rung editability can change what FillProperties shows, so the panel is
            // rebuilt.
            if (e.PropertyName == "CanEditRung")
            {
                BuildDataConfigurationViewModel();
            }
        }

        /// <summary>
        /// Called when [ladder function block view model property changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs" /> instance containing the event data.</param>
        private void OnLadderFunctionBlockViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A new BaseObject needs a new view model. A new Column moves the element, which
            // changes PlaceAdorner's result.
            if (e.PropertyName == "BaseObject" || e.PropertyName == "Column")
            {
                BuildDataConfigurationViewModel();
            }
        }

        /// <summary>
        /// Analyzes this instance.
        /// </summary>
        public void Analyze()
        {
            // The public way to force a rebuild. It runs the same path as the event handlers.
            BuildDataConfigurationViewModel();
        }

        /// <summary>
        /// Builds the data configuration view model.
        /// </summary>
        private void BuildDataConfigurationViewModel()
        {
            // Stays at its default when no branch below assigns it. FillProperties uses it only to
            // choose the GetPropertyName overload and to add the timer and fast-counter enable
            // bindings.
            ProgramTreeItemType programType = default(ProgramTreeItemType);
            // Clears first, so the old rows, bindings and the old view model's subscriptions are
            // gone even when no new view model is built.
            ClearProperties();

            if (_basedLadderElementViewModel != null && _basedLadderElementViewModel.BaseObject != null)
            {
                // Three cases follow: an IFunctionBlock gets its view model from a factory keyed
                // by tree item type; any other non-template object is matched by its concrete
                // type; a TemplateFunctionBlock wraps a view model built for its internal block.
                IFunctionBlock fb = _basedLadderElementViewModel.BaseObject as IFunctionBlock;
                if (fb != null)
                {
                    if (ProgramTreeItemTypeHelper.TryGetTreeItemType(fb.ProgramElementType, out programType))
                    {
                        // A type with no registered factory returns null, which leaves _viewModel
                        // null so the grid is hidden.
                        var vmFactory = FbConfigurationViewModelManager.Instance.GetFactory(programType);
                        if (vmFactory != null)
                        {
                            _viewModel = vmFactory.Create(fb);
                        }
                    }
                }
                else if (!(_basedLadderElementViewModel.BaseObject is TemplateFunctionBlock))
                {
                    // The type checks run in order and the first match wins. An object matching
                    // none of them leaves _viewModel null. The timer view model also receives the
                    // CPU's NumberOf1MsTimerBase from the project's hardware configuration.
                    if (_basedLadderElementViewModel.BaseObject is TimerTM)
                    {
                        _viewModel = new TimerViewModel(_basedLadderElementViewModel.BaseObject as TimerTM, _projectContext.CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.NumberOf1MsTimerBase);
                        programType = ProgramTreeItemType.Timer;
                    }
                    else if (_basedLadderElementViewModel.BaseObject is Counter)
                    {
                        _viewModel = new CounterViewModel(_basedLadderElementViewModel.BaseObject as Counter);
                        programType = ProgramTreeItemType.Counter;
                    }
                    else if (_basedLadderElementViewModel.BaseObject is Register)
                    {
                        _viewModel = new RegisterViewModel(_basedLadderElementViewModel.BaseObject as Register);
                        programType = ProgramTreeItemType.Register;
                    }
                    else if (_basedLadderElementViewModel.BaseObject is ScheduleBlock)
                    {
                        _viewModel = new ScheduleBlockViewModel(_basedLadderElementViewModel.BaseObject as ScheduleBlock);
                        programType = ProgramTreeItemType.ScheduleBlock ;
                    }
                    else if (_basedLadderElementViewModel.BaseObject is PulseTrainOutput)
                    {
                        _viewModel = new PulseGeneratorViewModel(_basedLadderElementViewModel.BaseObject as PulseTrainOutput, true);
                        programType = ProgramTreeItemType.PulseGenerator;
                    }
                    else if (_basedLadderElementViewModel.BaseObject is FastCounter)
                    {
                        _viewModel = new FastCounterViewModel(_basedLadderElementViewModel.BaseObject as FastCounter);
                        programType = ProgramTreeItemType.FastCounter;
                    }
                }
                else //UFB
                {
                    // Timer-based and counter-based templates wrap a TimerViewModel or
                    // CounterViewModel and set programType to Timer or Counter, so FillProperties
                    // adds the same timer bindings as for a plain timer. Other templates go
                    // through the factory, keyed by the template's Type.
                    var templateFB = _basedLadderElementViewModel.BaseObject as TemplateFunctionBlock;
                    if (templateFB.Type == ProgramElementTypes.UserFunctionBlockUsingTM)
                    {
                        _viewModel = new TemplateFunctionBlockConfigurationViewModel(templateFB, new TimerViewModel(templateFB.InternalFunctionBlock as TimerTM, _projectContext.CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.NumberOf1MsTimerBase));
                        programType = ProgramTreeItemType.Timer;
                    }
                    else if (templateFB.Type == ProgramElementTypes.UserFunctionBlockUsingCT)
                    {
                        _viewModel = new TemplateFunctionBlockConfigurationViewModel(templateFB, new CounterViewModel(templateFB.InternalFunctionBlock as Counter));
                        programType = ProgramTreeItemType.Counter;
                    }
                    else if (ProgramTreeItemTypeHelper.TryGetTreeItemType(templateFB.Type, out programType))
                    {
                        var vmFactory = FbConfigurationViewModelManager.Instance.GetFactory(programType);
                        if (vmFactory != null)
                        {
                            _viewModel = new TemplateFunctionBlockConfigurationViewModel(templateFB, vmFactory.Create(templateFB.InternalFunctionBlock as IFunctionBlock));
                        }
                    }
                }

                // Runs for every element with a BaseObject, even when no view model was created.
                PlaceAdorner();
            }

            // Runs even when there is no element or no BaseObject. With _viewModel null it simply
            // hides MainGrid.
            FillProperties(programType);
        }

        /// <summary>
        /// Clear Properties
        /// </summary>
        private void ClearProperties()
        {
            // Turns Tab wrapping off until the next set of editors raises Loaded.
            _firstChildren = null;
            _lastChildren = null;
            HasProperties = false;
            MainGrid.Children.Clear();
            MainGrid.RowDefinitions.Clear();
            // The old bindings are cleared before the view model is released, so the old controls
            // no longer point at it.
            BindingOperations.ClearBinding(MainGrid, DataContextProperty);
            BindingOperations.ClearBinding(ApplyCancelControl, DataContextProperty);
            if (_viewModel != null)
            {
                // Detaches the view model's own event subscriptions before it is dropped.
                _viewModel.UnsubscribeEvent();
                _viewModel = null;
            }
            // Restores the default visibility. FillProperties then hides the grid again or shows
            // the not-online text when needed.
            MainGrid.Visibility = Visibility.Visible;
            NotOnlineText.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Fills the properties.
        /// </summary>
        /// <param name="programType">Type of the program.</param>
        private void FillProperties(ProgramTreeItemType programType)
        {
            // Hides both the grid and the not-online text when there is no view model, when the
            // program is not editable, when the presenter has ladder changes it can undo, or when
            // the element's ValidationState includes the TemplateFBMissingIoVariable flag. The
            // mask test checks only that one bit, so a state that combines it with other flags
            // still matches. HasProperties stays false on this path.
            if (_viewModel == null ||
                !_projectContext.ApplicationContext.CanEditProgram ||
                _presenter.UndoLadderChangesCanExecute() ||
                (_basedLadderElementViewModel.ValidationState & ValidationState.TemplateFBMissingIoVariable) == ValidationState.TemplateFBMissingIoVariable)
            {
                MainGrid.Visibility = Visibility.Collapsed;
                NotOnlineText.Visibility = Visibility.Collapsed;
                return;
            }

            // Also passed to the GetPropertyName overloads below, so the set of listed properties
            // can differ between online and offline.
            bool isConnected = _projectContext.ApplicationContext.IsConnected;

            if (isConnected)
            {
                // While connected, a view model that is not editable online, or a project
                // management level that does not allow changing function block configuration
                // online, shows only the not-online text. HasProperties is still set to true.
                if (!_viewModel.IsEditableOnline || !JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel.Supports.SupportsModifConfigFbOnline(_projectContext.CurrentProject.ManagementLevel))
                {
                    MainGrid.Visibility = Visibility.Collapsed;
                    NotOnlineText.Visibility = Visibility.Visible;
                    HasProperties = true;

                    return;
                }
            }

            // The binding source is this control's ViewModel property. The generated editors
            // become children of MainGrid, inherit its DataContext, and resolve their
            // "ConcreteViewModel.X" paths against it.
            Binding parentBinding = new Binding("ViewModel");
            parentBinding.Source = this;

            MainGrid.SetBinding(DataContextProperty, parentBinding);                
            ApplyCancelControl.SetBinding(DataContextProperty, parentBinding);                

            //Use ViewModel part
            var specificViewModel = _viewModel as FbConfigurationViewModelBase;
            // specificViewModel is non-null only when the view model, or a template's concrete
            // view model, derives from FbConfigurationViewModelBase. The enum branch later relies
            // on that to choose a converter.
            IEnumerable<string> propertyNames;
            if (specificViewModel != null)
            {
                propertyNames = OnlineGridModificationBehaviour.GetPropertyName(specificViewModel);                    
            }
            else
            {
                var tmplViewModel = _viewModel as TemplateFunctionBlockConfigurationViewModel;
                if (tmplViewModel != null)
                {
                    if (tmplViewModel.ConcreteViewModel is FbConfigurationViewModelBase)
                    {
                        specificViewModel = tmplViewModel.ConcreteViewModel as FbConfigurationViewModelBase;
                        propertyNames = OnlineGridModificationBehaviour.GetPropertyName(tmplViewModel.ConcreteViewModel as FbConfigurationViewModelBase);    
                    }
                    else
                    {
                        // A template whose concrete view model is not FbConfigurationViewModelBase
                        // uses the template's ItemType rather than programType to find its
                        // property names.
                        propertyNames = OnlineGridModificationBehaviour.GetPropertyName(tmplViewModel.ConcreteViewModel, tmplViewModel.ItemType, isConnected);    
                    }
                }
                else
                {
                    propertyNames = OnlineGridModificationBehaviour.GetPropertyName(_viewModel, programType, isConnected);
                }
            }
            // True only when at least one name was returned. A null result leaves it false.
            HasProperties = propertyNames != null && propertyNames.Count() > 0;
            int index = 0;

            FrameworkElement lastElement = null;

            // Reflection gathers the public instance properties declared directly on the concrete
            // view model's base type, then those declared on the concrete type, and keeps those
            // whose names are in propertyNames. Rows therefore follow this base-first order, not
            // the order of propertyNames. Properties declared higher up the hierarchy are never
            // considered.
            var propertiesConfiguration = (from p in _viewModel.ConcreteViewModel.GetType().BaseType.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public).Concat(_viewModel.ConcreteViewModel.GetType().GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public))
                                           where propertyNames.Contains(p.Name)
                                           select p);

            foreach (var propInfo in propertiesConfiguration)
            {
                // One auto-height row per property. index holds the row the title and editor go
                // into.
                MainGrid.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

                var textBlock = BuildPropertyTitle(propInfo.Name);

                var propertyType = propInfo.PropertyType;
                // bool maps to a CheckBox, enums to a ComboBox, and every other type to a numeric
                // TextBox. All are bound to ConcreteViewModel.<property name>.
                if (propertyType == typeof(bool))
                {
                    var checkBox = new CheckBox() { Width = double.NaN, Height = DefaultHeight };
                    Binding b = new Binding() { Path = new PropertyPath("ConcreteViewModel." + propInfo.Name) };
                    checkBox.SetBinding(CheckBox.IsCheckedProperty, b);
                    // Some timer and fast-counter flags are enabled only while a companion view
                    // model property allows it. The name checks are exact for the timer and
                    // case-insensitive for the fast counter.
                    if (programType == ProgramTreeItemType.Timer && propInfo.Name == "IsRetentive")
                    {
                        Binding isRetentiveAvailableBinding = new Binding() { Path = new PropertyPath("ConcreteViewModel.IsRetentiveAvailable") };
                        checkBox.SetBinding(CheckBox.IsEnabledProperty, isRetentiveAvailableBinding);
                    }
                    else if (programType == ProgramTreeItemType.Timer && propInfo.Name == "IsDynamicPreset")
                    {
                        Binding isDynamicPresetAvailableBinding = new Binding() { Path = new PropertyPath("ConcreteViewModel.IsDynamicPresetAvailable") };
                        checkBox.SetBinding(CheckBox.IsEnabledProperty, isDynamicPresetAvailableBinding);
                    }
                    else if (programType == ProgramTreeItemType.FastCounter && propInfo.Name.Equals("UseDoubleWord", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Binding isEnabledBinding = new Binding() { Path = new PropertyPath("ConcreteViewModel.IsConfigured") };
                        checkBox.SetBinding(CheckBox.IsEnabledProperty, isEnabledBinding);
                    }
                    lastElement = checkBox;
                }
                else if (propertyType.IsEnum)
                {
                    var combobox = new ComboBox()
                    {
                        FontSize = ComboFontSize,
                        Width = double.NaN,
                        Height = DefaultHeight
                    };

                    System.Windows.Data.IValueConverter converter;
                    // For FbConfigurationViewModelBase, the communication object-type enum gets a
                    // converter chosen by whether the block is a write, read or write-read
                    // variable block; other enums use EnumToStringValueConverter. Other view
                    // models use EnumToValueConverter. The same converter instance and parameter
                    // serve both the item list and the selected item, so both are converted the
                    // same way.
                    if (specificViewModel != null)
                    {
                        if (propertyType.Name == "FBComObjTypeParameterEnums")
                        {
                            if (specificViewModel.BaseObject is WriteVarBasic)
                            {
                                converter = new WriteVarObjectTypeEnumConverter();
                            }
                            else if (specificViewModel.BaseObject is ReadVarBasic)
                            {
                                converter = new ReadVarObjectTypeEnumConverter();
                            }
                            else if (specificViewModel.BaseObject is WriteReadVarBasic)
                            {
                                converter = new WriteReadVarObjectTypeEnumConverter();
                            }
                            else
                            {
                                converter = new EnumToStringValueConverter();
                            }
                        }
                        else
                        {
                            converter = new EnumToStringValueConverter();
                        }
                    }
                    else
                    {
                        converter = new EnumToValueConverter();
                    }                       

                    //The source is a simple array of the datatype as enum
                    //The converter will perform the translations for you
                    Array enumValues;

                    // HomeMode lists every value only when the CPU reference passes the
                    // CatalogHelper check. Otherwise HomeMove is removed from the choices.
                    if (propertyType.Name == "HomeMode")
                    {
                        enumValues = CatalogHelper.IsXintuCpu(_projectContext.CurrentProject.HardwareConfiguration.Plc.Cpu.Reference)
                            ? Enum.GetValues(typeof (HomeMode)).Cast<HomeMode>().ToArray()
                            : Enum.GetValues(typeof (HomeMode)).Cast<HomeMode>().Where(s => !s.Equals(HomeMode.HomeMove)).ToArray();
                    }
                    else
                    {
                        enumValues = Enum.GetValues(propertyType);
                    }

                    // ConverterParameter carries the enum type, which gives the converter the type
                    // it is converting.
                    var sourceBind = new Binding()
                    {
                        Source = enumValues,
                        Converter = converter,
                        ConverterParameter = propertyType
                    };

                    // UpdateSourceTrigger.PropertyChanged writes each selection to the view model
                    // at once instead of waiting for focus to leave. ValidatesOnDataErrors
                    // surfaces the view model's errors on the control.
                    var b = new System.Windows.Data.Binding()
                    {
                        Path = new System.Windows.PropertyPath("ConcreteViewModel." + propInfo.Name),
                        ValidatesOnDataErrors = true,//Turn on data error validation
                        NotifyOnValidationError = true,
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged,//Set up our value converter for Decimals
                        Converter = converter,
                        ConverterParameter = propertyType
                    };

                    // The tooltip binds to the control's own current validation error and shows
                    // its ErrorContent.
                    var tooltipBinding = new Binding()
                    {
                        Path = new System.Windows.PropertyPath("(Validation.Errors).CurrentItem.ErrorContent"),
                        RelativeSource = RelativeSource.Self,
                    };

                    combobox.SetBinding(ComboBox.ItemsSourceProperty, sourceBind);
                    combobox.SetBinding(ComboBox.SelectedItemProperty, b);
                    combobox.SetBinding(ComboBox.ToolTipProperty, tooltipBinding);
                    // The fast counter's Configured choice is enabled only while
                    // ConcreteViewModel.IsConfiguredEnabled allows it.
                    if (programType == ProgramTreeItemType.FastCounter && propInfo.Name.Equals("Configured", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Binding isEnabledBinding = new Binding() { Path = new PropertyPath("ConcreteViewModel.IsConfiguredEnabled") };
                        combobox.SetBinding(ComboBox.IsEnabledProperty, isEnabledBinding);
                    }
                    lastElement = combobox;
                }
                else
                {
                    var txtBox = new TextBox()
                    {
                        FontSize = ValueFontSize,
                        Width = double.NaN,
                        Height = DefaultHeight
                    };

                    // MaxLength limits how many characters can be typed. Every type other than
                    // short, ushort, int and uint falls into the final 18-character case.
                    if (propertyType == typeof(ushort)
                        || propertyType == typeof(short))
                    {
                        txtBox.MaxLength = 6; // (-32768)(16bit) to (32768); total length 6
                    }
                    else if (propertyType == typeof(uint) || propertyType == typeof(int))
                    {
                        //Max Length: 4294967295(32bit unsigned)
                        //           -2147483648(32bit signed)  
                        txtBox.MaxLength = 11;
                    }
                    else
                    {
                        //Max Length: --Back to clearly handle date/time data type: declared 64bit string length of "t#......"                           
                        txtBox.MaxLength = 18;
                    }

                    Binding valueTextBoxBinding = new Binding() 
                    { 
                        Path = new PropertyPath("ConcreteViewModel." + propInfo.Name), 
                        ValidatesOnDataErrors = true,//Turn on data error validation
                        NotifyOnValidationError = true,
                        UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                    };
                    // Marks the box as numeric through TextBoxHelper. Negative numbers are allowed
                    // only for the signed types short and int, not for ushort, uint or any other
                    // type.
                    txtBox.SetValue(TextBoxHelper.IsNumericTextBoxProperty, true);
                    if (propertyType == typeof(short) || 
                        propertyType == typeof(int))
                    {
                        txtBox.SetValue(TextBoxHelper.AllowNegativeNumberProperty, true);
                    }

                    var tooltipBinding = new Binding()
                    {
                        Path = new PropertyPath("(Validation.Errors).CurrentItem.ErrorContent"),
                        RelativeSource = RelativeSource.Self,
                    };

                    txtBox.SetBinding(TextBox.TextProperty, valueTextBoxBinding);                             
                    txtBox.SetBinding(TextBox.ToolTipProperty, tooltipBinding);
                    // The fast counter's Preset is editable only while the counter reports
                    // IsConfigured, the same flag that gates UseDoubleWord.
                    if (programType == ProgramTreeItemType.FastCounter && propInfo.Name.Equals("Preset", StringComparison.InvariantCultureIgnoreCase))
                    {
                        Binding isEnabledBinding = new Binding() { Path = new PropertyPath("ConcreteViewModel.IsConfigured") };
                        txtBox.SetBinding(TextBox.IsEnabledProperty, isEnabledBinding);
                    }
                    lastElement = txtBox;
                }

                // Children is empty only before the first row is added, so FirstLoaded attaches to
                // the first editor only.
                if (MainGrid.Children.Count == 0)
                {
                    lastElement.Loaded += FirstLoaded;
                }

                MainGrid.Children.Add(textBlock);
                MainGrid.Children.Add(lastElement);

                // The title goes in column 0 and the editor in column 1 of the same row.
                Grid.SetRow(textBlock, index);
                Grid.SetRow(lastElement, index);
                Grid.SetColumn(textBlock, 0);
                Grid.SetColumn(lastElement, 1);

                index++;
            }

            // After the loop, lastElement is the last row's editor. With one row it is also the
            // first, so both handlers attach to it. With no rows it stays null and Tab wrapping
            // stays off.
            if (lastElement != null)
            {
                lastElement.Loaded += LastLoaded;
            }
        }

        /// <summary>
        /// Detaches itself so it runs once for that editor, then records the editor's focus target
        /// as the start of the Tab loop.
        /// </summary>
        private void FirstLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var fe = sender as FrameworkElement;
            if (fe != null)
            {
                fe.Loaded -= FirstLoaded;

                _firstChildren = FocusableObject(fe);
            }
        }

        /// <summary>
        /// The counterpart of FirstLoaded for the final editor, which becomes the end of the Tab
        /// loop.
        /// </summary>
        private void LastLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var fe = sender as FrameworkElement;
            if (fe != null)
            {
                fe.Loaded -= LastLoaded;

                _lastChildren = FocusableObject(fe);
            }
        }

        /// <summary>
        /// For a ComboBox, returns the ToggleButton found in its visual tree, because
        /// OnPreviewKeyDown compares IsFocused on the returned element. The visual child exists
        /// only after the template is applied, which is why this runs from Loaded. Any other
        /// element, or a ComboBox with no ToggleButton, is returned as is.
        /// </summary>
        private UIElement FocusableObject(UIElement value)
        {
            var comboBox = value as ComboBox;
            if (comboBox != null)
            {
                var toggleButton = TreeHelper.FindVisualChild<ToggleButton>(comboBox);
                if (toggleButton != null)
                {
                    return toggleButton;
                }
            }

            return value;
        }

        /// <summary>
        /// Builds the property title.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns></returns>
        private TextBlock BuildPropertyTitle(string propertyName)
        {
            // Looks up the title in order: a constant with the same field name in the Pto
            // ParameterNames class, then in the Com ParameterNames class, then the localized
            // resource "header" + name. For example, a property "Preset" with no matching constant
            // reads resource "headerPreset"; if that is missing or empty, the title becomes "Not
            // Found => 'Preset'".
            string value = string.Empty;
            FieldInfo constantName = GetConstantsValues(typeof(JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Pto.Constants.ParameterNames)).FirstOrDefault(f => f.Name == propertyName);
            if (constantName != null)
            {
                // GetRawConstantValue returns the constant's literal value, and that value becomes
                // the title text.
                value = constantName.GetRawConstantValue().ToString();
            }
            else
            {
                FieldInfo comConstant = GetConstantsValues(typeof(JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Com.Constants.ParameterNames)).FirstOrDefault(f => f.Name == propertyName);
                if (comConstant != null)
                {
                    value = comConstant.GetRawConstantValue().ToString();
                }
                else
                {
                    value = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.ResourceManager.GetString(String.Format("header{0}", propertyName));
                }
            }
            if (string.IsNullOrEmpty(value))
            {
                value = String.Format("Not Found => '{0}'", propertyName);
            }

            var txtBlock = new TextBlock()
            {
                Height = DefaultHeight,
                FontSize = TitleFontSize,
                Text = value,
                VerticalAlignment = VerticalAlignment.Bottom,
            };
            return txtBlock;
        }

        /// <summary>
        /// Places the adorner.
        /// </summary>
        private void PlaceAdorner()
        {
            // remainingColumn counts the columns to the right of the element. With ColumnCount 11,
            // Column 2 and Width 3, it is 11 - 5 = 6, which is at least 2, so the result is the
            // right side. With Column 7 and Width 3 it is 1, which is less than 7, so the result
            // is not the right side. Without an element the previous value is kept.
            if (_basedLadderElementViewModel != null)
            {
                int gridColumnCount = _basedLadderElementViewModel.ParentRung.PouController.ColumnCount;
                var columnIndex = _basedLadderElementViewModel.Column;
                var remainingColumn = gridColumnCount - (_basedLadderElementViewModel.Column + _basedLadderElementViewModel.Width);
                _isOnTheRightSide = (remainingColumn >= columnIndex);
            }
        }

        /// <summary>
        /// Gets the constants values.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <returns></returns>
        private static IEnumerable<FieldInfo> GetConstantsValues(Type type)
        {
            // IsLiteral with !IsInitOnly keeps const fields and excludes static readonly ones.
            // FlattenHierarchy also returns public constants declared on base types. The list is
            // rebuilt on each call, which happens once per property title.
            return type.GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.FlattenHierarchy)
            .Where(fi => fi.IsLiteral && !fi.IsInitOnly).ToList();
        }

        /// <summary>
        /// Gets the apply all command.
        /// </summary>
        public ICommand ApplyAllCommand
        {
            get
            {
                // RelayCommand wraps the execute and can-execute delegates below. The command is
                // created once on first access.
                return _applyAllCommand ?? (_applyAllCommand = new JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand(ApplyAllExecute, ApplyAllCanExecute));
            }
        }

        /// <summary>
        /// Determines whether this instance [can execute apply all command].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance [can execute apply all command]; otherwise, <c>false</c>.
        /// </returns>
        private Boolean ApplyAllCanExecute()
        {
            // Apply needs unsaved changes that are also valid. Cancel needs only unsaved changes.
            return _viewModel != null && _viewModel.DeepDirty && _viewModel.IsValid;
        }

        /// <summary>
        /// Executes the apply all command.
        /// </summary>
        private void ApplyAllExecute()
        {
            // The guard is repeated because Execute can be reached without CanExecute being
            // checked first.
            if (!ApplyAllCanExecute())
            {
                return;
            }

            // Saves first, so the services below see the new values. A template then notifies the
            // indexed function block service, and the element's rung is revalidated and its ladder
            // messages refreshed.
            _viewModel.SaveCurrentViewModel();

            if (_viewModel.BaseObject is TemplateFunctionBlock)
            {
                ServiceLocator.Current.GetInstance<IIndexedFunctionBlockService>().TemplateUpdated(_viewModel.BaseObject as TemplateFunctionBlock);
            }

            if (_basedLadderElementViewModel != null)
            {
                ServiceLocator.Current.GetInstance<IProgramValidationService>().ValidateConsistency(_basedLadderElementViewModel, _basedLadderElementViewModel.ParentRung);
                ServiceLocator.Current.GetInstance<IDebugMessageService>().UpdateLadderMessage(_basedLadderElementViewModel.ParentRung, _basedLadderElementViewModel);
            }

            if (_presenter.CanSendConfigurationModificationOnline())
            {
                // Sends only this block's BaseObject and ignores progress. WaitOne blocks the
                // calling thread until the asynchronous send signals completion. Only then is the
                // result read through EndSetConfigurationOnline and passed to
                // AsyncHelper.TestActionResult.
                var openResult = _codeGeneratorService.BeginSetOnlineConfiguration(_projectContext.CurrentProject, new List<BasePlcObject> {_viewModel.BaseObject }, (i) => { },null);   
                openResult.AsyncWaitHandle.WaitOne();
                AsyncHelper.TestActionResult(_codeGeneratorService.EndSetConfigurationOnline(openResult), false);
            }

            // Runs on every apply, whether or not anything was sent online.
            ServiceLocator.Current.GetInstance<IProgramValidationService>().RunMainValidation();

            // Puts keyboard focus back on the first editor once the apply is done.
            if (_firstChildren != null)
            {
                Keyboard.Focus(_firstChildren);
            }
        }

        /// <summary>
        /// Gets the cancel all command.
        /// </summary>
        public ICommand CancelAllCommand
        {
            get
            {
                // Created once, like ApplyAllCommand.
                return _cancelAllCommand ?? (_cancelAllCommand = new JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.RelayCommand(CancelAllExecute, CancelAllCanExecute));
            }
        }

        /// <summary>
        /// Determines whether this instance [can execute cancel all command].
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance [can execute cancel all command]; otherwise, <c>false</c>.
        /// </returns>
        private Boolean CancelAllCanExecute()
        {
            // Allows invalid edits to be discarded even though they cannot be applied.
            return _viewModel != null && _viewModel.DeepDirty;
        }

        /// <summary>
        /// Executes the cancel all command.
        /// </summary>
        private void CancelAllExecute()
        {
            if (!CancelAllCanExecute())
            {
                return;
            }

            // Reverts the view model, then revalidates only the element's rung. It sends nothing
            // online and does not run the main validation, unlike ApplyAllExecute.
            _viewModel.CleanCurrentViewModel();

            if (_basedLadderElementViewModel != null)
            {
                ServiceLocator.Current.GetInstance<IProgramValidationService>().ValidateConsistency(_basedLadderElementViewModel, _basedLadderElementViewModel.ParentRung);
                ServiceLocator.Current.GetInstance<IDebugMessageService>().UpdateLadderMessage(_basedLadderElementViewModel.ParentRung, _basedLadderElementViewModel);
            }

            // Puts keyboard focus back on the first editor once the cancel is done.
            if (_firstChildren != null)
            {
                Keyboard.Focus(_firstChildren);
            }
        }
        #endregion Methods
    }
}
