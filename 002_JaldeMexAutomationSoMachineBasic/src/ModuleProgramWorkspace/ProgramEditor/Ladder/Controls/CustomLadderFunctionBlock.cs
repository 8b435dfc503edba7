/*
 * Draws a ladder function block and shows a configuration overlay for it. Applying the template
 * looks up the named parts, creates the overlay adorner and attaches the Loaded and Unloaded
 * handlers, so sizing and all mouse handling depend on that step having run. The view model's
 * Height and Width decide how many grid rows show and how wide the block is drawn. The overlay
 * appears when the mouse is over the selected block and is removed 100 ms after the mouse leaves
 * both block and overlay, unless its contents are being edited.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Ladder.Controls
{
    [ExcludeFromCodeCoverage]
    public class CustomLadderFunctionBlock : DropableConfigurationFromWorkspaceView
    {
        /// <summary>
        /// Taken from DataContext when the template is applied; it stays null if the context is of
        /// another type, and then sizing and the double click do nothing.
        /// </summary>
        private LadderFunctionBlockViewModel _viewModel;
        private Grid _mainGrid;
        private Border _mainGridBorder;
        private ItemsControl _inputsCtrl;
        private ItemsControl _outputsCtrl;
        private Border _stackedBorder;
        private FunctionBlockProperties _fbPropertiesCtrl;
        private StackPanel _editableProperties;

        /// <summary>
        /// One overlay instance per control: it is removed and re-added rather than recreated, so
        /// its state is reset through InitUserControl each time it is shown.
        /// </summary>
        private AdornerLayer _adornerLayer;
        private LadderFunctionBlockAdorner _adorner;

        /// <summary>
        /// Hide delay for the overlay; it is created on each load and disposed and set to null on
        /// unload, which is why every handler checks it for null.
        /// </summary>
        private Timer _timer;

        static CustomLadderFunctionBlock()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomLadderFunctionBlock), new FrameworkPropertyMetadata(typeof(CustomLadderFunctionBlock)));
        }

        /// <summary>
        /// Called when [apply template].
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // FindName and the casts give null for a missing or mistyped part, and
            // UpdateFunctionBlockSize requires all of these parts to exist.
            _mainGrid = Template.FindName("mainGrid", this) as Grid;
            _mainGridBorder = Template.FindName("mainGridBorder", this) as Border;

            _inputsCtrl = Template.FindName("inputsCtrl", this) as ItemsControl;
            _outputsCtrl = Template.FindName("outputsCtrl", this) as ItemsControl;
            _stackedBorder = Template.FindName("stackedBorder", this) as Border;
            _fbPropertiesCtrl = Template.FindName("fbPropertiesCtrl", this) as FunctionBlockProperties;
            _editableProperties = Template.FindName("editableProperties", this) as StackPanel;

            _adornerLayer = AdornerLayer.GetAdornerLayer(this);
            _adorner = new LadderFunctionBlockAdorner(this);

            // Attached here rather than in a constructor, so load handling only starts for
            // controls whose template has been applied.
            Loaded += On_Loaded;
            Unloaded += On_Unloaded;

            InitializeFromDataContext();
        }

        /// <summary>
        /// Initializes the custom control from a data context.
        /// </summary>
        private void InitializeFromDataContext()
        {
            _viewModel = DataContext as LadderFunctionBlockViewModel;
            if (_viewModel != null)
            {
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
                // ParentRung and its PouController are dereferenced directly, so a view model
                // handled here must already belong to a rung.
                _viewModel.ParentRung.PouController.SelectedToolChanged += OnPouControllerSelectedToolChanged;
                UpdateFunctionBlockSize();
            }
        }

        /// <summary>
        /// Updates Function Block size.
        /// </summary>
        private void UpdateFunctionBlockSize()
        {
            if (_viewModel != null)
            {
                // Rows beyond Height are collapsed to zero height rather than removed, and rows
                // are only ever added, so the grid keeps its largest row count; with 3 template
                // rows, Height 2 hides row 2 and Height 5 adds two rows copying row 0's height.
                int rowCount = _mainGrid.RowDefinitions.Count;
                for (int i = 0; i < rowCount; i++)
                {
                    // Clears every earlier collapse first, so growing Height again after a shrink
                    // makes the hidden rows visible.
                    _mainGrid.RowDefinitions[i].MaxHeight = double.PositiveInfinity;
                }

                if (_viewModel.Height < rowCount)
                {
                    for (int i = _viewModel.Height; i < rowCount; i++)
                    {
                        _mainGrid.RowDefinitions[i].MaxHeight = 0;
                    }
                }
                else if (_viewModel.Height > rowCount)
                {
                    for (int i = 0; i < _viewModel.Height - rowCount; i++)
                    {
                        _mainGrid.RowDefinitions.Add(new RowDefinition() { Height = _mainGrid.RowDefinitions[0].Height });
                    }
                }
                // Each spanning part covers exactly Height rows, so it ends where the last visible
                // row ends.
                _mainGridBorder.SetValue(Grid.RowSpanProperty, _viewModel.Height);
                _inputsCtrl.SetValue(Grid.RowSpanProperty, _viewModel.Height);
                _outputsCtrl.SetValue(Grid.RowSpanProperty, _viewModel.Height);
                _stackedBorder.SetValue(Grid.RowSpanProperty, _viewModel.Height);
                _fbPropertiesCtrl.SetValue(Grid.RowSpanProperty, _viewModel.Height);

                // Width is a minimum, not a set value: the grid only widens, Width 2 gives at
                // least 160, and a later smaller Width leaves it as it is.
                int minimalWith = 80 * _viewModel.Width;
                _mainGrid.Width = _mainGrid.Width < minimalWith ? minimalWith : _mainGrid.Width;
                // Multiplying before the integer division keeps odd widths exact: Width 3 gives
                // 240 / 2 = 120 as the smallest MaxWidth for the editable properties.
                minimalWith = 80 * _viewModel.Width / 2;
                _editableProperties.MaxWidth = _editableProperties.MaxWidth < minimalWith ? minimalWith : _editableProperties.MaxWidth;
            }
        }

        /// <summary>
        /// Manage the adorner visibility when the selected tool change.
        /// </summary>
        private void OnPouControllerSelectedToolChanged(object sender, EventArgs e)
        {
            // Switching tools hides the overlay, but not while its contents are being edited, so
            // unsaved changes stay on screen.
            if (!_adorner.FunctionBlockConfigurationControl.IsBeingEdited)
            {
                AsyncHelper.ExecuteActionInMainThread(() =>
                {
                    _adornerLayer.Remove(_adorner);
                });
            }
        }

        /// <summary>
        /// Handle View model property changed.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Selection and floating state both feed the overlay's visibility test in
            // ManageAdorner; a Size change only resizes the grid.
            if (e.PropertyName == "IsFloating" || e.PropertyName == "IsSelected")
            {
                ManageAdorner();
            }
            else if (e.PropertyName == "Size")
            {
                UpdateFunctionBlockSize();
            }
        }

        /// <summary>
        /// unsubscribes the handlers by overriding it in the custom control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/>.</param>
        private void On_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null)
            {
                _viewModel.ParentRung.PouController.SelectedToolChanged -= OnPouControllerSelectedToolChanged;
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
            }

            // Detaches what On_Loaded attached, so a control unloaded and loaded again does not
            // run each handler twice.
            _adorner.MouseEnter -= AdornerOnMouseEnter;
            _adorner.MouseLeave -= AdornerOnMouseLeave;
            _adorner.ResetDataContext();
            MouseDoubleClick -= OnDoubleClick;
            MouseEnter -= OnMouseEnter;
            MouseLeave -= OnMouseLeave;
            // After this the timer field is null; handlers that can still run, such as mouse leave
            // or an already queued elapsed action, skip it.
            _timer.Elapsed -= TimerOnElapsed;
            _timer.Dispose();
            _timer = null;
        }

        /// <summary>
        /// Subscribes the handlers by overriding it in the custom control.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/>.</param>
        private void On_Loaded(object sender, RoutedEventArgs e)
        {
            if (_viewModel != null)
            {
                // Re-attaches what On_Unloaded detached, without attaching twice on first load.
                _viewModel.PropertyChanged -= OnViewModelPropertyChanged;
                _viewModel.PropertyChanged += OnViewModelPropertyChanged;
                _viewModel.ParentRung.PouController.SelectedToolChanged -= OnPouControllerSelectedToolChanged;
                _viewModel.ParentRung.PouController.SelectedToolChanged += OnPouControllerSelectedToolChanged;
                UpdateFunctionBlockSize();
            }

            MouseDoubleClick += OnDoubleClick;
            MouseEnter += OnMouseEnter;
            MouseLeave += OnMouseLeave;
            _adorner.MouseEnter += AdornerOnMouseEnter;
            _adorner.MouseLeave += AdornerOnMouseLeave;
            _adorner.SetDataContext();
            // System.Timers.Timer raises Elapsed on a thread-pool thread, so TimerOnElapsed passes
            // its work to AsyncHelper.ExecuteActionInMainThread before touching the adorner layer.
            _timer = new Timer(100);
            _timer.Elapsed += TimerOnElapsed;
            // Starts stopped; only the leave handlers and ManageAdorner start it, and
            // TimerOnElapsed stops it after one hide even though AutoReset is on by default.
            _timer.Enabled = false;
        }

        /// <summary>
        /// Timers the on elapsed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="elapsedEventArgs">The <see cref="System.Timers.ElapsedEventArgs"/> instance containing the event data.</param>
        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            AsyncHelper.ExecuteActionInMainThread(() =>
            {
                // GetAdorners returns null when the element has no adorners, so the removal only
                // runs while some adorner is present.
                if (_adornerLayer.GetAdorners(this) != null)
                {
                    _adornerLayer.Remove(_adorner);
                }
                if (_timer != null)
                {
                    // Stopping here makes each start produce a single hide.
                    _timer.Stop();
                }
            });
        }

        /// <summary>
        /// Also to be used for removing the adorner when mouse is over it.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="mouseEventArgs">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void AdornerOnMouseLeave(object sender, MouseEventArgs mouseEventArgs)
        {
            // Leaving the overlay starts the hide delay; if the mouse reaches the block or overlay
            // within 100 ms, the enter handlers stop the timer and the overlay stays. During an
            // edit nothing starts, so the overlay stays open.
            if (!_adorner.FunctionBlockConfigurationControl.IsBeingEdited && _timer != null)
            {
                _timer.Start();
            }
        }

        /// <summary>
        /// Also to be used for removing the adorner when mouse is over it.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="mouseEventArgs">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void AdornerOnMouseEnter(object sender, MouseEventArgs mouseEventArgs)
        {
            if (!_adorner.FunctionBlockConfigurationControl.IsBeingEdited && _timer != null)
            {
                _timer.Stop();
            }
        }

        /// <summary>
        /// Called when mouse leaves the UI element.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="mouseEventArgs">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void OnMouseLeave(object sender, MouseEventArgs mouseEventArgs)
        {
            // Same rule as leaving the overlay: moving from the block onto the overlay starts the
            // timer here and AdornerOnMouseEnter stops it.
            if (!_adorner.FunctionBlockConfigurationControl.IsBeingEdited && _timer != null)
            {
                _timer.Start();
            }
        }

        /// <summary>
        /// Called when mouse enters the UI element.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="mouseEventArgs">The <see cref="MouseEventArgs"/> instance containing the event data.</param>
        private void OnMouseEnter(object sender, System.Windows.Input.MouseEventArgs mouseEventArgs)
        {
            // Entering the block runs the same visibility test as a selection change, so hovering
            // alone shows nothing unless the block is also selected.
            ManageAdorner();
        }

        /// <summary>
        /// Manage adorner display.
        /// </summary>
        private void ManageAdorner()
        {
            if (!_adorner.FunctionBlockConfigurationControl.IsBeingEdited)
            {
                AsyncHelper.ExecuteActionInMainThread(() =>
                {
                    // The overlay is removed before the test, so it is not added twice and
                    // disappears whenever any condition fails.
                    _adornerLayer.Remove(_adorner);

                    //I do this every time.
                    _adorner.InitUserControl();

                    // Shown only when the mouse is over the block, the cursor selection tool is
                    // active, the configuration has properties, and the block is selected and not
                    // floating.
                    if (IsMouseOver && _viewModel.ParentRung.PouController.SelectedTool.ElementType == ProgramElementTypes.CursorSelection &&
                        _adorner.FunctionBlockConfigurationControl.HasProperties && !_viewModel.IsFloating && _viewModel.IsSelected)
                    {
                        _adornerLayer.Add(_adorner);
                    }

                    if (_timer != null)
                    {
                        _timer.Stop();
                    }
                });
            }
            else
            {
                // While editing, the overlay stays as long as the block is selected; once it is
                // deselected and CancelAllCommand can run, the edit is resolved and the hide timer
                // started.
                if (!_viewModel.IsSelected && _adorner.FunctionBlockConfigurationControl.CancelAllCommand.CanExecute(null))
                {
                    if (_adorner.FunctionBlockConfigurationControl.ApplyAllCommand.CanExecute(null))
                    {
                        // When the changes can also be applied the user chooses: Yes applies them
                        // and any other answer cancels them; if they cannot be applied they are
                        // cancelled without asking.
                        QuestionResponses response = ServiceLocator.Current.GetInstance<INotifyUser>().Ask(DisplayModules.Resources.LocalizationResources.dlgApplyMappingChanges,
                            QuestionResponses.YesNo, QuestionIcons.Question);
                        if (response == QuestionResponses.Yes)
                        {
                            _adorner.FunctionBlockConfigurationControl.ApplyAllCommand.Execute(null);
                        }
                        else
                        {
                            _adorner.FunctionBlockConfigurationControl.CancelAllCommand.Execute(null);
                        }
                    }
                    else
                    {
                        _adorner.FunctionBlockConfigurationControl.CancelAllCommand.Execute(null);
                    }
                    
                    if (_timer != null)
                    {
                        _timer.Start();
                    }
                }
            }
        }



        /// <summary>
        /// Handles the double click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Acts only when the block has a base object and sits inside a workspace view with a
            // presenter; otherwise the double click is ignored.
            if (_viewModel != null && _viewModel.BaseObject != null)
            {
                ModuleProgramWorkspaceView view = TreeHelper.FindVisualAncestor<ModuleProgramWorkspaceView>(this);
                if (view != null && view.Presenter != null)
                {
                    ProgramWorkspacePresenter workSpacePresenter = view.Presenter;

                    // A template function block shows its root address with "0" appended; any
                    // other block shows its own descriptor.
                    TemplateFunctionBlock templateFunctionBlock = _viewModel.BaseObject as TemplateFunctionBlock;
                    string descriptorToShow = (templateFunctionBlock != null)
                                                  ? templateFunctionBlock.RootAddress + "0"
                                                  : _viewModel.Descriptor;  // Double clicking on a function block should show the root address;

                    workSpacePresenter.ShowAddress(descriptorToShow, false);
                }
            }
        }
    }
}
