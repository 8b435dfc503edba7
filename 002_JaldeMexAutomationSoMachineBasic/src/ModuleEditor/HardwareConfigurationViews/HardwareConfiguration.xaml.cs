/*
 * Hosts the hardware configuration view, where the user picks and rearranges the CPU, an optional
 * bus coupler, up to two cartridge slots and a row of extension modules held by a presenter that
 * arrives as the DataContext. Mouse drags, keyboard drags started from the catalogue, and arrow
 * keys all end up setting the presenter's DraggedDevice, DragOverPosition or SelectedIndex and
 * then calling its commands. Both positions use one encoding: -2 the bus coupler, -1 the CPU, 0 to
 * Count-1 the modules, and 100 or 200 the two cartridge slots. Once the presenter reports a new
 * selection, a green border is moved onto the matching element, and clicks publish events that
 * open configuration pages. The presenter must be in place before the first Loaded event, since
 * nearly every handler dereferences it.
 */
#region Using Directives

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Catalog.DisplayCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.DragAndDrop;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Events.HardwareTree;
using ModuleEditorResources = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.BrandIdentity.Common.Helpers;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.HardwareConfigurationViews
{
    using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
    /// <summary>
    /// Interaction logic for HardwareConfiguration.xaml
    /// </summary>
    public partial class HardwareConfiguration : DragableFromCatalogueUserControl
    {
        /// <summary>
        /// Presenter taken from the DataContext; every handler here reads or drives it, so it must
        /// be set before any input is handled.
        /// </summary>
        HardwareConfigurationPresenter _hardwareConfigurationPresenter;

        /// <summary>
        /// True until the first Loaded event, so the initial selection is published only once
        /// however often the view is loaded again.
        /// </summary>
        bool _firstLoad;

        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareConfiguration"/> class.
        /// </summary>
        public HardwareConfiguration()
        {
            // Must run first so the named elements from the XAML (borders, list box, rectangles)
            // exist before anything below or any handler touches them.
            this.InitializeComponent();

            // Lets the control itself take keyboard focus, which AskReplaceConfirmation and the
            // arrow-key handling rely on after a dialog or a move.
            this.Focusable = true;

            // Pixel offsets handed to the base drag setup for placing and sizing the dragged
            // visual relative to the pointer.
            this.InitializeDragAndDrop(
                draggedUserControlLeftOffset: 50,
                draggedUserControlTopOffset: 20,
                draggedUserControlVisualWidthOffset: 0,
                draggedUserControlVisualHeightOffset: 30);

            // Static event: keyboard drags started anywhere in the catalog reach every loaded
            // instance of this view. Unloading releases the subscription, so a closed view is not
            // held, and loading takes it again.
            DragableFromCatalogueUserControl.KeyBoardDragStartEvent += this.ModuleEditorKeyBoardDragStartEvent;

            // The presenter is picked up here rather than in the constructor, because the
            // DataContext is only assigned after construction.
            this.DataContextChanged += this.OnDataContextChanged;
            this.Loaded += ModuleEditorViewLoaded;
            this.Unloaded += ModuleEditorViewUnloaded;

            // Marks the next Loaded event as the first one.
            _firstLoad = true;
        }
        
        /// <summary>
        /// Keeps the first presenter-typed DataContext and listens for its property changes; any
        /// other value, including null, leaves the stored presenter in place.
        /// </summary>
        void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var newValue = e.NewValue as HardwareConfigurationPresenter;
            if (newValue != null)
            {
                _hardwareConfigurationPresenter = newValue;
                // Property changes drive the selection highlight in
                // HardwareConfigurationPresenterPropertyChanged.
                _hardwareConfigurationPresenter.PropertyChanged += HardwareConfigurationPresenterPropertyChanged;
            }
        }

        /// <summary>
        /// Moves the green selection border to the element that matches the presenter's
        /// SelectedIndex and CurrentConfigurationType, using the index encoding: -1 for CPU-level
        /// parts, list indexes for modules, and 100 or 200 for cartridges.
        /// </summary>
        void HardwareConfigurationPresenterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Only these two properties affect which border is highlighted; all other
            // notifications are ignored.
            if (propertyChangedEventArgs.PropertyName == "SelectedIndex" ||
                propertyChangedEventArgs.PropertyName == "CurrentConfigurationType")
            {
                 // Clears the previous highlight first, so at most one border is marked even when
                 // no branch below finds a new one.
                 CleanBorderStyle(null);

                // CPU selected: the border is picked by the kind of page open. Analog output,
                // digital input and digital output pages leave the CPU with no highlight.
                if (_hardwareConfigurationPresenter.SelectedIndex == -1)
                {
                    switch (_hardwareConfigurationPresenter.CurrentConfigurationType)
                    {
                        case ConfigurationViewType.AnalogOutput:
                        case ConfigurationViewType.DigitalInput:
                        case ConfigurationViewType.DigitalOutput:
                            break;
                        case ConfigurationViewType.AnalogInput:
                            SetBorderStyleOnSelection(AnaInBorder);
                            break;
                        case ConfigurationViewType.EmbeddedDigitalInput:
                            SetBorderStyleOnSelection(DigiInBorder);
                            break;
                        case ConfigurationViewType.EmbeddedDigitalOutput:
                            SetBorderStyleOnSelection(DigiOutBorder);
                            break;
                        // Ethernet, CANopen manager and SNMP agent pages all share the one
                        // Ethernet border on the CPU.
                        case ConfigurationViewType.Ethernet:
                        case ConfigurationViewType.CanOpenManager:
                        case ConfigurationViewType.SnmpAgent:
                            SetBorderStyleOnSelection(EthernetBorder);
                            break;
                        case ConfigurationViewType.SerialLine1:
                           SetBorderStyleOnSelection(Sl1Border);
                           break;
                        case ConfigurationViewType.SerialLine2:
                           SetBorderStyleOnSelection(Sl2Border);
                           break;
                    }
                }
                // Item selected in the list
                else if (_hardwareConfigurationPresenter.SelectedIndex >= 0
                                && _hardwareConfigurationPresenter.SelectedIndex < _hardwareConfigurationPresenter.ModuleDeviceViewModels.Count)
                {
                    // A module from the list is selected. The page type is turned into a fragment
                    // of a border name inside that module's template. Temperature and generic I/O
                    // pages reuse the analog input border. An empty fragment means no highlight.
                    string typeName = string.Empty;

                    switch ((_hardwareConfigurationPresenter.CurrentConfigurationType))
                    {
                        case ConfigurationViewType.AnalogInput:
                            typeName = "AnaIn";
                            break;
                        case ConfigurationViewType.AnalogInputTemperature:
                            typeName = "AnaIn";
                            break;
                        case ConfigurationViewType.GenericModuleIOPage:
                            typeName = "AnaIn";
                            break;
                        case ConfigurationViewType.AnalogOutput:
                            typeName = "AnaOut";
                            break;
                        case ConfigurationViewType.DigitalInput:
                            typeName = "DigiIn";
                            break;
                        case ConfigurationViewType.DigitalOutput:
                            typeName = "DigiOut";
                            break;
                        case ConfigurationViewType.EmbeddedDigitalInput:
                        case ConfigurationViewType.EmbeddedDigitalOutput:
                        default:
                            break;
                    }

                    // ContainerFromIndex returns null while the list item has not been generated
                    // yet, in which case no border is marked.
                    var listBoxItem = RectListBox.ItemContainerGenerator.ContainerFromIndex(_hardwareConfigurationPresenter.SelectedIndex) as ListBoxItem;
                    if (listBoxItem != null && !string.IsNullOrEmpty(typeName))
                    {
                        // Takes the first Border in depth-first order whose Name contains the
                        // fragment. For example, with AnalogOutput, the first border whose name
                        // contains "AnaOut" gets the highlight.
                        var rectBorder = FindVisualChildren<Border>(listBoxItem).FirstOrDefault(b => !string.IsNullOrEmpty(b.Name) && b.Name.Contains(typeName));
                        if (rectBorder != null)
                        {
                            SetBorderStyleOnSelection(rectBorder);
                        }
                    }
                }
                else if (_hardwareConfigurationPresenter.SelectedIndex == 100)
                {
                    // Cartridge 1 (selection 100): the cartridge analog input page and the plain
                    // analog input page both map to the same C1 border.
                    switch (_hardwareConfigurationPresenter.CurrentConfigurationType)
                    {
                        case ConfigurationViewType.AnalogInput:
                        case ConfigurationViewType.Cartridge1_AnalogInput:
                            SetBorderStyleOnSelection(C1AnaInBorder);
                            break;
                        case ConfigurationViewType.AnalogOutput:
                            SetBorderStyleOnSelection(C1AnaOutBorder);
                            break;
                        case ConfigurationViewType.DigitalInput:
                            SetBorderStyleOnSelection(C1DigiInBorder);
                            break;
                        case ConfigurationViewType.DigitalOutput:
                            SetBorderStyleOnSelection(C1DigiOutBorder);
                            break;
                        case ConfigurationViewType.SerialLine1:
                           SetBorderStyleOnSelection(C1SerialLineBorder);
                           break;
                        case ConfigurationViewType.EmbeddedDigitalInput:
                        case ConfigurationViewType.EmbeddedDigitalOutput:
                        default:
                            break;
                    }
                }
                else if (_hardwareConfigurationPresenter.SelectedIndex == 200)
                {
                    // Cartridge 2 (selection 200) mirrors the cartridge 1 mapping onto the C2
                    // borders.
                    switch (_hardwareConfigurationPresenter.CurrentConfigurationType)
                    {
                        case ConfigurationViewType.AnalogInput:
                        case ConfigurationViewType.Cartridge1_AnalogInput:
                            SetBorderStyleOnSelection(C2AnaInBorder);
                            break;
                        case ConfigurationViewType.AnalogOutput:
                            SetBorderStyleOnSelection(C2AnaOutBorder);
                            break;
                        case ConfigurationViewType.DigitalInput:
                            SetBorderStyleOnSelection(C2DigiInBorder);
                            break;
                        case ConfigurationViewType.DigitalOutput:
                            SetBorderStyleOnSelection(C2DigiOutBorder);
                            break;
                        case ConfigurationViewType.SerialLine1:
                           SetBorderStyleOnSelection(C2SerialLineBorder);
                            break;
                        case ConfigurationViewType.EmbeddedDigitalInput:
                        case ConfigurationViewType.EmbeddedDigitalOutput:
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the visual tree exists, so the selection published here can be highlighted;
        /// later Loaded events only take the keyboard drag subscription again.
        /// </summary>
        void ModuleEditorViewLoaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // The constructor has already subscribed, so removing before adding keeps exactly one
            // subscription from this instance on the first and every later load.
            DragableFromCatalogueUserControl.KeyBoardDragStartEvent -= this.ModuleEditorKeyBoardDragStartEvent;
            DragableFromCatalogueUserControl.KeyBoardDragStartEvent += this.ModuleEditorKeyBoardDragStartEvent;
            if (_firstLoad)
            {
                _firstLoad = false;
                // Publishes the presenter's current selection so the rest of the editor, and the
                // highlight above, match it once the visual tree exists.
                _hardwareConfigurationPresenter.PublishSelectionChange();
            }
        }

        void ModuleEditorViewUnloaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Drops the static subscription so an unloaded view stops reacting to catalogue
            // keyboard drags.
            DragableFromCatalogueUserControl.KeyBoardDragStartEvent -= this.ModuleEditorKeyBoardDragStartEvent;
        }

        /// <summary>
        /// Handles a keyboard drag from the catalogue, where e.Item is the catalogue reference. The
        /// reference is classified as CPU, cartridge or, failing both, extension module; the target
        /// position is chosen without any pointer; and the matching presenter command is run,
        /// followed by a selection publish.
        /// </summary>
        void ModuleEditorKeyBoardDragStartEvent(object sender, CustomerSoftware.Pace.ShellToolkit.Extensions.EventArgs<string> e)
        {
            // Without edit rights the keyboard drag is ignored entirely and nothing is changed.
            if (!_hardwareConfigurationPresenter.ApplicationContext.CanEditConfiguration)
            {
                return;
            }

           // CPU reference: the whole CPU is replaced, so the position is -1.
           if (_hardwareConfigurationPresenter.IsCpu(e.Item))
            {
                _hardwareConfigurationPresenter.DraggedDevice = new CpuDeviceObject { Reference = e.Item };
                _hardwareConfigurationPresenter.DragOverPosition = -1;

               // Replacement needs both the user's Yes in the CPU replace dialog and a reference
               // that differs from the current CPU's reference.
               if (this.AskReplaceConfirmation(_hardwareConfigurationPresenter.DraggedDevice.Reference, _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu.Reference, true)
                    && !_hardwareConfigurationPresenter.DraggedDevice.Reference.Equals(_hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu.Reference))
                {
                    _hardwareConfigurationPresenter.ReplaceCpuCommand.Execute(null);
                    _hardwareConfigurationPresenter.PublishSelectionChange();
                }
            }
            else if (_hardwareConfigurationPresenter.IsCartridge(e.Item))
            {
                // Cartridge reference: the dragged cartridge is built from the catalogue reference
                // alone.
                _hardwareConfigurationPresenter.DraggedDevice = new CartridgeObject { Reference = e.Item };
                // This value is always overwritten just below by the slot rule based on the
                // current configuration.
                _hardwareConfigurationPresenter.DragOverPosition = Cartridge2SlotRect == sender ? 200 : 100;


               // Slot rule: slot 2 (200) only when slot 1 is already filled and the CPU allows
               // more than one cartridge; otherwise slot 1 (100). For example, MaxCartridge 2 with
               // Cartridge1 present gives 200; MaxCartridge 1 always gives 100.
               if (_hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1 != null
                    && _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu.MaxCartridge > 1)
                {
                    _hardwareConfigurationPresenter.DragOverPosition = 200;
                }
                else
                {
                    _hardwareConfigurationPresenter.DragOverPosition = 100;
                }

                // Placement goes ahead by default; it only asks when the chosen slot already holds
                // a cartridge with a reference.
                var shouldPlaceCartridge = true;

                if (_hardwareConfigurationPresenter.DragOverPosition == 200
                    && _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge2 != null
                    && _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge2.Reference != null)
                {
                    shouldPlaceCartridge = AskReplaceConfirmation(_hardwareConfigurationPresenter.DraggedDevice.Reference, _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge2.Reference, false, true);
                }

                if (_hardwareConfigurationPresenter.DragOverPosition == 100
                   && _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1 != null
                   && _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1.Reference != null)
                {
                    shouldPlaceCartridge = AskReplaceConfirmation(_hardwareConfigurationPresenter.DraggedDevice.Reference, _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1.Reference, false, true);
                }

                // A No answer in either replace dialog cancels the placement.
                if (shouldPlaceCartridge)
                {
                    _hardwareConfigurationPresenter.PlaceCartridgeCommand.Execute(null);
                    _hardwareConfigurationPresenter.PublishSelectionChange();
                }
            }
            else
            {
                // Any other reference is treated as an extension module and appended after the
                // last module, so the position equals the current module count.
                _hardwareConfigurationPresenter.DraggedDevice = new ModuleExtensionObject { Reference = e.Item };
                _hardwareConfigurationPresenter.DragOverPosition = _hardwareConfigurationPresenter.ModuleDeviceViewModels.Count;

                // The presenter decides whether another extension may be added; if not, nothing
                // happens and nothing is published.
                if (_hardwareConfigurationPresenter.AddExtensionCommandCanExecute())
                {
                    _hardwareConfigurationPresenter.AddExtensionCommandExecute();
                    _hardwareConfigurationPresenter.PublishSelectionChange();
                }
            }
        }

        /// <summary>
        /// Starts a mouse drag of the selected device. A snapshot of the element is shown as a 60
        /// by 60 adorner, and the device is wrapped as DraggedObject&lt;DeviceObject&gt;, which
        /// DropElement reads and IsDraggedFromCatalog treats as an internal move.
        /// </summary>
        void MouseDownMethode(object sender, MouseEventArgs e)
        {
            var draggedFrameworkElement = sender as FrameworkElement;

            // Only runs when something other than the CPU or bus coupler is selected (a module, or
            // a cartridge at 100 or 200).
            if (_hardwareConfigurationPresenter.SelectedIndex >= 0 && draggedFrameworkElement != null)
            {
                // The actual size is truncated to whole pixels for the bitmap below.
                var actualWidth = Convert.ToDouble(draggedFrameworkElement.GetValue(ActualWidthProperty), CultureInfo.InvariantCulture);
                var actualHeight = Convert.ToDouble(draggedFrameworkElement.GetValue(ActualHeightProperty), CultureInfo.InvariantCulture);

                var adonerImage = new Image();
                // Renders the element at 96 DPI with premultiplied alpha, so its pixel size
                // matches its layout size in device-independent units.
                var rtb = new RenderTargetBitmap((int)actualWidth, (int)actualHeight, 96, 96, PixelFormats.Pbgra32);
                rtb.Render(draggedFrameworkElement);

                adonerImage.Source = BitmapFrame.Create(rtb);
                adonerImage.Width = 60;
                adonerImage.Height = 60;

                // The adorner goes on the adorner layer of the nearest ContainerControl ancestor,
                // so the drag image can follow the pointer across the whole container.
                var container = this.GetVisualAncestor<ContainerControl>();
                DragAndDropIconManager.Instance.SetAdorner(new DragDropDeviceAdorner(this, adonerImage), AdornerLayer.GetAdornerLayer(container), this);

                // Only device view models carry a DeviceObject to drag; other DataContexts leave
                // the adorner shown but start no drag.
                var dataContext = draggedFrameworkElement.DataContext as HardwareDeviceViewModel<DeviceObject>;
                if (dataContext != null)
                {
                    try
                    {
                        // DoDragDrop blocks until the drop completes or is cancelled, so
                        // DropElement has run by the time it returns. A COMException raised by the
                        // drag is ignored.
                        DragDrop.DoDragDrop(this, new DraggedObject<DeviceObject>(dataContext.DeviceObject), DragDropEffects.Copy);
                    }
                    catch (COMException)
                    {
                        // do nothing 
                    }
                }
            }
        }

        /// <summary>
        /// Shows the not-allowed cursor for the whole drag when the configuration cannot be edited;
        /// otherwise the system's default drag cursors are used.
        /// </summary>
        protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
        {
            if (SoMachineBasicContext.Instance.ApplicationContext.CanEditConfiguration)
            {
                e.UseDefaultCursors = true;
            }
            else
            {
                e.UseDefaultCursors = false;

                Mouse.SetCursor(Cursors.No);
            }

            // Marks the feedback as handled so the cursor set here is not replaced further up.
            e.Handled = true;
        }

        /// <summary>
        /// Central drop handler for every target. It resets the drag-over animation, checks edit
        /// rights, reads the dragged device, turns the slot type into a DragOverPosition
        /// (redirecting where needed), then passes the work to DropCpu, DropCartridge or
        /// DropExtension. isReplaced separates dropping onto a module (replace) from dropping
        /// between modules (insert).
        /// </summary>
        private void DropElement(object target, DragEventArgs args, SlotType slotType, bool isReplaced)
        {
            var targetElement = target as FrameworkElement;

            if (targetElement != null)
            {
                // Drops outside any slot have no highlighted target, so no animation is stopped
                // for them.
                if (slotType != SlotType.Outside)
                {
                    // A slot rectangle may name the element it highlights through its Tag; the
                    // animation is stopped on that element, matching OnDragEnter and OnDragLeave.
                    var sender = targetElement as Rectangle;

                    if (sender != null && sender.Tag != null)
                    {
                        targetElement = sender.Tag as FrameworkElement ?? targetElement;
                    }

                    this.StopDragOverAnimations(targetElement);
                }

                // Animations are stopped before this check so the highlight is cleared even when
                // the drop is refused.
                if (!_hardwareConfigurationPresenter.ApplicationContext.CanEditConfiguration)
                {
                    return;
                }

                // Pending mapping changes are offered for applying before the hardware layout
                // changes under them.
                if (_hardwareConfigurationPresenter.AttachedView.IsConfigurationApplyable())
                {
                    _hardwareConfigurationPresenter.AttachedView.AskApplyMappingChanges();
                }

                // Null when the drag data holds neither an internal device nor a catalogue
                // reference; the second switch below is then skipped.
                _hardwareConfigurationPresenter.DraggedDevice = this.GetDraggedObjectFromDragEventArg(args);
                // True only for catalogue drags (string payload); internal moves carry a
                // DeviceObject payload instead.
                bool draggedFromCatalog = IsDraggedFromCatalog(args);

                switch (slotType)
                {
                    case SlotType.Cpu:
                        _hardwareConfigurationPresenter.DragOverPosition = -1;
                        break;

                    // A CPU dropped on a cartridge slot is redirected to a CPU replacement;
                    // anything else targets slot 1 (100).
                    case SlotType.Cartridge1:
                        if (_hardwareConfigurationPresenter.DraggedDevice is CpuDeviceObject)
                        {
                            slotType = SlotType.Cpu;
                            _hardwareConfigurationPresenter.DragOverPosition = -1;
                        }
                        else
                        {
                            _hardwareConfigurationPresenter.DragOverPosition = 100;
                        }

                        break;

                    case SlotType.Cartridge2:
                        if (_hardwareConfigurationPresenter.DraggedDevice is CpuDeviceObject)
                        {
                            slotType = SlotType.Cpu;
                            _hardwareConfigurationPresenter.DragOverPosition = -1;
                        }
                        else
                        {
                            _hardwareConfigurationPresenter.DragOverPosition = 200;
                        }
                        break;

                    // Extension slot: the position is the target module's index in the list, or -1
                    // when the target's DataContext is not a module view model.
                    case SlotType.Extension:

                        var dataContext = targetElement.DataContext as ModuleDeviceViewModel;

                        if (dataContext == null)
                        {
                            _hardwareConfigurationPresenter.DragOverPosition = -1;
                        }
                        else
                        {
                            _hardwareConfigurationPresenter.DragOverPosition = _hardwareConfigurationPresenter.ModuleDeviceViewModels.IndexOf(dataContext);
                        }

                        break;

                    // Outside drops: CPUs and cartridges are refused while the bus coupler is
                    // shown. Cartridges use the same slot rule as the keyboard path. Modules get
                    // their position later in DropExtension.
                    case SlotType.Outside:
                        if (_hardwareConfigurationPresenter.DraggedDevice is CpuDeviceObject)
                        {
                            if (_hardwareConfigurationPresenter.ShowBusCoupler)
                            {
                                return;
                            }
                            _hardwareConfigurationPresenter.DragOverPosition = -1;
                        }
                        else if (_hardwareConfigurationPresenter.DraggedDevice is CartridgeObject)
                        {
                            if (_hardwareConfigurationPresenter.ShowBusCoupler)
                            {
                                return;
                            }
                            if (_hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1 != null
                                && _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu.MaxCartridge > 1)
                            {
                                _hardwareConfigurationPresenter.DragOverPosition = 200;
                            }
                            else
                            {
                                _hardwareConfigurationPresenter.DragOverPosition = 100;
                            }
                        }
                        break;
                }

                // Only devices with a non-empty reference are placed.
                if (_hardwareConfigurationPresenter.DraggedDevice != null
                    && !string.IsNullOrEmpty(_hardwareConfigurationPresenter.DraggedDevice.Reference))
                {
                    switch (slotType)
                    {
                        case SlotType.Cpu:
                            DropCpu(draggedFromCatalog, false);
                            break;
                        case SlotType.Cartridge1:
                        case SlotType.Cartridge2:
                            DropCartridge(draggedFromCatalog, false);
                            break;
                        // Only extension modules are handled when dropped on a module; a CPU or
                        // cartridge dropped there does nothing.
                        case SlotType.Extension:
                            var moduleExtension = _hardwareConfigurationPresenter.DraggedDevice as ModuleExtensionObject;
                            if (moduleExtension != null)
                            {
                                DropExtension(draggedFromCatalog, isReplaced, false);
                            }

                            break;

                        // Outside drops route by device type, with the same bus coupler
                        // restriction as above.
                        case SlotType.Outside:
                            if (_hardwareConfigurationPresenter.DraggedDevice is CpuDeviceObject)
                            {
                                if (!_hardwareConfigurationPresenter.ShowBusCoupler)
                                {
                                    DropCpu(draggedFromCatalog, true);
                                }
                            }

                            else if (_hardwareConfigurationPresenter.DraggedDevice is CartridgeObject)
                            {
                                if (!_hardwareConfigurationPresenter.ShowBusCoupler)
                                {
                                    DropCartridge(draggedFromCatalog, true);
                                }
                            }

                            else if (_hardwareConfigurationPresenter.DraggedDevice is ModuleExtensionObject)
                            {
                                DropExtension(draggedFromCatalog, isReplaced, true);
                            }

                            break;
                    }
                }
            }

            // Runs on every path that does not return early, removing the drag image set up in
            // MouseDownMethode.
            DragAndDropIconManager.Instance.RemoveAdorner();

            args.Handled = true;
            // Gives focus back to the scroll area so keyboard navigation keeps working after the
            // drop.
            scroll.Focus();
        }


        /// <summary>
        /// Replaces the current CPU with the dragged one. Anything that is not a CPU, or that the
        /// command refuses, gets an invalid-module warning.
        /// </summary>
        private void DropCpu(bool draggedFromCatalog, bool isInOutsideZone)
        {
            var source = _hardwareConfigurationPresenter.DraggedDevice as CpuDeviceObject;
            if (source != null && _hardwareConfigurationPresenter.ReplaceCpuCommand.CanExecute(null))
            {
                var dest = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu;

                // A CPU dropped onto an identical reference is skipped with no dialog; otherwise
                // the user must confirm the replacement.
                if (!source.Reference.Equals(dest.Reference) && this.AskReplaceConfirmation(source.Reference, dest.Reference, true))
                {
                    // A backup of the PLC is taken before the replacement changes it.
                    PlcHelper.CreatePlcBackup(_hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc);
                    // Clears the highlight now, because the replaced CPU's borders may no longer
                    // fit the new selection.
                    CleanBorderStyle(null);
                    _hardwareConfigurationPresenter.ReplaceCpuCommand.Execute(null);
                    _hardwareConfigurationPresenter.PublishSelectionChange();
                }
            }
            else
            {
                DialogBoxHelper.Display(
                    ModuleEditorResources.dlgInvalidModuleMessage,
                    ModuleEditorResources.dlgInvalidOperationTitle,
                    InformationLevel.Warning);
            }
        }

        /// <summary>
        /// Adds, moves or replaces extension modules. Outside drops append at the end; drops on a
        /// module either replace it or insert after it, with DragOverPosition adjusted so the
        /// presenter's add or move command lands the module in the right place.
        /// </summary>
        private void DropExtension(bool draggedFromCatalog, bool isReplaced, bool isInOutsideZone)
        {
            // Non-module references fall through to the warnings at the end: a CPU or cartridge
            // gets a dialog, any other reference is silently ignored.
            if (_hardwareConfigurationPresenter.IsModule(_hardwareConfigurationPresenter.DraggedDevice.Reference))
            {
                if (isInOutsideZone)
                {
                    // From the catalogue the new module goes after the last one (Count); a moved
                    // module is already in the list, so the last index is Count-1. For example,
                    // with 4 modules the catalogue gives 4 and a move gives 3.
                    _hardwareConfigurationPresenter.DragOverPosition = draggedFromCatalog ? _hardwareConfigurationPresenter.ModuleDeviceViewModels.Count : _hardwareConfigurationPresenter.ModuleDeviceViewModels.Count - 1;

                    if (draggedFromCatalog)
                    {
                        if (_hardwareConfigurationPresenter.AddExtensionCommandCanExecute())
                        {
                            _hardwareConfigurationPresenter.AddExtensionCommandExecute();
                        }
                    }
                    else if (_hardwareConfigurationPresenter.MoveExtensionCommandCanExecute())
                    {
                        _hardwareConfigurationPresenter.MoveExtensionCommandExecute();
                    }

                    _hardwareConfigurationPresenter.PublishSelectionChange();
                }
                else
                {
                    // Replace: the module under the pointer is swapped for the dragged one.
                    if (isReplaced)
                    {
                        ModuleExtensionObject source = _hardwareConfigurationPresenter.DraggedDevice as ModuleExtensionObject;
                        // Stays null when the position is outside the module list, which cancels
                        // the replacement.
                        ModuleExtensionObject dest = null;
                        if (_hardwareConfigurationPresenter.DragOverPosition >= 0
                            && _hardwareConfigurationPresenter.DragOverPosition < _hardwareConfigurationPresenter.ModuleDeviceViewModels.Count)
                        {
                            dest = _hardwareConfigurationPresenter.ModuleDeviceViewModels[_hardwareConfigurationPresenter.DragOverPosition].DeviceObject as ModuleExtensionObject;
                        }

                        // The module under the pointer is replaced; a moved module's target after
                        // the source then shifts down by one once the source is removed. Example:
                        // source 1 dropped on module 3 replaces it, then at index 2.
                        if (!draggedFromCatalog && _hardwareConfigurationPresenter.DragOverPosition > _hardwareConfigurationPresenter.SelectedIndex)
                        {
                            _hardwareConfigurationPresenter.DragOverPosition -= 1;
                        }

                        // No replacement when source and target are the same object or share the
                        // same reference.
                        if (source != null && dest != null)
                        {
                            if (!source.Equals(dest))
                            {
                                if (!source.Reference.Equals(dest.Reference))
                                {
                                    // With isCpu and isCartridge both false this returns true
                                    // without a dialog, so module replacements are never
                                    // confirmed.
                                    if (this.AskReplaceConfirmation(_hardwareConfigurationPresenter.DraggedDevice.Reference,
                                                                    dest.Reference, false))
                                    {
                                        // The first argument is true for a move within the
                                        // configuration and false for a catalogue drop.
                                        _hardwareConfigurationPresenter.ReplaceExpansion(!draggedFromCatalog, dest);
                                        _hardwareConfigurationPresenter.PublishSelectionChange();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Insert: a PLC backup comes first because the layout changes.
                        PlcHelper.CreatePlcBackup(_hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc);

                        // Inserts after the target. A catalogue drop on module 2 gives 3, and
                        // moving module 4 onto module 1 gives 2. Moving module 1 onto module 3
                        // keeps 3, matching the one-place shift when the source is removed, as
                        // described in the replace branch.
                        if (draggedFromCatalog || _hardwareConfigurationPresenter.DragOverPosition < _hardwareConfigurationPresenter.SelectedIndex)
                        {
                            _hardwareConfigurationPresenter.DragOverPosition += 1;
                        }

                        if (draggedFromCatalog)
                        {
                            if (_hardwareConfigurationPresenter.AddExtensionCommandCanExecute())
                            {
                                _hardwareConfigurationPresenter.AddExtensionCommandExecute();
                            }
                        }
                        else if (_hardwareConfigurationPresenter.MoveExtensionCommandCanExecute())
                        {
                            _hardwareConfigurationPresenter.MoveExtensionCommandExecute();
                        }

                        _hardwareConfigurationPresenter.PublishSelectionChange();
                    }
                }
            }
            else
            {
                // Warnings tell the user which kind of device cannot be placed among the
                // extensions.
                if (_hardwareConfigurationPresenter.IsCpu(_hardwareConfigurationPresenter.DraggedDevice.Reference))
                {
                    DialogBoxHelper.Display(
                        ModuleEditorResources.dlgInvalidCpuMessage,
                        ModuleEditorResources.dlgInvalidOperationTitle,
                        InformationLevel.Warning);
                }
                else if (_hardwareConfigurationPresenter.IsCartridge(_hardwareConfigurationPresenter.DraggedDevice.Reference))
                {
                    DialogBoxHelper.Display(
                        ModuleEditorResources.dlgInvalidCartridgeMessage,
                        ModuleEditorResources.dlgInvalidOperationTitle,
                        InformationLevel.Warning);
                }
            }
        }

        /// <summary>
        /// Places a cartridge from the catalogue or moves one between the two slots (100 and 200).
        /// The same cartridge already in the target slot is a no-op, and a different cartridge
        /// there must be confirmed. Anything that is not a cartridge gets a placement warning.
        /// </summary>
        private void DropCartridge(bool draggedFromCatalog, bool isInOutsideZone)
        {
            var source = _hardwareConfigurationPresenter.DraggedDevice as CartridgeObject;
            if (source != null && _hardwareConfigurationPresenter.IsCartridge(source.Reference))
            {
                // When the command refuses, nothing happens and no warning is shown.
                if (_hardwareConfigurationPresenter.PlaceCartridgeCommand.CanExecute(null))
                {
                    // Outside drops use the slot chosen in DropElement and never ask before
                    // replacing.
                    if (isInOutsideZone)
                    {
                        // A backup is taken before any placement.
                        PlcHelper.CreatePlcBackup(_hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc);

                        bool shouldAddCartridge = true;

                        // The same cartridge already sitting in the chosen slot is not placed
                        // again.
                        if (_hardwareConfigurationPresenter.DragOverPosition == 200)
                        {
                            var cartridge = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge2;
                            if (null != cartridge && cartridge.Reference != null && source.Equals(cartridge))
                            {
                                shouldAddCartridge = false;
                            }
                        }
                        else if (_hardwareConfigurationPresenter.DragOverPosition == 100)
                        {
                            var cartridge = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1;
                            if (null != cartridge && cartridge.Reference != null && source.Equals(cartridge))
                            {
                                shouldAddCartridge = false;
                            }
                        }

                        if (shouldAddCartridge)
                        {
                            _hardwareConfigurationPresenter.PlaceCartridgeCommand.Execute(null);
                            _hardwareConfigurationPresenter.PublishSelectionChange();
                        }
                    }
                    else
                    {
                        // Dropped directly on a slot rectangle.
                        bool shouldMoveCartridge = true;

                        // Another cartridge in the target slot is replaced only once the user
                        // confirms it, as for a keyboard placement.
                        if (_hardwareConfigurationPresenter.DragOverPosition == 100)
                        {
                            var cartridge = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1;
                            // The same cartridge dropped back on its own slot is a no-op.
                            if (null != cartridge && cartridge.Reference != null && source.Equals(cartridge))
                            {
                                shouldMoveCartridge = false;
                            }
                            else if (null != cartridge && cartridge.Reference != null)
                            {
                                shouldMoveCartridge = AskReplaceConfirmation(source.Reference, cartridge.Reference, false, true);
                            }
                        }
                        else if (_hardwareConfigurationPresenter.DragOverPosition == 200)
                        {
                            var cartridge = _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge2;
                            if (null != cartridge && cartridge.Reference != null && source.Equals(cartridge))
                            {
                                shouldMoveCartridge = false;
                            }
                            else if (null != cartridge && cartridge.Reference != null)
                            {
                                shouldMoveCartridge = AskReplaceConfirmation(source.Reference, cartridge.Reference, false, true);
                            }
                        }

                        // Catalogue drops go through the command; moves are done here directly.
                        if (shouldMoveCartridge)
                        {
                            if (draggedFromCatalog)
                            {
                                _hardwareConfigurationPresenter.PlaceCartridgeCommand.Execute(null);
                            }
                            else
                            {
                                // A moved cartridge comes from the other slot: that slot is
                                // emptied, the cartridge's I/O addresses are recomputed for the
                                // new slot number, and then it is assigned there. For example, a
                                // move to 200 clears Cartridge1 and assigns Cartridge2.
                                if (_hardwareConfigurationPresenter.DragOverPosition == 200)
                                {
                                    _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1 = null;
                                    PlcHelper.UpdateIoAddressForCartridge(source, 200);
                                    _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge2 = source;
                                }
                                if (_hardwareConfigurationPresenter.DragOverPosition == 100)
                                {
                                    _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge2 = null;
                                    PlcHelper.UpdateIoAddressForCartridge(source, 100);
                                    _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cartridge1 = source;
                                }
                                // Hardware errors are recomputed after the direct assignment.
                                _hardwareConfigurationPresenter.HardwareErrorManagementService.Refresh();
                            }
                            // Selects the slot the cartridge ended up in, using the 100 or 200
                            // encoding.
                            _hardwareConfigurationPresenter.SelectedIndex = _hardwareConfigurationPresenter.DragOverPosition;
                            _hardwareConfigurationPresenter.PublishSelectionChange();

                            // Program validation and message blocks are refreshed after both
                            // catalogue placement and moves.
                            ServiceLocator.Current.GetInstance<IProgramValidationService>().UpdateProgramValidation();
                            PlcHelper.UpdateMessageBlocks(_hardwareConfigurationPresenter.CurrentProject);
                        }
                    }
                }
            }
            else
            {
                DialogBoxHelper.Display(
                    ModuleEditorResources.dlgInvalidPlacementOnCartridgeSlotMessage,
                    ModuleEditorResources.dlgInvalidOperationTitle,
                    InformationLevel.Warning);
            }
        }

        /// <summary>
        /// Drop on the CPU rectangle. OnDragEnter falls back to CpuRect for untagged rectangles, so
        /// its animation is also stopped here.
        /// </summary>
        void OnCpuDrop(object sender, DragEventArgs e)
        {
            this.DropElement(sender, e, SlotType.Cpu, true);

            this.StopDragOverAnimations(CpuRect);
        }

        void OnCartridge1Drop(object sender, DragEventArgs e)
        {
            this.DropElement(sender, e, SlotType.Cartridge1, true);
        }

        void OnCartridge2Drop(object sender, DragEventArgs e)
        {
            this.DropElement(sender, e, SlotType.Cartridge2, true);
        }

        /// <summary>
        /// Drop onto a module body: the module is replaced.
        /// </summary>
        void OnExtensionReplace(object sender, DragEventArgs e)
        {
            this.DropElement(sender, e, SlotType.Extension, true);
        }

        /// <summary>
        /// Drop between or next to modules: the module is inserted rather than replaced.
        /// </summary>
        void OnExtensionDrop(object sender, DragEventArgs e)
        {
            this.DropElement(sender, e, SlotType.Extension, false);
        }

        /// <summary>
        /// Drop anywhere else in the view; position rules for this case live in DropElement and
        /// DropExtension.
        /// </summary>
        void OnOutsideDrop(object sender, DragEventArgs e)
        {
            this.DropElement(sender, e, SlotType.Outside, false);
        }

        /// <summary>
        /// Asks Yes/No before replacing a CPU or cartridge and returns true only on Yes. Any other
        /// kind returns true at once with no dialog, and isCpu wins when both flags are set.
        /// </summary>
        private bool AskReplaceConfirmation(string sourceRef, string destRef, bool isCpu, bool isCartridge = false)
        {
            string dlgWarningText;

            if (isCpu)
            {
                dlgWarningText = ModuleEditorResources.dlgReplaceCpuItemInstruction;
            }
            else if (isCartridge)
            {
                dlgWarningText = ModuleEditorResources.dlgReplaceCartridgeItemInstruction;
            }
            else
            {
                return true;
            }

            // The format gets the current device as argument 0 and the incoming device as argument
            // 1.
            var response = DialogBoxHelper.Ask(
                string.Format(dlgWarningText, destRef, sourceRef),
                ModuleEditorResources.dlgReplaceItemTitle,
                QuestionResponses.Yes | QuestionResponses.No,
                this);

            // Takes focus back after the modal dialog so the keyboard handlers of this view stay
            // active.
            this.Focus();
            return response == QuestionResponses.Yes;
        }

        /// <summary>
        /// Turns drag data into a DeviceObject. An internal move payload is read first and returned
        /// as is. A catalogue string is classified as CPU (brick references count as CPUs),
        /// cartridge, or otherwise an extension module. Errors reading either payload are logged
        /// and skipped.
        /// </summary>
        private DeviceObject GetDraggedObjectFromDragEventArg(DragEventArgs e)
        {
            try
            {
                if (e.Data.GetDataPresent(typeof(DraggedObject<DeviceObject>)))
                {
                    return ((DraggedObject<DeviceObject>)e.Data.GetData(typeof(DraggedObject<DeviceObject>))).Value;
                }
            }
            catch (Exception)
            {
                LoggerManager.Get<HardwareConfiguration>().LogInfo("Trying to drop Cpu/Module/Cartridge output MainWindow bounds");
            }

            try
            {
                // If we drop a Module from catalog.
                if (e.Data.GetDataPresent(typeof(DraggedObject<string>)))
                {
                    var draggedObject = (DraggedObject<string>)e.Data.GetData(typeof(DraggedObject<string>));

                    // Brick references are wrapped as CPU objects, so they take the CPU
                    // replacement path.
                    if (_hardwareConfigurationPresenter.IsCpu(draggedObject.Value) || _hardwareConfigurationPresenter.IsBrick(draggedObject.Value))
                    {
                        return new CpuDeviceObject { Reference = draggedObject.Value };
                    }

                    if (_hardwareConfigurationPresenter.IsCartridge(draggedObject.Value))
                    {
                        return new CartridgeObject(draggedObject.Value);
                    }

                    return new ModuleExtensionObject { Reference = draggedObject.Value };
                }
            }
            catch (Exception)
            {
                LoggerManager.Get<HardwareConfiguration>().LogInfo("Trying to drop Cpu/Module/Cartridge output MainWindow bounds");
            }

            // Neither payload type is present, or both reads failed.
            return null;
        }

        /// <summary>
        /// Null arguments or data count as not from the catalogue.
        /// </summary>
        private static bool IsDraggedFromCatalog(DragEventArgs e)
        {
            return e != null && e.Data != null && e.Data.GetDataPresent(typeof(DraggedObject<string>));
        }

        /// <summary>
        /// Plays the drag-over storyboard on the target if the resource exists as a Storyboard;
        /// otherwise nothing happens.
        /// </summary>
        private void StartDragOverAnimations(FrameworkElement target)
        {
            if (this.Resources.Contains("dragOverStartAnimationKey") && this.Resources["dragOverStartAnimationKey"] is Storyboard)
            {
                var storyBoard = this.Resources["dragOverStartAnimationKey"] as Storyboard;
                storyBoard.Begin(target);
            }
        }

        /// <summary>
        /// Counterpart to StartDragOverAnimations, using the stop storyboard resource.
        /// </summary>
        private void StopDragOverAnimations(FrameworkElement target)
        {
            if (this.Resources.Contains("dragOverStopAnimationKey") && this.Resources["dragOverStopAnimationKey"] is Storyboard)
            {
                var storyBoard = this.Resources["dragOverStopAnimationKey"] as Storyboard;
                storyBoard.Begin(target);
            }
        }

        /// <summary>
        /// With Ctrl held alone, Left and Right move the selected module through the presenter's
        /// move commands. Plain Left and Right move the selection across CPU, bus coupler and
        /// modules. Both cases end with SetFocusOnSelectedIndex.
        /// </summary>
        private void GridKeyDown(object sender, KeyEventArgs e)
        {
            // Modifiers must be exactly Control, and the key press of the Left Ctrl key itself is
            // ignored.
            if (Keyboard.Modifiers == ModifierKeys.Control && e.Key != Key.LeftCtrl)
            {
                if (e.Key == Key.Left && _hardwareConfigurationPresenter.MoveLeftCommandCanExecute())
                {
                    _hardwareConfigurationPresenter.MoveLeftCommandExecute();
                    this.SetFocusOnSelectedIndex();
                }
                else if (e.Key == Key.Right && _hardwareConfigurationPresenter.MoveRightCommandCanExecute())
                {
                    _hardwareConfigurationPresenter.MoveRightCommandExecute();
                    this.SetFocusOnSelectedIndex();
                }
            }
            else
            {
                // Left from module 0 gives -1, the CPU, or -2 when the bus coupler is shown, since
                // it sits between the CPU and the modules. Left from the CPU (-1), the bus coupler
                // (-2) or a cartridge (100, 200) does nothing.
                if (e.Key == Key.Left && _hardwareConfigurationPresenter.SelectedIndex > -1
                    && _hardwareConfigurationPresenter.SelectedIndex < _hardwareConfigurationPresenter.ModuleDeviceViewModels.Count)
                {
                    int idx = _hardwareConfigurationPresenter.SelectedIndex - 1;
                    if (idx == -1 && _hardwareConfigurationPresenter.ShowBusCoupler)
                    {
                        idx--;
                    }
                    _hardwareConfigurationPresenter.SelectedIndex = idx;
                    this.SetFocusOnSelectedIndex();
                }
                else if (e.Key == Key.Right && _hardwareConfigurationPresenter.SelectedIndex < _hardwareConfigurationPresenter.ModuleDeviceViewModels.Count - 1)
                {
                    // Right from the CPU (-1) gives module 0, and right from the bus coupler (-2)
                    // also gives 0 through the step below. Right from the last module does
                    // nothing, and with no modules Count-1 is -1, so nothing moves.
                    int idx = _hardwareConfigurationPresenter.SelectedIndex + 1;
                    if (idx == -1)
                    {
                        idx++;
                    }
                    _hardwareConfigurationPresenter.SelectedIndex = idx;
                    this.SetFocusOnSelectedIndex();
                }
            }
        }

        /// <summary>
        /// Focuses the element for the current selection and then always publishes it. Non-negative
        /// indexes, including 100 and 200, go through the list box, where an index with no
        /// generated container gets no focus.
        /// </summary>
        private void SetFocusOnSelectedIndex()
        {
            if (_hardwareConfigurationPresenter.SelectedIndex > -1)
            {
                var listboxitem = this.RectListBox.ItemContainerGenerator.ContainerFromIndex(_hardwareConfigurationPresenter.SelectedIndex) as ListBoxItem;

                if (listboxitem != null)
                {
                    listboxitem.Focus();
                }
            }
            else
                // Bus coupler
                if (_hardwareConfigurationPresenter.SelectedIndex == -2)
                {
                    this.busCouplerModule.Focus();
                }
                else // CPU
                {
                    this.cpuModule.Focus();
                }
            // Published even when no element could be focused.
            _hardwareConfigurationPresenter.PublishSelectionChange();
        }

        /// <summary>
        /// Mouse selection: an I/O scanner element selects the bus coupler (-2); any other element
        /// is mapped through GetIndexFromDevice. Without a device view model, that gives -1, the
        /// CPU.
        /// </summary>
        private void SelectItemFromMouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement rect = sender as FrameworkElement;

            if (rect != null)
            {
                if (rect.DataContext is IoScannerDeviceViewModel)
                {
                    _hardwareConfigurationPresenter.SelectedIndex = -2;
                }
                else
                {
                    HardwareDeviceViewModel<DeviceObject> viewModel = rect.DataContext as HardwareDeviceViewModel<DeviceObject>;
                    _hardwareConfigurationPresenter.SelectedIndex = this.GetIndexFromDevice(viewModel);
                }

                // Publishes the new selection, then clears the previous border highlight.
                _hardwareConfigurationPresenter.PublishSelectionChange();
                CleanBorderStyle(null);
            }

            // Leaves the event unhandled so the mouse press keeps routing to other handlers.
            e.Handled = false;
        }

        /// <summary>
        /// Starts a drag only while the left button is held during a mouse move.
        /// </summary>
        private void MoveSelectedItem(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.MouseDownMethode(sender, e);
            }
        }

        /// <summary>
        /// Gets the index for  the listbox selection with DeviceObject
        /// </summary>
        /// <param name="deviceToSelect">The device to select.</param>
        private int GetIndexFromDevice(HardwareDeviceViewModel<DeviceObject> deviceToSelect)
        {
            // No device means the CPU (-1).
            if (deviceToSelect == null)
            {
                return -1;
            }

            if (deviceToSelect.Equals(_hardwareConfigurationPresenter.PlcViewModel.CpuDeviceViewModel))
            {
                return -1;
            }

            if (deviceToSelect.Equals(_hardwareConfigurationPresenter.PlcViewModel.Cartridge1DeviceViewModel))
            {
                return 100;
            }

            if (deviceToSelect.Equals(_hardwareConfigurationPresenter.PlcViewModel.Cartridge2DeviceViewModel))
            {
                return 200;
            }

            // Modules map to their list position; a module not in the list gives -1 from IndexOf.
            var moduleDeviceToSelect = deviceToSelect as ModuleDeviceViewModel;
            if (moduleDeviceToSelect != null)
            {
                return _hardwareConfigurationPresenter.ModuleDeviceViewModels.IndexOf(moduleDeviceToSelect);
            }

            // Any other device view model type throws, naming the type.
            throw new NotImplementedException(string.Format("the index of device of type {0} can not be determined", deviceToSelect.GetType()));
        }

        /// <summary>
        /// Context menu Remove: runs the presenter's remove command only when it can execute.
        /// </summary>
        private void RectangleMenuClick(object sender, RoutedEventArgs e)
        {
            if (_hardwareConfigurationPresenter.RemoveDeviceCommand.CanExecute(null))
            {
                _hardwareConfigurationPresenter.RemoveDeviceCommand.Execute(null);
            }
        }

        /// <summary>
        /// Enables or disables every menu item at the moment the menu opens, from
        /// RemoveDeviceCommand.CanExecute, so the state is current for that selection.
        /// </summary>
        private void RectangleMenuOpened(object sender, RoutedEventArgs e)
        {
            var contextMenu = sender as ContextMenu;

            if (contextMenu != null)
            {
                foreach (var item in contextMenu.Items)
                {
                    var menuItem = item as MenuItem;

                    if (menuItem != null)
                    {
                        menuItem.IsEnabled = _hardwareConfigurationPresenter.RemoveDeviceCommand.CanExecute(null);
                    }
                }
            }
        }

        /// <summary>
        /// When the configuration has messages above None, asks for the controller item to be shown
        /// with no specific device.
        /// </summary>
        private void ShowErrorsClick(object sender, MouseButtonEventArgs e)
        {
            if (this._hardwareConfigurationPresenter != null && this._hardwareConfigurationPresenter.MaxErrorLevel != DeviceMessageLevel.None)
            {
                var eventArgs = new CurrentConfigurationItemChangeEventArgs { Type = ModuleHardwareTreeItemType.Controller, Device = null };
                PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(eventArgs);
            }
        }

        /// <summary>
        /// Select the specified element in the HardwareDeviceTree
        /// </summary>
        /// <param name="type">The type of the element to select</param>
        /// <param name="device">The device object</param>
        private void Select(ModuleHardwareTreeItemType type, DeviceObject device, int serialPortNumber = 0)
        {
            // The presenter is sent as the Sender, so listeners can tell the event came from this
            // view.
            PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(new CurrentConfigurationItemChangeEventArgs
            {
                Type = type,
                SerialLinePortNumber = serialPortNumber,
                Device = device,
                Sender = this._hardwareConfigurationPresenter
            });
        }

        /// <summary>
        /// Publishes CPU selection only when the CPU is not already selected (-1), which avoids
        /// re-publishing the same item.
        /// </summary>
        private void SelectCurrentCpu()
        {
            if (_hardwareConfigurationPresenter.SelectedIndex != -1)
            {
                Select(ModuleHardwareTreeItemType.Cpu, _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu);
            }
        }

        /// <summary>
        /// Marks a border as selected with a 6-unit green outline and remembers it so
        /// CleanBorderStyle can undo it.
        /// </summary>
        private void SetBorderStyleOnSelection(Border currentBorder)
        {
            // A resource reference rather than a fixed brush, so the colour follows the resource
            // if it changes.
            currentBorder.SetResourceReference(Border.BorderBrushProperty, "SEColor_LadyFernGreen");
            currentBorder.BorderThickness = new Thickness(6);
            _selectedBorder = currentBorder;
        }

        /// <summary>
        /// Clears only the remembered border, removing the local brush and thickness so the values
        /// from its style or template apply again.
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Method is called upon behavior")]
        public void CleanBorderStyle(Border currentBorder = null)
        {
            // if _selectedBorder non null, we remove the style on previous Border
            if (_selectedBorder != null)
            {
                _selectedBorder.ClearValue(Border.BorderBrushProperty);
                _selectedBorder.ClearValue(Border.BorderThicknessProperty);
            }
        }

        /// <summary>
        /// Border carrying the current selection highlight, or null before any highlight has been
        /// set.
        /// </summary>
        private Border _selectedBorder;

        #region Select CPU element on specified click count

        private void SerialLine1RectMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 1)
            {
                SelectCurrentCpu();
            }
            else if (e.ClickCount == 2)
            {
                // open Cpu configuration page at serial line 1 tab
                CurrentConfigurationItemChangeEventArgs eventArgs = new CurrentConfigurationItemChangeEventArgs
                {
                    Type = ModuleHardwareTreeItemType.SerialLine,
                    SerialLinePortNumber = 1,
                    Sender = this._hardwareConfigurationPresenter
                };

                PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(eventArgs);
            }
        }

        private void SerialLine2RectMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ClickCount == 1)
            {
                SelectCurrentCpu();
            }
            else if (e.ClickCount == 2)
            {
                // open Cpu configuration page at serial line 2 tab
                CurrentConfigurationItemChangeEventArgs eventArgs = new CurrentConfigurationItemChangeEventArgs
                {
                    Type = ModuleHardwareTreeItemType.SerialLine,
                    SerialLinePortNumber = 2,
                    Sender = this._hardwareConfigurationPresenter
                };

                PresenterHelper.Publish<CurrentConfigurationItemChangeEvent, CurrentConfigurationItemChangeEventArgs>(eventArgs);
            }
        }

        /// <summary>
        /// Shared click logic for the device rectangles: one click selects the device, and a double
        /// click publishes the given page type. CPU-level rectangles bound to the presenter target
        /// the current CPU; others target their view model's device together with serialPortNumber.
        /// </summary>
        private void RectMouseDown(ModuleHardwareTreeItemType type, object sender, MouseButtonEventArgs e, int serialPortNumber = 0)
        {
            if (e.ClickCount == 1)
            {
                this.SelectItemFromMouseDown(sender, e);
            }
            else if (e.ClickCount == 2)
            {
                var source = sender as FrameworkElement;
                if (source != null)
                {
                    // A rectangle bound to the presenter itself belongs to the CPU, so the current
                    // CPU is used and serialPortNumber is not passed.
                    if (source.DataContext is HardwareConfigurationPresenter)
                    {
                        this.Select(type, _hardwareConfigurationPresenter.CurrentProject.HardwareConfiguration.Plc.Cpu);
                    }
                    else
                    {
                        var viewModel = source.DataContext as HardwareDeviceViewModel<DeviceObject>;
                        if (viewModel != null)
                        {
                            this.Select(type, viewModel.DeviceObject, serialPortNumber);
                        }
                    }
                }
            }
        }

        private void AnalogInputRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            RectMouseDown(ModuleHardwareTreeItemType.AnalogInput, sender, e);
        }

        private void DigitalInputRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            RectMouseDown(ModuleHardwareTreeItemType.DigitalInput, sender, e);
        }

        private void DigitalOutputRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            RectMouseDown(ModuleHardwareTreeItemType.DigitalOutput, sender, e);
        }

        private void EthernetRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            RectMouseDown(ModuleHardwareTreeItemType.Ethernet, sender, e);
        }

        /// <summary>
        /// Picks the page type for an extension module's analog input from its reference.
        /// References containing "TI8T" open the temperature page, those containing "ARI8HT" open
        /// the generic page without channels, and all others, or modules without a reference, open
        /// the plain analog input page.
        /// </summary>
        private void ExtAnalogInputRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            var source = sender as FrameworkElement;
            if (source != null)
            {
                var moduleDeviceViewModel = source.DataContext as ModuleDeviceViewModel;
                if (moduleDeviceViewModel != null
                    && moduleDeviceViewModel.DeviceObject != null
                    && !string.IsNullOrEmpty(moduleDeviceViewModel.DeviceObject.Reference))
                {
                    if (moduleDeviceViewModel.DeviceObject.Reference.Contains("TI8T"))
                    {
                        RectMouseDown(ModuleHardwareTreeItemType.AnalogInputTemperature, sender, e);
                    }
                    else if (moduleDeviceViewModel.DeviceObject.Reference.Contains("ARI8HT"))
                    {
                        RectMouseDown(ModuleHardwareTreeItemType.GenericModuleIOPageNoChannel, sender, e);
                    }
                    else
                    {
                        RectMouseDown(ModuleHardwareTreeItemType.AnalogInput, sender, e);
                    }
                }
                else
                {
                    RectMouseDown(ModuleHardwareTreeItemType.AnalogInput, sender, e);
                }
            }
        }

        private void ExtAnalogOutputRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            RectMouseDown(ModuleHardwareTreeItemType.AnalogOutput, sender, e);
        }

        private void ExtDigitalInputRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            RectMouseDown(ModuleHardwareTreeItemType.DigitalInput, sender, e);
        }

        private void ExtDigitalOutputRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            RectMouseDown(ModuleHardwareTreeItemType.DigitalOutput, sender, e);
        }

        /// <summary>
        /// Cartridge analog inputs use the cartridge analog input page type, while other cartridge
        /// I/O reuses the general page types.
        /// </summary>
        private void CardAnalogInputRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            RectMouseDown(ModuleHardwareTreeItemType.Cartridge1_AnalogInput, sender, e);
        }

        private void CardAnalogOutputRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            RectMouseDown(ModuleHardwareTreeItemType.AnalogOutput, sender, e);
        }

        private void CardDigitalInputRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            RectMouseDown(ModuleHardwareTreeItemType.DigitalInput, sender, e);
        }

        private void CardDigitalOutputRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            RectMouseDown(ModuleHardwareTreeItemType.DigitalOutput, sender, e);
        }

        private void CardSLRectMouseDown(object sender, MouseButtonEventArgs e)
        {
            RectMouseDown(ModuleHardwareTreeItemType.SerialLine, sender, e, 2); // 2 is the SerialPortNumber for Cartridge 1 or 2
        }
        #endregion

        /// <summary>
        /// Lazily walks the visual tree depth first, yielding each T before its descendants and
        /// also yielding T elements nested inside other T elements. A null root yields nothing, and
        /// elements not yet realized are not visited.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(DependencyObject depObj)
        where T : DependencyObject
        {
            if (depObj != null)
            {
                for (int i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++)
                {
                    DependencyObject child = VisualTreeHelper.GetChild(depObj, i);

                    if (child is T)
                    {
                        yield return (T)child;
                    }

                    foreach (T childOfChild in FindVisualChildren<T>(child))
                    {
                        yield return childOfChild;
                    }
                }
            }
        }

        /// <summary>
        /// Starts the drag-over animation on the rectangle named by the sender's Tag, or on CpuRect
        /// when the Tag is not a Rectangle. Senders that are not rectangles are ignored.
        /// </summary>
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            Rectangle rectangle = sender as Rectangle;
            if (rectangle != null)
            {
                var target = rectangle.Tag as Rectangle ?? CpuRect;

                this.StartDragOverAnimations(target);
            }
        }

        /// <summary>
        /// Stops the animation on the same target OnDragEnter would choose, so enter and leave
        /// always affect the same element.
        /// </summary>
        private void OnDragLeave(object sender, DragEventArgs e)
        {
            Rectangle rectangle = sender as Rectangle;
            if (rectangle != null)
            {
                var target = rectangle.Tag as Rectangle ?? CpuRect;

                this.StopDragOverAnimations(target);
            }
        }


    }
}
