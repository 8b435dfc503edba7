#define CODE_ANALYSIS

using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.Controls;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using Microsoft.Practices.Prism;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Virtualization
{
    /// <summary>
    /// Represents a grid (rows or columns) that virtualizes its visual children
    /// </summary>
    public partial class VirtualizingGrid : UserControl
    {
        #region Attached properties

        private static readonly GridLength GridLengthAuto = new GridLength(1f, GridUnitType.Auto);

        private static readonly GridLength GridLengthStar = new GridLength(1f, GridUnitType.Star);
        /// <summary>
        /// The upper bound on off-screen full children kept alive when UseUiElementBuffer is set.
        /// </summary>
        private const int MaxUiElementLoaded = 25;

        #endregion

        #region Dependency properties

        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(VirtualizingGrid), new UIPropertyMetadata(Orientation.Vertical, (sender, e) => ((VirtualizingGrid)sender).OnOrientationChanged()));

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(IList), typeof(VirtualizingGrid), new UIPropertyMetadata((sender, e) => ((VirtualizingGrid)sender).OnDataSourceChanged(e)));

        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register("ItemTemplate", typeof(DataTemplate), typeof(VirtualizingGrid), new UIPropertyMetadata((sender, e) => ((VirtualizingGrid)sender).OnItemTemplateChanged()));

        public static readonly DependencyProperty LowCostItemTemplateProperty = DependencyProperty.Register("LowCostItemTemplate", typeof(DataTemplate), typeof(VirtualizingGrid), new UIPropertyMetadata((sender, e) => ((VirtualizingGrid)sender).OnLowCostItemTemplateChanged()));

        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(VirtualizingGrid), new FrameworkPropertyMetadata(OnSelectedItemChanged) { BindsTwoWayByDefault = true });

        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof(IList), typeof(VirtualizingGrid), new FrameworkPropertyMetadata());

        public static readonly DependencyProperty ItemSizesProperty = DependencyProperty.Register("ItemSizes", typeof(IList<double>), typeof(VirtualizingGrid), new UIPropertyMetadata((sender, e) => ((VirtualizingGrid)sender).OnItemSizesChanged(e)));

        public static readonly DependencyProperty ViewportMonitorProperty = DependencyProperty.Register("ViewportMonitor", typeof(IViewportMonitor), typeof(VirtualizingGrid), new UIPropertyMetadata(null, (sender, e) => ((VirtualizingGrid)sender).OnViewportMonitorChanged(e)));

        public static readonly DependencyProperty VirtualizedElementTypeProperty = DependencyProperty.Register("VirtualizedElementType", typeof(VirtualizableElement), typeof(VirtualizingGrid), new UIPropertyMetadata(VirtualizableElement.ILLadder));
        private static readonly DependencyProperty IsLowCostProperty = DependencyProperty.RegisterAttached("IsLowCost", typeof(bool), typeof(VirtualizingGrid), new UIPropertyMetadata(false));
        private static readonly DependencyProperty UseUiElementBufferProperty = DependencyProperty.RegisterAttached("UseUiElementBuffer", typeof(bool), typeof(VirtualizingGrid), new UIPropertyMetadata(false));

        private static bool GetIsLowCost(UIElement obj)
        {
            return (bool)obj.GetValue(IsLowCostProperty);
        }

        private static void MarkLowCost(UIElement obj)
        {
            obj.SetValue(IsLowCostProperty, true);
        }

        public bool UseUiElementBuffer
        {
            get
            {
                return (bool)GetValue(UseUiElementBufferProperty);
            }

            set
            {
                SetValue(UseUiElementBufferProperty, value);
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the first item rendered, the index is relative to the <see cref="ItemsSource"/> property
        /// </summary>
        public int FirstRenderedIndex
        {
            get { return _firstRenderedIndex; }
        }

        /// <summary>
        /// Gets the last item rendered, the index is relative to the <see cref="ItemsSource"/> property
        /// </summary>
        public int LastRenderedIndex
        {
            get { return _lastRenderedIndex; }
        }

        /// <summary>
        /// Gets or sets the orientation, the controls begins on the left (or on the top) and goes on to the right (or to the bottom)
        /// </summary>
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// The data source used to generate child items.
        /// </summary>
        /// <remarks>
        /// If the <see cref="ItemsSource"/> data source is an INotifyCollectionChangedExtended, then
        /// it is assumed that you are in charge of notifying the grid (e.g. all the logic concerning packets propagation)
        /// will not be performed
        /// </remarks>
        public IList ItemsSource
        {
            get { return (IList)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// The template of the child item
        /// </summary>
        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

        /// <summary>
        /// The template of a "low cost" item used as a buffer for perceived performance
        /// when the user reaches an undefined value
        /// </summary>
        public DataTemplate LowCostItemTemplate
        {
            get { return (DataTemplate)GetValue(LowCostItemTemplateProperty); }
            set { SetValue(LowCostItemTemplateProperty, value); }
        }

        /// <summary>
        /// The selected item
        /// </summary>
        public object SelectedItem
        {
            get { return GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }

        /// <summary>
        /// The collection of selected items.
        /// </summary>
        /// <remarks>
        /// Caution: this is expected to be never invoked by a View scenario (TwoWay binding). e.g. there is only
        /// a Model to View synchronization but not a View to Model one
        /// </remarks>
        public IList SelectedItems
        {
            get { return (IList)GetValue(SelectedItemsProperty); }
            set { SetValue(SelectedItemsProperty, value); }
        }

        /// <summary>
        /// The sizes of the child items, if any is <see cref="double.NaN"/>, then it is assumed
        /// that that item will allocate the rest of the grid
        /// </summary>
        public IList<double> ItemSizes
        {
            get { return (IList<double>)GetValue(ItemSizesProperty); }
            set { SetValue(ItemSizesProperty, value); }
        }

        /// <summary>
        /// The monitor that manages the visible part of too-big-to-be-shown children
        /// </summary>
        public IViewportMonitor ViewportMonitor
        {
            get { return (IViewportMonitor)GetValue(ViewportMonitorProperty); }
            set { SetValue(ViewportMonitorProperty, value); }
        }

        /// <summary>
        /// The type of elements the virtualized grid will display
        /// </summary>
        public VirtualizableElement VirtualizedElementType
        {
            get { return (VirtualizableElement)GetValue(VirtualizedElementTypeProperty); }
            set { SetValue(VirtualizedElementTypeProperty, value); }
        }

        private bool CanSpawnChildren
        {
            get
            {
                return ItemTemplate != null && ItemsSource != null;
            }
        }

        private bool CanSpawnLowCostChildren
        {
            get
            {
                return LowCostItemTemplate != null && ItemsSource != null;
            }
        }

        private bool CanVirtualize
        {
            get
            {
                return ItemSizes != null && ViewportMonitor != null;
            }
        }

        private bool IsVirtualizationDecided
        {
            get
            {
                // True when ItemSizes and ViewportMonitor are both set or both null.
                return !(ItemSizes == null ^ ViewportMonitor == null);
            }
        }


        public IEnumerable<FrameworkElement> VisualChildren
        {
            get
            {
                if (PART_Grid != null)
                {
                    return PART_Grid.Children.Cast<FrameworkElement>();
                }

                return null;
            }
        }

        #endregion

        #region Events

        public event EventHandler<ChildInOutEventArgs> ChildCreated;

        public event EventHandler<ChildAssignedEventArgs> ChildAssigned;

        public event EventHandler<ChildInOutEventArgs> ChildLiberated;

        public event EventHandler<EventArgs> ChildrenResetting;

        public event EventHandler<ChildrenResettedEventArgs> ChildrenResetted;

        public event EventHandler<EventArgs> ItemsSourceChanged;

        public event EventHandler<EventArgs> VisualChanged;


        #endregion

        #region Private fields

        // Helps to locate the "first child index in renderin viewport" and "last child index in rendering viewport"
        // Helps in many cases, such as the viewport end coinciding with a ChildElement.Right, but that ChildElement being
        // the first / last item of a group. e.g. rungs index 2 & 3 are in "view group" under LD_Index_11, and index 2 coincides perfectly
        // Also, this enables to track changes when positioning elements "halfway"
        private int _firstRenderedIndex = -1;

        // Indicates if we shall track a call to SelectedItem setter to make a BringIntoView
        private bool _trackSelectedChange = true;

        // Helps to locate the "first child index in renderin viewport" and "last child index in rendering viewport"
        // Helps in many cases, such as the viewport end coinciding with a ChildElement.Right, but that ChildElement being
        // the first / last item of a group. e.g. rungs index 2 & 3 are in "view group" under LD_Index_11, and index 2 coincides perfectly
        // Also, this enables to track changes when positioning elements "halfway"
        private int _lastRenderedIndex = -1;

        #endregion

        /// <summary>
        /// Creates a new instance of the control
        /// </summary>
        public VirtualizingGrid()
        {
            InitializeComponent();

            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Skipped while a child click is setting SelectedItem, so clicking an item does not move
        /// the viewport.
        /// </summary>
        private static void OnSelectedItemChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            VirtualizingGrid virtualizingGrid = sender as VirtualizingGrid;
            //#53110 - Avoid scrollviewer to scroll to the selected item during clicking and not dragging the IL scrollbar buttons.  
            if (virtualizingGrid != null && virtualizingGrid.SelectedItem != null && virtualizingGrid._trackSelectedChange)
            {
                virtualizingGrid.BringIntoView(virtualizingGrid.SelectedItem);
            }
        }

        /// <summary>
        /// Rewires only while loaded. Before that, OnLoaded does the wiring and the reset. A new
        /// source always clears SelectedItem.
        /// </summary>
        private void OnDataSourceChanged(DependencyPropertyChangedEventArgs e)
        {
            if (IsLoaded)
            {
                INotifyCollectionChangedExtended oldCollection = e.OldValue as INotifyCollectionChangedExtended;
                if (oldCollection != null)
                {
                    oldCollection.CollectionChanged -= OnDataSourceContentChanged;
                }

                INotifyCollectionChangedExtended newCollection = e.NewValue as INotifyCollectionChangedExtended;
                if (newCollection != null)
                {
                    newCollection.InsertHandler(OnDataSourceContentChanged);
                }

                ResetChildren();
                SelectedItem = null;
                OnItemsSourceChanged();
            }
        }

        private void OnItemsSourceChanged()
        {
            var causes = ItemsSourceChanged;
            if (causes != null)
            {
                causes(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// A Replace leaves children and definitions untouched. Unless both ItemSizes and
        /// ViewportMonitor are set, any change rebuilds the whole grid.
        /// </summary>
        private void OnDataSourceContentChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (CanVirtualize && ItemsSource != null)
            {
                switch (e.Action)
                {
                    case NotifyCollectionChangedAction.Replace:
                        break;
                    case NotifyCollectionChangedAction.Add:
                        OnDataAdded(e.NewStartingIndex);
                        break;
                    case NotifyCollectionChangedAction.Remove:
                        OnDataRemoved(e.OldStartingIndex);
                        break;
                    case NotifyCollectionChangedAction.Move:
                        OnDataMoved(e.OldStartingIndex, e.NewStartingIndex);
                        break;
                    case NotifyCollectionChangedAction.Reset:
                        ResetChildren();
                        break;
                }
            }
            else
            {
                // In this case, the grid is not virtual and will behave as one (accounting for this specific use case,
                // might leverage all other cases though)
                ResetChildren();
                return;
            }
        }

        /// <summary>
        /// Called after the item is already in ItemsSource at additionIndex. One definition is
        /// appended at the end, and the children from additionIndex up move one cell further. Sizes
        /// are then remapped by position, so the definitions themselves never move.
        /// </summary>
        private void OnDataAdded(int additionIndex)
        {
            Dictionary<int, FrameworkElement> indexesToChildren = BuildIndexesToChildren();

            // In any case we'll have to recompute required indexes, since the collection's bounds will change
            UpdateVirtualizationBounds();

            // Check if the parts of the grid need to be updated first
            if (Orientation == Orientation.Horizontal)
            {
                PART_Grid.ColumnDefinitions.Add(new ColumnDefinition());
            }
            else
            {
                PART_Grid.RowDefinitions.Add(new RowDefinition());
            }

            // Shift all child elements to new position
            for (int i = additionIndex; i < ItemsSource.Count - 1; i++)
            {
                if (indexesToChildren.ContainsKey(i))
                {
                    SetIndex(indexesToChildren[i], i + 1);
                }
            }


            // Refresh item sizes (will have an impact at the first loading in general, and when rungs are removed)
            MapSizesOntoChildren();

            // Quick perf tips: don't render if the added element is outside of the current rendering viewport
            if (additionIndex >= _firstRenderedIndex && additionIndex <= _lastRenderedIndex)
            {
                AssignChild(CreateChild(), ItemsSource[additionIndex], additionIndex);
                OnVisualChanged();
            }
        }

        /// <summary>
        /// Called after the item has left ItemsSource. The last definition is dropped and every
        /// later child moves up one cell.
        /// </summary>
        private void OnDataRemoved(int index)
        {
            Dictionary<int, FrameworkElement> indexesToChildren = BuildIndexesToChildren();

            // In any case we'll have to recompute required indexes, since the collection's bounds will change
            UpdateVirtualizationBounds();

            // Check if the parts of the grid need to be updated first
            if (Orientation == Orientation.Horizontal)
            {
                PART_Grid.ColumnDefinitions.Remove(PART_Grid.ColumnDefinitions[PART_Grid.ColumnDefinitions.Count - 1]);
            }
            else
            {
                PART_Grid.RowDefinitions.Remove(PART_Grid.RowDefinitions[PART_Grid.RowDefinitions.Count - 1]);
            }


            // Liberate the element being removed
            if (indexesToChildren.ContainsKey(index))
            {
                LiberateChild(indexesToChildren[index], true);
            }

            // The collection has already shrunk, so the old indexes reach Count. Example: removing
            // index 1 from 5 items leaves Count 4 and moves children 2, 3, 4 to cells 1, 2, 3.
            for (int i = index + 1; i < ItemsSource.Count + 1; i++)
            {
                if (indexesToChildren.ContainsKey(i))
                {
                    SetIndex(indexesToChildren[i], i - 1);
                }
            }


            // Refresh item sizes (will have an impact at the first loading in general, and when rungs are removed)
            MapSizesOntoChildren();

            // The children shall be refreshed to prevent empty spaces where deleted element was 
            RefreshVirtualizedChildren();

            // Quick perf tips: don't render if the removed element is outside of the current rendering viewport
            if (index <= _lastRenderedIndex)
            {
                OnVisualChanged();
            }
        }

        /// <summary>
        /// oldIndex and newIndex are positions after the move. When both are rendered, the two
        /// children swap cells. When only one is rendered, that child is moved and a fresh child
        /// fills the cell it left.
        /// </summary>
        private void OnDataMoved(int oldIndex, int newIndex)
        {
            Dictionary<int, FrameworkElement> indexesToChildren = BuildIndexesToChildren();

            bool oldInView = indexesToChildren.ContainsKey(oldIndex);
            bool newInView = indexesToChildren.ContainsKey(newIndex);

            // oldInView != false is the same test as oldInView.
            if (newInView && oldInView != false)
            {
                // Move "old index" to new place, then the other way around
                SetIndex(indexesToChildren[oldIndex], newIndex);
                SetIndex(indexesToChildren[newIndex], oldIndex);
            }
            else if (newInView)
            {
                // The destination index is already in view, so we need to move it away (to its index) and 
                // create a new element to replace it
                SetIndex(indexesToChildren[newIndex], oldIndex);
                AssignChild(CreateChild(), ItemsSource[newIndex], newIndex);
            }
            else if (oldInView)
            {
                // The source index is already in view, so we need to move it into the destination, and 
                // create a new element to replace it
                SetIndex(indexesToChildren[oldIndex], newIndex);
                AssignChild(CreateChild(), ItemsSource[oldIndex], oldIndex);
            }

            // Then refresh virtualized children
            RefreshVirtualizedChildren();

            // Quick perf tips: don't render if the preceeding item to the move operation intersection
            // lies outside of the current rendering viewport
            if (Math.Min(oldIndex, newIndex) <= _lastRenderedIndex)
            {
                OnVisualChanged();
            }
        }

        /// <summary>
        /// Only while loaded. Before that, OnLoaded subscribes to the current monitor.
        /// </summary>
        private void OnViewportMonitorChanged(DependencyPropertyChangedEventArgs e)
        {
            if (IsLoaded)
            {
                IViewportMonitor oldMonitor = e.OldValue as IViewportMonitor;
                if (oldMonitor != null)
                {
                    oldMonitor.ViewportChangedFinal -= OnViewportChangedFinal;
                    oldMonitor.ViewportChangedIntermediate -= OnViewportChangedIntermediate;
                }

                IViewportMonitor newMonitor = e.NewValue as IViewportMonitor;
                if (newMonitor != null)
                {
                    newMonitor.ViewportChangedFinal += OnViewportChangedFinal;
                    newMonitor.ViewportChangedIntermediate += OnViewportChangedIntermediate;
                }

                ResetChildren();
            }
        }

        private void OnViewportChangedFinal(object sender, EventArgs e)
        {
            RefreshVirtualizedChildren();
            OnVisualChanged();
        }

        /// <summary>
        /// Intermediate changes only fill the new range with placeholders. OnViewportChangedFinal
        /// builds the full children.
        /// </summary>
        private void OnViewportChangedIntermediate(object sender, EventArgs e)
        {
            if (CanSpawnLowCostChildren)
            {
                try
                {
                    SpawnVisibleLowCostChildren();
                }
                catch (VirtualizationSynchronizationException) // UI synchro needed
                {
                    ResetChildren();
                }
            }
        }

        /// <summary>
        /// ViewportServices gets the new orientation first. A reset follows because every cell
        /// index now lies on the other axis.
        /// </summary>
        private void OnOrientationChanged()
        {
            ViewportServices.SetViewportOrientation(this, Orientation);
            ResetChildren();
        }

        /// <summary>
        /// A null or non-notifying collection on either side means virtualization may have switched
        /// on or off, which needs a full reset.
        /// </summary>
        private void OnItemSizesChanged(DependencyPropertyChangedEventArgs e)
        {
            if (IsLoaded)
            {
                bool requiresReset = false;

                INotifyCollectionChanged oldCollection = e.OldValue as INotifyCollectionChanged;
                if (oldCollection != null)
                {
                    oldCollection.CollectionChanged -= OnItemSizesContentChanged;
                }
                else
                {
                    requiresReset = true;
                }


                INotifyCollectionChanged newCollection = e.NewValue as INotifyCollectionChanged;
                if (newCollection != null)
                {
                    newCollection.CollectionChanged += OnItemSizesContentChanged;
                }
                else
                {
                    requiresReset = true;
                }

                if (requiresReset)
                {
                    // In this case where virtualization status changed (null <=> non-null), a reset is required
                    ResetChildren();
                }
                else
                {
                    if (CanVirtualize)
                    {
                        RefreshVirtualizedChildren();
                    }

                    MapSizesOntoChildren();
                }
            }
        }

        /// <summary>
        /// Only the first replaced value is compared. A Replace with an equal value causes no
        /// refresh.
        /// </summary>
        private void OnItemSizesContentChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Do not refresh virtualized the children if no change is needed
            if (e.Action == NotifyCollectionChangedAction.Replace && (double)e.NewItems[0] == (double)e.OldItems[0])
            {
                return;
            }

            if (CanVirtualize)
            {
                RefreshVirtualizedChildren();
            }

            MapSizesOntoChildren();
            OnVisualChanged();
        }

        /// <summary>
        /// Rejects a template without content. Any new template rebuilds all children.
        /// </summary>
        private void OnItemTemplateChanged()
        {
            if (ItemTemplate != null && !ItemTemplate.HasContent)
            {
                throw new InvalidOperationException(JaldeMex.Automation.SoMachineBasic.UI.Controls.Resources.NonLocalizedExceptions.EmptyTemplate);
            }
            ResetChildren();
        }

        private void OnLowCostItemTemplateChanged()
        {
            if (LowCostItemTemplate != null && !LowCostItemTemplate.HasContent)
            {
                throw new InvalidOperationException(JaldeMex.Automation.SoMachineBasic.UI.Controls.Resources.NonLocalizedExceptions.EmptyTemplate);
            }
        }

        /// <summary>
        /// VisualChanged is raised synchronously.
        /// </summary>
        private void OnVisualChanged()
        {
            OnVisualChangedTemporizationOver();
        }

        private void OnVisualChangedTemporizationOver()
        {
            var causes = VisualChanged;
            if (causes != null)
            {
                causes(this, EventArgs.Empty);
            }
        }

        #region Private members

        #region Generic stuff

        /// <summary>
        /// Each handler is removed before it is added, so a repeated Loaded does not subscribe
        /// twice. ItemSizes must implement INotifyCollectionChanged and ItemsSource
        /// INotifyCollectionChangedExtended here, or the casts throw.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (ItemSizes != null)
            {
                ((INotifyCollectionChanged)ItemSizes).CollectionChanged -= OnItemSizesContentChanged;
                ((INotifyCollectionChanged)ItemSizes).CollectionChanged += OnItemSizesContentChanged;
            }

            if (ViewportMonitor != null)
            {
                ViewportMonitor.ViewportChangedFinal -= OnViewportChangedFinal;
                ViewportMonitor.ViewportChangedFinal += OnViewportChangedFinal;

                ViewportMonitor.ViewportChangedIntermediate -= OnViewportChangedIntermediate;
                ViewportMonitor.ViewportChangedIntermediate += OnViewportChangedIntermediate;
            }

            if (ItemsSource != null)
            {
                ((INotifyCollectionChangedExtended)ItemsSource).CollectionChanged -= OnDataSourceContentChanged;
                ((INotifyCollectionChangedExtended)ItemsSource).InsertHandler(OnDataSourceContentChanged);
            }

            ResetChildren();
            if (CanVirtualize)
            {
                RefreshVirtualizedChildren();
            }
            MapSizesOntoChildren();

            OnVisualChanged();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            if (ItemSizes != null)
            {
                ((INotifyCollectionChanged)ItemSizes).CollectionChanged -= OnItemSizesContentChanged;
            }

            if (ViewportMonitor != null)
            {
                ViewportMonitor.ViewportChangedFinal -= OnViewportChangedFinal;
                ViewportMonitor.ViewportChangedIntermediate -= OnViewportChangedIntermediate;
            }

            if (ItemsSource != null)
            {
                ((INotifyCollectionChangedExtended)ItemsSource).CollectionChanged -= OnDataSourceContentChanged;
            }

            ClearChildren();

            var causes = ChildrenResetted;
            if (causes != null)
            {
                causes(this, new ChildrenResettedEventArgs(false));
            }
        }

        #endregion

        #region Children spawn

        private void ResetChildren()
        {
            ClearChildren();

            UpdateVirtualizationBounds();

            // Spawn children items, then map sizes.
            // If no child can spawn but the virtualization mode is set,
            // then a buffer has to be measured
            // otherwise (no virtualization here to complete the map),
            // there will be collisions between children
            if (CanSpawnChildren)
            {
                // IsVirtualizationDecided is true when ItemSizes and ViewportMonitor are both set
                // or both null. With only one of them set, no child is spawned until the other
                // arrives, because neither mode has what it needs.
                if (CanVirtualize)
                {
                    SpawnVirtualizedChildren();
                }
                else if (IsVirtualizationDecided)
                {
                    SpawnNonVirtualizedChildren();
                }
            }

            MapSizesOntoChildren();

            var causes = ChildrenResetted;
            if (causes != null)
            {
                // Listeners learn whether children could be spawned at all. OnUnloaded always
                // passes false.
                causes(this, new ChildrenResettedEventArgs(CanSpawnChildren));
            }
        }

        /// <summary>
        /// ChildrenResetting is raised before anything is torn down.
        /// </summary>
        private void ClearChildren()
        {
            var causes = ChildrenResetting;
            if (causes != null)
            {
                causes(this, new EventArgs());
            }

            // Remove all columns, rows and children
            PART_Grid.ColumnDefinitions.Clear();
            PART_Grid.RowDefinitions.Clear();

            // Children are liberated without being removed here, because removing inside the
            // foreach would change the collection being enumerated. Children.Clear then drops them
            // all at once.
            foreach (UIElement child in PART_Grid.Children)
            {
                LiberateChild((FrameworkElement)child, false);
            }

            PART_Grid.Children.Clear();

            if(ViewportMonitor != null)
              {
                // The start offset returns to 0, so every reset scrolls back to the first item.
                ViewportMonitor.SetStartOffset(0d);
            }
        }

        private void SpawnNonVirtualizedChildren()
        {
            int index = 0;
            foreach (var dataItem in ItemsSource)
            {
                if (Orientation == Orientation.Horizontal)
                {
                    PART_Grid.ColumnDefinitions.Add(new ColumnDefinition());
                }
                else
                {
                    PART_Grid.RowDefinitions.Add(new RowDefinition());
                }

                // Create the element that will be user-part
                FrameworkElement child = CreateChild();


                AssignChild(child, dataItem, index);


                index++;
            }
        }

        private FrameworkElement CreateChild()
        {
            FrameworkElement child = ItemTemplate.LoadContent() as FrameworkElement;
            if (child == null)
            {
                throw new InvalidOperationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, JaldeMex.Automation.SoMachineBasic.UI.Controls.Resources.NonLocalizedExceptions.TemplateIsNotValidType, "ItemTemplate", ItemTemplate.LoadContent().GetType().FullName, typeof(FrameworkElement).FullName));
            }

            var causes = ChildCreated;
            if (causes != null)
            {
                causes(this, new ChildInOutEventArgs(child));
            }

            return child;
        }

        /// <summary>
        /// This undoes what AssignChild wires: both mouse handlers and the DataContext. A child
        /// assigned twice without being liberated in between would carry each handler twice.
        /// </summary>
        private void LiberateChild(FrameworkElement child, bool removeFromVisualTree)
        {
            child.MouseLeftButtonDown -= ChildMouseLeftButtonDown;
            child.PreviewMouseRightButtonDown -= ChildPreviewMouseRightButtonDown;
            child.DataContext = null;

            if (removeFromVisualTree)
            {
                PART_Grid.Children.Remove(child);
            }

            var causes = ChildLiberated;
            if (causes != null)
            {
                causes(this, new ChildInOutEventArgs(child));
            }
        }

        /// <summary>
        /// Spans are forced to 1. The cell is set on the item's axis, and the other axis is always
        /// 0.
        /// </summary>
        private void AssignChild(FrameworkElement child, object dataItem, int index)
        {
            // Set the DataContext		

            child.DataContext = dataItem;

            // Set events
            child.MouseLeftButtonDown += ChildMouseLeftButtonDown;
            child.PreviewMouseRightButtonDown += ChildPreviewMouseRightButtonDown;

            // Set size and position
            child.SetValue(Grid.RowSpanProperty, 1);
            child.SetValue(Grid.ColumnSpanProperty, 1);

            // ... in the given grid
            SetIndex(child, index);

            // Remove the element if an older instance is located at the given index
            Dictionary<int, FrameworkElement> indexesToChildren = BuildIndexesToChildren();
            if (indexesToChildren.ContainsKey(index))
            {
                PART_Grid.Children.RemoveAt(index);
            }

            // Add it to the VisualTree
            PART_Grid.Children.Add(child);

            var causes = ChildAssigned;
            if (causes != null)
            {
                causes(this, new ChildAssignedEventArgs(child, dataItem, index));
            }
        }

        private void SetIndex(FrameworkElement child, int index)
        {
            if (Orientation == Orientation.Horizontal)
            {
                child.SetValue(Grid.ColumnProperty, index);
                child.SetValue(Grid.RowProperty, 0);
            }
            else
            {
                child.SetValue(Grid.RowProperty, index);
                child.SetValue(Grid.ColumnProperty, 0);
            }
        }

        /// <summary>
        /// A definition is added for every item so each item keeps its own cell and size. Children
        /// are created only for indexes in the rendered range, and a range of -1..-1 creates none.
        /// </summary>
        private void SpawnVirtualizedChildren()
        {
            int logicalIndex = 0;

            foreach (var dataItem in ItemsSource)
            {
                if (Orientation == Orientation.Horizontal)
                {
                    PART_Grid.ColumnDefinitions.Add(new ColumnDefinition());
                }
                else
                {
                    PART_Grid.RowDefinitions.Add(new RowDefinition());
                }

                // Check whether to actually create a child or not
                if (logicalIndex < _firstRenderedIndex)
                {
                    ++logicalIndex;
                }
                else if (logicalIndex <= _lastRenderedIndex)
                {
                    // Create the element that will be user-part
                    FrameworkElement child = CreateChild();
                    AssignChild(child, dataItem, logicalIndex++);
                }
            }
        }

        /// <summary>
        /// Placeholders are marked low cost so BuildIndexesToChildren ignores them and
        /// RefreshVirtualizedChildren removes them. They get no mouse handlers and raise no child
        /// events. The template root must be a UIElement, while CreateChild requires a
        /// FrameworkElement root.
        /// </summary>
        private void CreateAndAssignLowCostChild(int index)
        {
            // Try and create a low cost visual child
            UIElement child = LowCostItemTemplate.LoadContent() as UIElement;
            if (child == null)
            {
                throw new InvalidOperationException(string.Format(System.Globalization.CultureInfo.InvariantCulture, JaldeMex.Automation.SoMachineBasic.UI.Controls.Resources.NonLocalizedExceptions.TemplateIsNotValidType, "LowCostItemTemplate", LowCostItemTemplate.LoadContent().GetType().FullName, typeof(UIElement).FullName));
            }

            MarkLowCost(child);

            // Set size and position
            child.SetValue(Grid.RowSpanProperty, 1);
            child.SetValue(Grid.ColumnSpanProperty, 1);

            // ... in the given grid
            if (Orientation == Orientation.Horizontal)
            {
                child.SetValue(Grid.ColumnProperty, index);
                child.SetValue(Grid.RowProperty, 0);
            }
            else
            {
                child.SetValue(Grid.RowProperty, index);
                child.SetValue(Grid.ColumnProperty, 0);
            }

            // Set the DataContext for convenience purpose (typically only for UIElement)
            FrameworkElement fw = child as FrameworkElement;
            if (fw != null)
            {
                fw.DataContext = ItemsSource[index];
            }

            // Add it to the VisualTree
            PART_Grid.Children.Add(child);
        }

        #endregion

        #region Virtualization mechanics

        private void RefreshVirtualizedChildren()
        {
            UpdateVirtualizationBounds();

            // Check existing children bounds
            Dictionary<int, FrameworkElement> indexesToChildren = BuildIndexesToChildren();

            // Gather a cache over the indexes of the grid that are "staying",
            // they'll serve as a pool of UIElement for the indexes that are to display
            if (_lastRenderedIndex < 0)
            {
                // Returning here also leaves any existing full children and placeholders in place.
                return; // Nothing is visible, so nothing is cached, skip
            }


            // These are the off-screen full children. Children already inside the range stay where
            // they are and are reused as is.
            var children = indexesToChildren
                .Where(child => child.Key < _firstRenderedIndex || child.Key > _lastRenderedIndex)
                .Select(child => child.Value).ToList();

            // With the buffer on, up to MaxUiElementLoaded off-screen children stay alive. They
            // are found again by index when scrolled back into range, so no new CreateChild is
            // needed for them.
            if (UseUiElementBuffer)
            {
                if (children.Count > MaxUiElementLoaded)
                {
                    // Gather a locality ordered list of children cached, closest indexes first
                    var orderedChildren = indexesToChildren.Where(child => child.Key < _firstRenderedIndex).Select(child => new KeyValuePair<FrameworkElement, int>(child.Value, _firstRenderedIndex - child.Key))
                        .Concat(indexesToChildren.Where(child => child.Key > _lastRenderedIndex).Select(child => new KeyValuePair<FrameworkElement, int>(child.Value, child.Key - _lastRenderedIndex)))
                        .OrderByDescending(e => e.Value)
                        .Select(e => e.Key).ToList();
                    // orderedChildren is sorted farthest first, so the first Count -
                    // MaxUiElementLoaded entries go. Example: 30 off-screen children liberate the
                    // 5 farthest and keep 25.
                    for (int i = 0, etc = children.Count - MaxUiElementLoaded; i < etc; i++)
                    {
                        // Liberate the child farthest from visible zone
                        FrameworkElement child = orderedChildren[i];
                        LiberateChild(child, true);
                    }
                }
            }
            else
            {
                // Liberate remaining children
                foreach (FrameworkElement child in children)
                {
                    LiberateChild(child, true);
                }
            }

            // And create / assign all that are missing
            for (int i = _firstRenderedIndex; i <= _lastRenderedIndex; i++)
            {
                // The map was taken before the liberations above, which only removed indexes
                // outside the range. Each missing in-range index therefore gets exactly one new
                // child.
                if (!indexesToChildren.ContainsKey(i))
                {
                    FrameworkElement child = CreateChild();
                    AssignChild(child, ItemsSource[i], i);
                }
            }

            // Clear low cost elements to prevent from "cross" display
            List<UIElement> lowCostElements = new List<UIElement>();
            // Placeholders go only after full children exist for the whole range. They are
            // collected first because removing while enumerating Children would change the
            // collection under the loop.
            foreach (var child in PART_Grid.Children)
            {
                if (GetIsLowCost((UIElement)child))
                {
                    lowCostElements.Add((UIElement)child);
                }
            }

            foreach (var child in lowCostElements)
            {
                PART_Grid.Children.Remove(child);
            }
        }

        private void SpawnVisibleLowCostChildren()
        {
            // Check existing visible children to prevent from re-rendering it (it would also erase the element, not the "child")
            int buffer1 = _firstRenderedIndex;
            int buffer2 = _lastRenderedIndex;

            UpdateVirtualizationBounds();

            // Check for existing low cost children
            Dictionary<int, UIElement> indexesToLowCostChildren = BuildIndexesToLowCostChildren();
            Dictionary<int, FrameworkElement> indexesToChildren = BuildIndexesToChildren();

            // Create low cost children in range if not already here (low cost)
            if (_firstRenderedIndex >= 0)
            {
                for (int i = _firstRenderedIndex; i <= _lastRenderedIndex; i++)
                {
                    // A full child or an existing placeholder already covers this index. Adding
                    // another would put two elements in the same cell.
                    if (!indexesToChildren.ContainsKey(i) && !indexesToLowCostChildren.ContainsKey(i))
                    {
                        CreateAndAssignLowCostChild(i);
                    }
                }
            }

            _firstRenderedIndex = buffer1;
            _lastRenderedIndex = buffer2;
        }

        #endregion

        private Dictionary<int, FrameworkElement> BuildIndexesToChildren()
        {
            // Check existing children space
            Dictionary<int, FrameworkElement> indexesToChildren = new Dictionary<int, FrameworkElement>();
            foreach (var child in PART_Grid.Children)
            {
                FrameworkElement fwChild = child as FrameworkElement;
                // Placeholders and non-FrameworkElement children are left out, so the map only
                // holds children that carry a DataContext and mouse handlers.
                if (fwChild == null || GetIsLowCost((UIElement)child))
                {
                    continue;
                }

                int index = Orientation == Orientation.Horizontal ? Grid.GetColumn(fwChild) : Grid.GetRow(fwChild);

                // Dictionary.Add throws ArgumentException when two full children share an index,
                // so every sequence of SetIndex calls must leave indexes unique among full
                // children.
                indexesToChildren.Add(index, fwChild);
            }

            return indexesToChildren;
        }

        private Dictionary<int, UIElement> BuildIndexesToLowCostChildren()
        {
            Dictionary<int, UIElement> indexesToLowCostChildren = new Dictionary<int, UIElement>();
            foreach (var child in PART_Grid.Children)
            {
                if (GetIsLowCost((UIElement)child))
                {
                    int index = Orientation == Orientation.Horizontal ? Grid.GetColumn((UIElement)child) : Grid.GetRow((UIElement)child);

                    try
                    {
                        indexesToLowCostChildren.Add(index, (UIElement)child);
                    }

                    // A bad synchro was made (trigger LostFocus, then ReenterMonitor, then BringIntoView and eventually OnSelectedItemChanged)
                    // Thus SelectedRung remains before the ILLadderItems are really added into VisualTree, by only one rung in this case
                    catch (ArgumentException)
                    {
                        // A second placeholder on the same index means the grid no longer matches
                        // the viewport. OnViewportChangedIntermediate answers this exception by
                        // rebuilding all children.
                        throw new VirtualizationSynchronizationException();
                    }
                }
            }

            return indexesToLowCostChildren;
        }

        /// <summary>
        /// Applies ItemSizes by position. NaN becomes Auto, and definitions beyond the end of
        /// ItemSizes get Star. Example: sizes 40, NaN over three rows give 40 pixels, Auto, then
        /// Star. Nothing happens without a template or a source.
        /// </summary>
        private void MapSizesOntoChildren()
        {
            if (CanSpawnChildren)
            {
                // Iterate on the number of columns
                int index = 0;
                if (Orientation == Orientation.Horizontal)
                {
                    if (ItemSizes != null)
                    {
                        foreach (var itemSize in ItemSizes)
                        {
                            if (index >= PART_Grid.ColumnDefinitions.Count)
                            {
                                break;
                            }

                            GridLength targetValue = double.IsNaN(itemSize) ? GridLengthAuto : new GridLength(itemSize);
                            // Only changed lengths are written, since each assignment invalidates
                            // the grid layout.
                            if (!targetValue.Equals(PART_Grid.ColumnDefinitions[index].Width))
                            {
                                PART_Grid.ColumnDefinitions[index].Width = targetValue;
                            }

                            index++;
                        }
                    }

                    while (index < PART_Grid.ColumnDefinitions.Count)
                    {
                        PART_Grid.ColumnDefinitions[index].Width = GridLengthStar;
                        index++;
                    }
                }
                else
                {
                    if (ItemSizes != null)
                    {
                        foreach (var itemSize in ItemSizes)
                        {
                            if (index >= PART_Grid.RowDefinitions.Count)
                            {
                                break;
                            }

                            GridLength targetValue = double.IsNaN(itemSize) ? GridLengthAuto : new GridLength(itemSize);
                            if (!targetValue.Equals(PART_Grid.RowDefinitions[index].Height))
                            {
                                PART_Grid.RowDefinitions[index].Height = targetValue;
                            }

                            index++;
                        }
                    }

                    while (index < PART_Grid.RowDefinitions.Count)
                    {
                        PART_Grid.RowDefinitions[index].Height = GridLengthStar;
                        index++;
                    }
                }
            }
        }

        /// <summary>
        /// Maps the viewport window onto item indexes by walking the running total of ItemSizes. An
        /// item counts as visible only when its end lies strictly past Start, so an item that ends
        /// exactly at Start is skipped. Example: sizes 100, 100, 100 with Start 150 and End 250
        /// give first 1 (running sum 200) and last 2 (running sum 300). Both indexes stay -1 when
        /// the window begins past every item.
        /// </summary>
        private void UpdateVirtualizationBounds()
        {
            if (!CanVirtualize || !CanSpawnChildren)
            {
                // Virtualization mode inactive, thus all elements are rendered
                _firstRenderedIndex = 0;
                // With no source the range is 0..-1, which every loop from first to last treats as
                // empty.
                _lastRenderedIndex = ItemsSource == null ? -1 : ItemsSource.Count - 1;
                return;
            }


            double windowStart = ViewportMonitor.Start;
            double windowEnd = ViewportMonitor.End;

            int i = 0;
            double currentSum = 0d;
            // The scan stops at the shorter of ItemsSource and ItemSizes, so an item without a
            // size is never counted as visible.
            for (; i < ItemsSource.Count && i < ItemSizes.Count; i++)
            {
                currentSum += ItemSizes[i];
                if (currentSum > windowStart)
                {
                    break;
                }
            }


            // End of collection
            if (i == ItemsSource.Count || i == ItemSizes.Count)
            {
                // Single item display
                if (currentSum > windowStart)
                {
                    _firstRenderedIndex = i - 1;
                    _lastRenderedIndex = _firstRenderedIndex;
                    return;
                }

                _firstRenderedIndex = -1;
                _lastRenderedIndex = -1;
                return;
            }

            // The first scan broke on the item that crosses Start, so the running sum already
            // includes that item. The end scan continues from the next item.
            _firstRenderedIndex = i;

            // This is already true when a single item is larger than the whole window.
            if (currentSum > windowEnd)
            {
                // Single item display
                _lastRenderedIndex = _firstRenderedIndex;
                return;
            }


            i++;
            for (; i < ItemsSource.Count && i < ItemSizes.Count; i++)
            {
                currentSum += ItemSizes[i];
                if (currentSum > windowEnd)
                {
                    break;
                }
            }


            // End of collection
            if (i == ItemsSource.Count || i == ItemSizes.Count)
            {
                // The window reaches past the last sized item, so the range is clamped to the
                // final item scanned.
                _lastRenderedIndex = i - 1;
                return;
            }

            _lastRenderedIndex = i;
        }


        private void ChildMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement element = sender as FrameworkElement;

            // Prevent from propagation if current element data context is physically missing
            if (element == null || element.DataContext == null)
            {
                return;
            }

            // Tracking stays off for the whole handler and is restored at its end.
            _trackSelectedChange = false;

            if (VirtualizedElementType == VirtualizableElement.ILGraphicalLadder)
            {
                InstructionLineViewModel instructionLineViewModel = element.DataContext as InstructionLineViewModel;
                if (instructionLineViewModel != null && instructionLineViewModel.ParentRung != null)
                {
                    IRungController rungController = instructionLineViewModel.ParentRung;
                    RungController selectedRung = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().GetSelectedRungController();
                    // A click on a line of the already selected rung is marked handled so it stops
                    // bubbling.
                    if (rungController != null && selectedRung != null && rungController.Entity.Id == selectedRung.Entity.Id)
                    {
                        e.Handled = true;
                    }
                }
            }

            if (VirtualizedElementType == VirtualizableElement.ILLadder)
            {
                // Gather info about the effective selected rung to enable various behaviors
                IlLadderController ilLadderController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().SelectedPouController is GrafcetController
                                                            ? (((GrafcetController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().SelectedPouController).SelectedPouController as IlLadderController)
                                                            : ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().SelectedPouController as IlLadderController;
                // When a Grafcet POU is selected, its inner POU controller is used. Any selection
                // that is not an IlLadderController gives null, and the click does nothing more.
                if (ilLadderController != null)
                {
                    RungController clickedRung = element.DataContext as RungController;
                    // Modifiers are compared for equality below, so Ctrl+Shift or any extra
                    // modifier ends in plain single selection.
                    if (clickedRung != null)
                    {
                        // Multiselection considerations
                        if (Keyboard.Modifiers == ModifierKeys.Control)
                        {
                            ilLadderController.ToggleSelectionOnRung(clickedRung);
                        }
                        else if (Keyboard.Modifiers == ModifierKeys.Shift)
                        {
                            RungController selectedRung = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>().GetSelectedRungController();

                            // The shift-selection event is published with RemoveCollectionChanged
                            // true before the range is added, and again with false after it.
                            PresenterHelper.Publish<ProgramTreeShiftSelectionEvent, ProgramTreeShiftSelectionEventArgs>(new ProgramTreeShiftSelectionEventArgs() { IsRungsCollection = true, RemoveCollectionChanged = true, IlLadderController = ilLadderController });
                            // The range is added unless no rung is selected, or the selected rung
                            // has pending or invalid changes while connected (&& binds before ||).
                            // The clicked rung is passed to SelectRung in every case.
                            if (selectedRung != null)
                            {
                                // During Prog Download and Prog Compare, it is not possible to make the Multiple selection
                                if (!ilLadderController.SelectedRung.RungViewModel.HasPendingChanges && !ilLadderController.SelectedRung.RungViewModel.HasInvalidChanges || !selectedRung.ApplicationContext.IsConnected)
                                {
                                    // If the selectedRung is bellow the rung clicked, then we select bellow, else we select on the opposite direction
                                    if (selectedRung.Entity.RungIndex < clickedRung.Entity.RungIndex)
                                    {
                                        // Adds rungs from the selected one up to, but not
                                        // including, the clicked one, skipping those already
                                        // selected. Example: selected 3 and clicked 6 adds 3, 4,
                                        // 5.
                                        ilLadderController.SelectedRungs.AddRange(ilLadderController.Rungs.Where(r => r.Entity.RungIndex >= selectedRung.Entity.RungIndex && r.Entity.RungIndex < clickedRung.Entity.RungIndex && !ilLadderController.SelectedRungs.Contains(r)).OrderBy(r => r.Entity.RungIndex));
                                    }
                                    else
                                    {
                                        // Adds the same range in descending order. Example:
                                        // selected 6 and clicked 3 adds 6, 5, 4.
                                        ilLadderController.SelectedRungs.AddRange(ilLadderController.Rungs.Where(r => r.Entity.RungIndex <= selectedRung.Entity.RungIndex && r.Entity.RungIndex > clickedRung.Entity.RungIndex && !ilLadderController.SelectedRungs.Contains(r)).OrderByDescending(r => r.Entity.RungIndex));
                                    }
                                }
                            }
                            PresenterHelper.Publish<ProgramTreeShiftSelectionEvent, ProgramTreeShiftSelectionEventArgs>(new ProgramTreeShiftSelectionEventArgs() { IsRungsCollection = true, RemoveCollectionChanged = false, IlLadderController = ilLadderController });
                            ilLadderController.SelectRung(clickedRung, false, true);
                        }
                        else
                        {
                            SelectedItem = element.DataContext;
                        }
                    }
                }
            }

            _trackSelectedChange = true;
        }

        /// <summary>
        /// Uses the DataContext of the element actually hit, not the child's. A right-click on a
        /// rung already in SelectedRungs is handled during preview, so the button-down goes no
        /// further.
        /// </summary>
        private void ChildPreviewMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement element = e.OriginalSource as FrameworkElement;
            if (element != null)
            {
                RungController rungController = element.DataContext as RungController;
                if (rungController != null && rungController.PouController.SelectedRungs.Contains(rungController))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Sums the sizes of the items before the first one that Equals item. When item is absent,
        /// the result is the total of all sized items. Items past the end of ItemSizes add nothing.
        /// Example: sizes 100, 50, 80 give offset 150 for the third item.
        /// </summary>
        private double GetVisualElementOffset(object item)
        {
            // First, sum all previous items sizes
            double offset = 0d;

            int itemSizesCount = ItemSizes == null ? 0 : ItemSizes.Count;
            int itemsCount = ItemsSource == null ? 0 : ItemsSource.Count;
            for (int i = 0; i < itemsCount; i++)
            {
                if (i < itemSizesCount)
                {
                    if (!Equals(ItemsSource[i], item))
                    {
                        offset += ItemSizes[i];
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return offset;
        }

        #endregion

        #region Public members

        public void BringIntoView(object item)
        {
            BringIntoView(item, false, 0d);
        }

        public void BringIntoView(object item, bool manageLocalOffset, double localOffset)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }


            if (ViewportMonitor == null)
            {
                return;
            }

            double itemOffset = GetVisualElementOffset(item) + localOffset;

            // Scrolls only when the offset lies outside Start..End. It then puts the item's start,
            // plus localOffset, at the viewport start. Without a monitor nothing happens, but a
            // null item still throws above.
            if (itemOffset < ViewportMonitor.Start || itemOffset > ViewportMonitor.End)
            {
                ViewportMonitor.SetStartOffset(itemOffset);
            }
        }

        /// <summary>
        /// Tells the VirtualizingGrid whether to track SelectedChange (SelectedItem setter) for a BringIntoView action.
        /// </summary>
        public void TrackSelectedChange(bool track)
        {
            _trackSelectedChange = track;
        }

        /// <summary>
        /// For each rendered item, returns the part inside the viewport in that item's own
        /// coordinates. Example: sizes 100, 100, 100 with Start 150 and End 250 give item 1 from 50
        /// to 100 and item 2 from 0 to 50.
        /// </summary>
        public IList<VisibleGridItem> GetVisibleItemParts()
        {
            List<VisibleGridItem> visibleItems = new List<VisibleGridItem>();

            if (ViewportMonitor == null)
            {
                return visibleItems;
            }

            UpdateVirtualizationBounds();

            double start = ViewportMonitor.Start;
            double end = ViewportMonitor.End;

            // An empty window yields no parts.
            if (start == end)
            {
                // Falsified windowing
                return visibleItems;
            }


            if (_lastRenderedIndex < 0)
            {
                // No single rendered element
                return visibleItems;
            }

            // Calculate the start offset
            double sizesSum = 0d;
            int i = 0;
            for (; i < _firstRenderedIndex; i++)
            {
                sizesSum += ItemSizes[i];
            }


            // For a single item the window is simply shifted into that item's coordinates.
            if (_firstRenderedIndex == _lastRenderedIndex)
            {
                // Only one result
                visibleItems.Add(new VisibleGridItem(ItemsSource[i], start - sizesSum, end - sizesSum));
            }
            else
            {
                // First
                visibleItems.Add(new VisibleGridItem(ItemsSource[i], start - sizesSum, ItemSizes[i]));
                sizesSum += ItemSizes[i];

                // Middle
                i++;
                for (; i < _lastRenderedIndex; i++)
                {
                    visibleItems.Add(new VisibleGridItem(ItemsSource[i], 0d, ItemSizes[i]));
                    sizesSum += ItemSizes[i];
                }

                // Last
                visibleItems.Add(new VisibleGridItem(ItemsSource[i], 0d, end - sizesSum));
            }


            return visibleItems;
        }

        #endregion
    }
}
