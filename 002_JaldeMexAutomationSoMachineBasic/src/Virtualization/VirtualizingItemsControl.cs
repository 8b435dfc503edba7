/*
 * Shows only the ladder elements inside the current viewport. The full list arrives through
 * AllItemsSource and the displayed cell range through ViewportMonitor, and RefreshVisibleElements
 * writes the overlapping subset into the inherited ItemsSource. Collection changes, a new source
 * or monitor, and ViewportChangedFinal all trigger a refresh. Unloaded detaches handlers and
 * clears ItemsSource, and Loaded attaches them again.
 */
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;
using System.Collections.Specialized;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.Virtualization;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Virtualization
{
    public class VirtualizingItemsControl : ItemsControl
    {
        #region Constructor

        /// <summary>
        /// Subscribes to its own Loaded and Unloaded, where source and monitor handlers are
        /// attached and detached around the visual tree lifetime.
        /// </summary>
        public VirtualizingItemsControl()
        {
            Loaded += OnVirtualizingItemsControlLoaded;
            Unloaded += OnVirtualizingItemsControlUnloaded;
        }

        #endregion

        #region Public

        /// <summary>
        /// Null by default; OnViewportMonitorChanged moves the ViewportChangedFinal subscription
        /// from the old monitor to the new one.
        /// </summary>
        public static readonly DependencyProperty ViewportMonitorProperty =
            DependencyProperty.Register("ViewportMonitor",
                                        typeof(ILadderIlViewportMonitor),
                                        typeof(VirtualizingItemsControl),
                                        new FrameworkPropertyMetadata(null, OnViewportMonitorChanged));

        public ILadderIlViewportMonitor ViewportMonitor
        {
            get { return (ILadderIlViewportMonitor)GetValue(ViewportMonitorProperty); }
            set { SetValue(ViewportMonitorProperty, value); }
        }

        /// <summary>
        /// Full unfiltered element list; it is never displayed directly, only filtered into
        /// ItemsSource.
        /// </summary>
        public static readonly DependencyProperty AllItemsSourceProperty =
            DependencyProperty.Register("AllItemsSource",
                                        typeof(ObservableCollection<LadderElementViewModel>),
                                        typeof(VirtualizingItemsControl),
                                        new FrameworkPropertyMetadata(null, OnAllItemsSourceChanged));

        public ObservableCollection<LadderElementViewModel> AllItemsSource
        {
            get { return (ObservableCollection<LadderElementViewModel>)GetValue(AllItemsSourceProperty); }
            set { SetValue(AllItemsSourceProperty, value); }
        }
        
        #endregion

        #region Private

        /// <summary>
        /// Detaching before attaching keeps a repeated Loaded from doubling the
        /// ViewportChangedFinal handler. The final call forces a full refresh even if the cached
        /// range matches.
        /// </summary>
        private void OnVirtualizingItemsControlLoaded( object sender, RoutedEventArgs e )
        {
            INotifyCollectionChangedExtended allItemsSourceDef = AllItemsSource as INotifyCollectionChangedExtended;
            if( allItemsSourceDef != null )
                allItemsSourceDef.CollectionChanged -= OnAllItemsSourceCollectionChanged;

            INotifyCollectionChangedExtended allItemsSource = AllItemsSource as INotifyCollectionChangedExtended;
            if( allItemsSource != null )
                allItemsSource.InsertHandler( OnAllItemsSourceCollectionChanged );

            IViewportMonitor viewportMonitoring = ViewportMonitor;
            if( viewportMonitoring != null )
                viewportMonitoring.ViewportChangedFinal -= OnViewportChangedFinal;

            IViewportMonitor viewportMonitor = ViewportMonitor;
            if( viewportMonitor != null )
                viewportMonitor.ViewportChangedFinal += OnViewportChangedFinal;

            RefreshVisibleElements( false );
        }

        /// <summary>
        /// Drops the subscriptions and the filtered sequence; the dependency properties keep their
        /// values for the next Loaded.
        /// </summary>
        private void OnVirtualizingItemsControlUnloaded( object sender, RoutedEventArgs e )
        {
            INotifyCollectionChangedExtended allItemsSource = AllItemsSource as INotifyCollectionChangedExtended;
            if( allItemsSource != null )
                allItemsSource.CollectionChanged -= OnAllItemsSourceCollectionChanged;

            IViewportMonitor viewportMonitoring = ViewportMonitor;
            if( viewportMonitoring != null )
                viewportMonitoring.ViewportChangedFinal -= OnViewportChangedFinal;

            ItemsSource = null;
        }

        /// <summary>
        /// Static callback, where o is the control that changed. The handler moves to the new
        /// collection, then a full refresh runs, because the elements changed even if the range did
        /// not.
        /// </summary>
        private static void OnAllItemsSourceChanged( DependencyObject o, DependencyPropertyChangedEventArgs e )
        {
            INotifyCollectionChangedExtended oldItemsSource = e.OldValue as INotifyCollectionChangedExtended;
            if( oldItemsSource != null )
                oldItemsSource.CollectionChanged -= ( (VirtualizingItemsControl) o ).OnAllItemsSourceCollectionChanged;

            INotifyCollectionChangedExtended newItemsSource = e.NewValue as INotifyCollectionChangedExtended;
            if( newItemsSource != null )
                newItemsSource.InsertHandler( ( (VirtualizingItemsControl) o ).OnAllItemsSourceCollectionChanged );

            ( (VirtualizingItemsControl) o ).RefreshVisibleElements( false );
        }

        /// <summary>
        /// Any change to the full list reruns the filter without checking the cached range.
        /// </summary>
        private void OnAllItemsSourceCollectionChanged( object sender, NotifyCollectionChangedEventArgs e )
        {
            RefreshVisibleElements( false );
        }

        /// <summary>
        /// Refreshes with fromViewport true, so filtering runs only if the new range differs from
        /// the cache. A null monitor yields an empty list.
        /// </summary>
        private static void OnViewportMonitorChanged( DependencyObject o, DependencyPropertyChangedEventArgs e )
        {
            IViewportMonitor oldViewPort = e.OldValue as IViewportMonitor;
            if( oldViewPort != null )
                oldViewPort.ViewportChangedFinal -= ( (VirtualizingItemsControl) o ).OnViewportChangedFinal;

            IViewportMonitor newViewPort = e.NewValue as IViewportMonitor;
            if( newViewPort != null )
                newViewPort.ViewportChangedFinal += ( (VirtualizingItemsControl) o ).OnViewportChangedFinal;

            ( (VirtualizingItemsControl) o ).RefreshVisibleElements( true );
        }

        private void OnViewportChangedFinal( object sender, System.EventArgs e )
        {
            RefreshVisibleElements( true );
        }

        /// <summary>
        /// Range used by the last filter run, compared with the monitor to skip unchanged viewport
        /// events; both start at 0.
        /// </summary>
        private int _firstLadderCellDisplayed;
        private int _lastLadderCellDisplayed;

        /// <summary>
        /// With fromViewport false the filter always runs; with true, it runs only when the first
        /// or last displayed cell changed. A missing monitor or source gives an empty list, not
        /// null.
        /// </summary>
        private void RefreshVisibleElements( bool fromViewport )
        {
            if((ViewportMonitor != null) && (AllItemsSource != null))
            {
                var needRefresh = !fromViewport || (fromViewport && (_firstLadderCellDisplayed != ViewportMonitor.FirstLadderCellDisplayed || _lastLadderCellDisplayed != ViewportMonitor.LastLadderCellDisplayed));
                
                if (needRefresh)
                {
                    _firstLadderCellDisplayed = ViewportMonitor.FirstLadderCellDisplayed;
                    _lastLadderCellDisplayed = ViewportMonitor.LastLadderCellDisplayed;

                    // An element covers rows Row to Row + Height - 1 and is kept when that span
                    // overlaps the inclusive displayed range. Example: with range 10..20, Row 8
                    // and Height 3 cover 8..10 and are kept, while Row 8 and Height 2 cover 8..9
                    // and are dropped.
                    var result = AllItemsSource.Where(i => (i.Row + i.Height - 1) >= _firstLadderCellDisplayed && i.Row <= _lastLadderCellDisplayed);
                    // Assigns the lazy Where sequence rather than a list; it raises no change
                    // notifications, so the display updates only through later refreshes.
                    ItemsSource = result;
                }
            }
            else
            {
                ItemsSource = new System.Collections.Generic.List<LadderElementViewModel>();
            }
        }
        #endregion
    }
}
