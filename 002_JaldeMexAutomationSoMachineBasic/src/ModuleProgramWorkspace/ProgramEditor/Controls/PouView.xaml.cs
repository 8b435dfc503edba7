/*
 * Keeps a per-rung height list (RungsItemSizes) in step, index for index, with the rung collection
 * shown by a virtualizing grid, and tells the rungs currently in view which rows to monitor.
 * Setting PouController makes an IlLadderController the DataContext and listens for its
 * SelectedRung changes to resize the old and new selection. The grid's Loaded, Unloaded,
 * ItemsSourceChanged, VisualChanged and IsVisibleChanged events bind the view to the grid's
 * ObservableCollection of rungs. Each collection change is mirrored into RungsItemSizes, and each
 * rung's RungHeight change is written to its slot. The fields _rungsCollection, _visibleRungs and
 * _lastSelectedRung are shared by all these handlers. A zoom slider and Ctrl+wheel drive
 * ScaleHeight and ScaleWidth.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Virtualization;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using VisibleGridItem = JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization.VisibleGridItem;
using System;
using System.Windows.Input;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.Controls
{
    /// <summary>
    /// Interaction logic for PouView.xaml
    /// </summary>
    public partial class PouView
    {
        #region Dependency properties

        /// <summary>
        /// Dependency property for Pou controller.
        /// </summary>
        public static readonly DependencyProperty PouControllerProperty = DependencyProperty.Register("PouController", typeof(PouController), typeof(PouView), new PropertyMetadata(OnPouControllerChanged));

        /// <summary>
        /// One height per rung, at the same index as the rung in _rungsCollection; only this view
        /// replaces the collection itself.
        /// </summary>
        public static readonly DependencyProperty RungsItemSizesProperty = DependencyProperty.Register("RungsItemSizes", typeof(ObservableCollection<double>), typeof(PouView));

        /// <summary>
        /// Defaults to 1 and is set to the zoom slider value divided by 10 in OnZoomValueChanged.
        /// </summary>
        public static readonly DependencyProperty ScaleHeightProperty = DependencyProperty.Register("ScaleHeight", typeof(double), typeof(PouView), new UIPropertyMetadata((double)1));

        public static readonly DependencyProperty ScaleWidthProperty = DependencyProperty.Register("ScaleWidth", typeof(double), typeof(PouView), new UIPropertyMetadata((double)1));
        #endregion Dependency properties

        #region Fields

        /// <summary>
        /// Rungs that have at least one visible part in the grid; each must get StopMonitoring when
        /// it leaves view, when the grid hides or when the grid is unsubscribed.
        /// </summary>
        private readonly IList<RungController> _visibleRungs;

        /// <summary>
        /// The grid's ItemsSource while it is an ObservableCollection of rungs;
        /// OnRungsCollectionChanged is attached to it for as long as it is held here.
        /// </summary>
        private ObservableCollection<RungController> _rungsCollection;

        /// <summary>
        /// The rung last resized as selected, so it can be resized back when the selection moves;
        /// it is also the target of OnVirtualizingGridBringIntoView.
        /// </summary>
        private RungController _lastSelectedRung;

        /// <summary>
        /// Set when the previous controller was a GrafcetController, so the grid subscriptions are
        /// torn down and rebuilt on the switch; cleared once an IlLadderController has been
        /// applied.
        /// </summary>
        public bool ResetVirtualizingGrid;

        #endregion

        #region Properties

        /// <summary>
        /// Null whenever PouController is any other kind of PouController, and every
        /// ladder-specific handler checks for that.
        /// </summary>
        internal IlLadderController IlLadderController
        {
            get
            {
                return PouController as IlLadderController;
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

        public ObservableCollection<double> RungsItemSizes
        {
            get
            {
                return (ObservableCollection<double>)GetValue(RungsItemSizesProperty);
            }

            private set
            {
                SetValue(RungsItemSizesProperty, value);
            }
        }

        public double ScaleHeight
        {
            get { return (double)GetValue(ScaleHeightProperty); }
            set { SetValue(ScaleHeightProperty, value); }
        }

        public double ScaleWidth
        {
            get { return (double)GetValue(ScaleWidthProperty); }
            set { SetValue(ScaleWidthProperty, value); }
        }

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Subscribes to the bring-into-view event here and unsubscribes in OnUnloaded.
        /// </summary>
        public PouView()
        {
            InitializeComponent();
            Focusable = true;
            // Created before any grid event can arrive, because the collection handlers index into
            // it without a null check.
            RungsItemSizes = new ObservableCollection<double>();
            _visibleRungs = new List<RungController>();

            // Suscribe to VirtualizingGridBringIntoViewEvent
            PresenterHelper.Suscribe<VirtualizingGridBringIntoViewEvent, VirtualizingGridBringIntoViewArgs>(OnVirtualizingGridBringIntoView, ThreadOption.UIThread);
            Unloaded += OnUnloaded;
        }

        #endregion Constructor

        /// <summary>
        /// Undoes the constructor subscription and the SelectedRung listener attached in
        /// OnPouControllerChanged.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // Unsuscribe to VirtualizingGridBringIntoViewEvent
            PresenterHelper.Unsuscribe<VirtualizingGridBringIntoViewEvent, VirtualizingGridBringIntoViewArgs>(OnVirtualizingGridBringIntoView);

            if (IlLadderController != null)
            {
                IlLadderController.PropertyChanged -= OnPresenterPropertyChanged;
            }
        }

        /// <summary>
        /// Example: switching from a GrafcetController to an IlLadderController sets the flag,
        /// detaches the old controller, unsubscribes the grid, assigns the new DataContext and
        /// listener, resubscribes the grid, then clears the flag. Switching between two
        /// IlLadderControllers leaves the flag false, so the grid is not rebuilt.
        /// </summary>
        private static void OnPouControllerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var pouView = d as PouView;
            if (pouView == null)
            {
                return;
            }

            // A pending reset is kept only when the new value is a ladder controller; in every
            // other case the flag is recomputed from the old value.
            if (!pouView.ResetVirtualizingGrid || !(e.NewValue is IlLadderController))
            {
                pouView.ResetVirtualizingGrid = e.OldValue is GrafcetController;
            }

            var oldIlLadderPousPresenter = e.OldValue as IlLadderController;
            if (oldIlLadderPousPresenter != null)
            {
                oldIlLadderPousPresenter.PropertyChanged -= pouView.OnPresenterPropertyChanged;
            }

            if (pouView.ResetVirtualizingGrid && pouView.VirtualizingGridName != null)
            {
                pouView.UnsusbscribeVirtualizingGrid(pouView.VirtualizingGridName);
            }

            var ilLadderPousPresenter = pouView.PouController as IlLadderController;
            // For a controller that is not an IlLadderController the DataContext becomes null,
            // which SubscribeVirtualizingGrid treats as nothing to bind.
            pouView.DataContext = ilLadderPousPresenter;
            if (ilLadderPousPresenter != null)
            {
                ilLadderPousPresenter.PropertyChanged += pouView.OnPresenterPropertyChanged;
            }

            // Runs after the DataContext is assigned, because SubscribeVirtualizingGrid returns
            // early when the grid's DataContext is null.
            if (pouView.ResetVirtualizingGrid && pouView.VirtualizingGridName != null)
            {
                pouView.SubscribeVirtualizingGrid(pouView.VirtualizingGridName);
            }

            if (e.NewValue is IlLadderController)
            {
                pouView.ResetVirtualizingGrid = false;
            }
        }

        /// <summary>
        /// On a selection change the previous rung is recomputed with its second flag false, the
        /// new one with its first flag false and second true. The new one is then remembered so the
        /// next change can undo it.
        /// </summary>
        private void OnPresenterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IlLadderController != null && e.PropertyName == "SelectedRung")
            {
                if (_lastSelectedRung != null)
                {
                    _lastSelectedRung.UpdateRungHeight(true, false, false);
                }

                if (IlLadderController.SelectedRung != null)
                {
                    IlLadderController.SelectedRung.UpdateRungHeight(false, true, false);
                }

                _lastSelectedRung = IlLadderController.SelectedRung;
            }
        }

        /// <summary>
        /// Scrolls the remembered selected rung into view at the event's local offset; ignored when
        /// no rung is selected or no grid exists.
        /// </summary>
        private void OnVirtualizingGridBringIntoView(VirtualizingGridBringIntoViewArgs eventArgs)
        {
            if (VirtualizingGridName != null && _lastSelectedRung != null)
            {
                VirtualizingGridName.BringIntoView(_lastSelectedRung, true, eventArgs.LocalOffset);
            }
        }

        /// <summary>
        /// Hiding the grid stops monitoring every visible rung and forgets them; showing it
        /// recomputes the visible set from scratch.
        /// </summary>
        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var virtualizingGrid = sender as VirtualizingGrid;
            if (virtualizingGrid == null)
            {
                return;
            }

            if (!IsVisible)
            {
                foreach (RungController visibleRung in _visibleRungs)
                {
                    visibleRung.StopMonitoring();
                }

                _visibleRungs.Clear();
            }
            else
            {
                UpdateVisibleRungs(virtualizingGrid);
            }
        }

        /// <summary>
        /// Visual changes are ignored while this view is hidden, so hidden rungs never restart
        /// monitoring.
        /// </summary>
        private void OnRungsContainerVisualChanged(object sender, EventArgs e)
        {
            var virtualizingGrid = sender as VirtualizingGrid;
            if (virtualizingGrid != null && IsVisible)
            {
                UpdateVisibleRungs(virtualizingGrid);
            }
        }

        /// <summary>
        /// Converts each visible part's pixel offsets into rows below the rung header. Example for
        /// a ladder rung with header 40, CellHeight 20, a part from 100 to 180: startRow =
        /// floor(60/20) = 3 and numberOfRows = ceil(80/20) = 4. A part starting inside the header
        /// clamps to row 0. IL rungs use InstructionLineHeight instead of CellHeight.
        /// </summary>
        private void UpdateVisibleRungs(VirtualizingGrid virtualizingGrid)
        {
            IList<VisibleGridItem> visibleGridItems = virtualizingGrid.GetVisibleItemParts();

            var currentlyDisplayedRungs = new List<RungController>();
            foreach (VisibleGridItem rungPart in visibleGridItems)
            {
                var rung = rungPart.DataItem as RungController;
                if (rung != null)
                {
                    currentlyDisplayedRungs.Add(rung);

                    int startRow = 0;
                    int numberOfRows = 0;
                    if (rung.IsLadderSelected)
                    {
                        startRow = Math.Max(0, (int)Math.Floor((rungPart.StartOffset - Business.Controllers.SystemSettings.RungSettings.RungSizeWithoutLadderOrIL) / Business.Controllers.SystemSettings.Ladder.LadderSettings.CellHeight));
                        numberOfRows = (int)Math.Ceiling((rungPart.EndOffset - rungPart.StartOffset) / Business.Controllers.SystemSettings.Ladder.LadderSettings.CellHeight);
                    }
                    else
                    {
                        startRow = Math.Max(0, (int)Math.Floor((rungPart.StartOffset - Business.Controllers.SystemSettings.RungSettings.RungSizeWithoutLadderOrIL) / JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.ILEditorSettings.InstructionLineHeight));
                        numberOfRows = (int)Math.Ceiling((rungPart.EndOffset - rungPart.StartOffset) / JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.ILEditorSettings.InstructionLineHeight);
                    }

                    // A rung split into several visible parts is still listed once, though
                    // UpdateMonitoredDescriptors runs for each part.
                    if (!_visibleRungs.Contains(rung))
                    {
                        _visibleRungs.Add(rung);
                    }

                    rung.UpdateMonitoredDescriptors(startRow, numberOfRows);
                }
            }

            // Iterates a copy because rungs are removed from _visibleRungs inside the loop.
            foreach (RungController visibleRung in _visibleRungs.ToList())
            {
                if (!currentlyDisplayedRungs.Contains(visibleRung))
                {
                    _visibleRungs.Remove(visibleRung);
                    visibleRung.StopMonitoring();
                }
            }
        }

        /// <summary>
        /// Detaches from the previous collection first so it stops driving RungsItemSizes, then
        /// binds to the new source and rebuilds every size.
        /// </summary>
        private void OnRungsContainerItemsSourceChanged(object sender, EventArgs args)
        {
            var virtualizingGrid = sender as VirtualizingGrid;
            if (virtualizingGrid == null)
            {
                return;
            }

            if (_rungsCollection != null)
            {
                _rungsCollection.CollectionChanged -= OnRungsCollectionChanged;
            }

            if (virtualizingGrid.DataContext == null)
            {
                return;
            }

            // A source that is not an ObservableCollection of rungs gives null, and no sizes are
            // built.
            _rungsCollection = virtualizingGrid.ItemsSource as ObservableCollection<RungController>;

            if (_rungsCollection != null)
            {
                _rungsCollection.CollectionChanged += OnRungsCollectionChanged;
                SynchronizeItemSizes();
            }
        }

        /// <summary>
        /// Each branch keeps RungsItemSizes the same length and order as _rungsCollection; any
        /// action value not listed just clears the sizes.
        /// </summary>
        private void OnRungsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    {
                        OnRungsCollectionDataAdded(e.NewStartingIndex, e.NewItems.Count);
                        return;
                    }

                case NotifyCollectionChangedAction.Remove:
                    {
                        OnRungsCollectionDataRemoved(e.OldStartingIndex, e.OldItems);
                        return;
                    }

                case NotifyCollectionChangedAction.Replace:
                    {
                        OnRungsCollectionDataReplaced(e.OldStartingIndex, e.OldItems, e.NewItems);
                        return;
                    }
                case NotifyCollectionChangedAction.Move:
                    {
                        OnRungsCollectionDataMoved(e.OldStartingIndex, e.NewStartingIndex, e.OldItems.Count);
                        return;
                    }
                case NotifyCollectionChangedAction.Reset:
                    {
                        OnRungsCollectionResetted(e.OldItems);
                        return;
                    }

                default:
                    {
                        ResetItemSizes();
                        return;
                    }
            }
        }

        /// <summary>
        /// Example: moving one rung from index 2 to 5 moves size slot 2 to 5. Heights travel with
        /// their rungs and are not recomputed.
        /// </summary>
        private void OnRungsCollectionDataMoved(int oldStartingIndex, int newStartingIndex, int count)
        {
            for (int i = 0; i < count; ++i)
            {
                RungController controller = _rungsCollection[oldStartingIndex + i];
                RungsItemSizes.Move(oldStartingIndex + i, newStartingIndex + i);
            }
        }

        /// <summary>
        /// Only discards all sizes; a Reset from ObservableCollection carries no old items, so the
        /// argument is not used.
        /// </summary>
        private void OnRungsCollectionResetted(IList oldItems)
        {
            ResetItemSizes();
        }

        /// <summary>
        /// Unhooks every replaced rung but sizes and hooks only the rung now at startingIndex.
        /// </summary>
        private void OnRungsCollectionDataReplaced(int startingIndex, IList oldItems, IList newItems)
        {
            foreach (object oldItem in oldItems)
            {
                var oldItemController = oldItem as INotifyPropertyChanged;
                if (oldItemController != null)
                {
                    oldItemController.PropertyChanged -= OnRungPropertyChanged;
                }
            }

            // Recalculate and monitor size of new item
            UpdateAndMonitorRungHeight(startingIndex);
        }

        /// <summary>
        /// The slot is written before the height listener is attached. If UpdateRungHeight then
        /// raises RungHeight, that listener writes the recomputed value into the same slot. The
        /// selected rung gets its second flag true.
        /// </summary>
        private void UpdateAndMonitorRungHeight(int startingIndex)
        {
            DefineRungContainerSize(startingIndex);
            _rungsCollection[startingIndex].PropertyChanged += OnRungPropertyChanged;
            bool isSelectedRung = IlLadderController != null && (IlLadderController.SelectedRung == _rungsCollection[startingIndex]);
            _rungsCollection[startingIndex].UpdateRungHeight(true, isSelectedRung, false);
        }

        /// <summary>
        /// Removes at the same index for each item, because each removal shifts the next slot into
        /// it. Example: removing three rungs at index 4 calls RemoveAt(4) three times.
        /// </summary>
        private void OnRungsCollectionDataRemoved(int startingIndex, IList removedItems)
        {
            int count = 0;
            foreach (object item in removedItems)
            {
                var itemController = item as INotifyPropertyChanged;
                if (itemController != null)
                {
                    itemController.PropertyChanged -= OnRungPropertyChanged;
                }

                RungsItemSizes.RemoveAt(startingIndex);
                count++;
            }
        }

        /// <summary>
        /// Each new slot is inserted before UpdateAndMonitorRungHeight runs, because
        /// DefineRungContainerSize writes by index and needs the slot to exist.
        /// </summary>
        private void OnRungsCollectionDataAdded(int startingIndex, int count)
        {
            for (int i = 0; i < count; ++i)
            {
                // Initialize with value 1 the rung height to avoid being too big. Its height will be updated when receiving PropertyChanged event.
                RungsItemSizes.Insert(startingIndex + i, 1);

                // Calculate and monitor size of new item
                UpdateAndMonitorRungHeight(startingIndex + i);
            }
        }

        /// <summary>
        /// Callback triggered when a property of a rung is changed.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The arguments.
        /// </param>
        private void OnRungPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Rung events are ignored unless a ladder controller is current.
            if (IlLadderController != null)
            {
                var rungController = sender as RungController;
                if (rungController != null)
                {
                    // Switching a rung between ladder and IL display changes its height. Once it
                    // shows ladder, its monitored rows must be recomputed in CellHeight units.
                    if (e.PropertyName == "IsLadderSelected")
                    {
                        rungController.UpdateRungHeight(true, (rungController == IlLadderController.SelectedRung), false);
                        if (rungController.IsLadderSelected)
                        {
                            rungController.StopMonitoring();
                            UpdateVisibleRungs(VirtualizingGridName);
                        }
                    }

                    // IndexOf returns -1 for a rung no longer in the collection, and
                    // DefineRungContainerSize skips -1.
                    if (e.PropertyName == "RungHeight" && _rungsCollection != null)
                    {
                        int index = _rungsCollection.IndexOf(rungController);
                        DefineRungContainerSize(index);
                    }
                }
            }
        }

        /// <summary>
        /// Opening a context menu anywhere but over a TextBlock clears the selected rung's
        /// instruction-line selection.
        /// </summary>
        private void PouViewOnContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            if (IlLadderController != null && IlLadderController.SelectedRung != null && !(e.OriginalSource is TextBlock))
            {
                IlLadderController.SelectedRung.UnSelectAllInstructionsLines();
            }
        }

        /// <summary>
        /// Copies the rung's current RungHeight into its slot; a negative index is ignored.
        /// </summary>
        private void DefineRungContainerSize(int index)
        {
            if (index > -1)
            {
                RungController itemController = _rungsCollection[index];
                RungsItemSizes[index] = itemController.RungHeight;
            }
        }

        /// <summary>
        /// Rebuilds every slot as 0, then computes each height and attaches its listener.
        /// Afterwards the grid's selected item, if any, is scrolled into view.
        /// </summary>
        private void SynchronizeItemSizes()
        {
            RungsItemSizes.Clear();

            if (_rungsCollection != null && _rungsCollection.Count > 0)
            {
                for (int i = 0; i < _rungsCollection.Count; i++)
                {
                    RungsItemSizes.Add(0);
                    UpdateAndMonitorRungHeight(i);
                }

                if (VirtualizingGridName != null && VirtualizingGridName.SelectedItem != null)
                {
                    VirtualizingGridName.BringIntoView(VirtualizingGridName.SelectedItem);
                }
            }
        }

        /// <summary>
        /// Clears in place when possible, so anything bound to RungsItemSizes keeps the same
        /// collection instance.
        /// </summary>
        private void ResetItemSizes()
        {
            if (RungsItemSizes == null)
            {
                RungsItemSizes = new ObservableCollection<double>();
            }
            else
            {
                RungsItemSizes.Clear();
            }
        }

        #region VirtualizedGridRung event Handlers

        /// <summary>
        /// Unsubscribing first prevents handlers being attached twice when the grid loads again,
        /// which would run each handler twice per event.
        /// </summary>
        private void VirtualizedGridRungOnLoaded(object sender, RoutedEventArgs e)
        {
            var newGrid = sender as VirtualizingGrid;
            if (newGrid != null)
            {
                // Unsusbscribe if was already susbcribed.
                UnsusbscribeVirtualizingGrid(newGrid);

                // suscribe
                SubscribeVirtualizingGrid(newGrid);
            }
        }

        private void VirtualizedGridRungOnUnloaded(object sender, RoutedEventArgs e)
        {
            var newGrid = sender as VirtualizingGrid;
            if (newGrid != null)
            {
                // Unsusbscribe if was susbcribed.
                UnsusbscribeVirtualizingGrid(newGrid);
            }
        }

        /// <summary>
        /// Grid events are always detached. Collection cleanup runs only when a collection is held:
        /// it detaches every rung, stops monitoring, clears sizes and forgets the selection.
        /// </summary>
        private void UnsusbscribeVirtualizingGrid(VirtualizingGrid virtualizingGrid)
        {
            if (virtualizingGrid != null)
            {
                virtualizingGrid.IsVisibleChanged -= OnIsVisibleChanged;
                virtualizingGrid.ItemsSourceChanged -= OnRungsContainerItemsSourceChanged;
                virtualizingGrid.VisualChanged -= OnRungsContainerVisualChanged;

                if (_rungsCollection != null)
                {
                    _rungsCollection.CollectionChanged -= OnRungsCollectionChanged;
                    foreach (RungController rungController in _rungsCollection)
                    {
                        rungController.PropertyChanged -= OnRungPropertyChanged;
                    }

                    foreach (RungController visibleRung in _visibleRungs)
                    {
                        visibleRung.StopMonitoring();
                    }

                    _visibleRungs.Clear();

                    ResetItemSizes();
                    _rungsCollection = null;
                    _lastSelectedRung = null;
                }
            }
        }

        /// <summary>
        /// With a null DataContext none of the grid events are attached, so the grid stays inert
        /// until subscribed again.
        /// </summary>
        private void SubscribeVirtualizingGrid(VirtualizingGrid virtualizingGrid)
        {
            if (virtualizingGrid.DataContext == null)
            {
                return;
            }

            virtualizingGrid.IsVisibleChanged += OnIsVisibleChanged;
            virtualizingGrid.ItemsSourceChanged += OnRungsContainerItemsSourceChanged;
            virtualizingGrid.VisualChanged += OnRungsContainerVisualChanged;

            _rungsCollection = virtualizingGrid.ItemsSource as ObservableCollection<RungController>;

            if (_rungsCollection != null)
            {
                _rungsCollection.CollectionChanged += OnRungsCollectionChanged;

                SynchronizeItemSizes();
            }
        }
        #endregion

        #region handler for zoom
        /// <summary>
        /// Example: 12.3 becomes round(24.6) / 2 = 12.5, giving a scale of 1.25. Reassigning Value
        /// here raises ValueChanged again only if rounding changed it, and the second pass leaves
        /// it unchanged.
        /// </summary>
        private void OnZoomValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            //make value multiple of 0.5
            SliderZoom.Value = Math.Round(SliderZoom.Value * 2) / 2;

            ScaleHeight = SliderZoom.Value / 10;
            ScaleWidth = SliderZoom.Value / 10;
        }

        /// <summary>
        /// With Ctrl held, each wheel event moves the slider by exactly 1 whatever its Delta.
        /// Marking the event handled stops the grid from also scrolling.
        /// </summary>
        private void OnPouViewPreviewMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                if (e.Delta > 0)
                {
                    SliderZoom.Value += 1;
                }
                else
                {
                    SliderZoom.Value -= 1;
                }

                e.Handled = true;
            }
        }
        #endregion
    }
}
