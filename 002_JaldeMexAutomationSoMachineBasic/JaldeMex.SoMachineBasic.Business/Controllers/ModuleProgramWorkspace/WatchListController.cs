/*
 * Keeps one WatchListViewModel for each watch list entity of the current project, resyncing on the
 * collection's CollectionChanged and moving to the new project's collection on NewProjectLoaded.
 * Selection has two levels: SelectedWatchLists holds several lists, and SelectedWatchList is the
 * one shown, whose items can be added and removed. Setting the shown list clears its item
 * selection. Each change to NewWatchedAddress rebuilds Suggestions from Context.PlcObjects, and
 * adding a line checks the operand pattern and duplicates first. Dispose unsubscribes from the
 * project events and disposes the view models; until then, those subscriptions keep the controller
 * referenced from the project.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Practices.ServiceLocation;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The watch lists of the project: which one is shown, the lines selected in it, the address
    /// being typed with its suggestions, adding and removing lines, and tracing.
    /// </summary>
    public class WatchListController : INotifyPropertyChanged, IDisposable
    {
        private const int MaxSuggestions = 20;
        /// <summary>
        /// Accepts, for example, "%MW3:X2": "%", letters "MW", digits "3", no bracketed index or
        /// ".member", then ":X2". Matching ignores case, so "%mw3" also passes.
        /// </summary>
        private static readonly Regex OperandPattern = new Regex(@"^%[A-Z]+\d+(\[\d+\])?(\.\w+)?(:X\d+)?$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

        private WatchListViewModel _selectedWatchList;
        private WatchListItemViewModel _selectedWatchedObject;
        private string _newWatchedAddress;
        private bool _isTracing;
        /// <summary>
        /// Ten seconds until set otherwise.
        /// </summary>
        private int _traceTimeBase = 10;
        /// <summary>
        /// The collection that is currently subscribed. It is stored so detaching unsubscribes from
        /// that same instance, even after CurrentProject has moved to a new project.
        /// </summary>
        private ObservableCollection<WatchListEntity> _projectWatchLists;

        public WatchListController()
            : this(false)
        {
        }

        /// <param name="isStaticController">True for the controller of a watch list window of its own.</param>
        public WatchListController(bool isStaticController)
            : this(ServiceLocator.Current.GetInstance<ISoMachineBasicContext>(), isStaticController)
        {
        }

        public WatchListController(ISoMachineBasicContext context, bool isStaticController)
        {
            Context = context;
            IsStaticController = isStaticController;
            WatchLists = new ObservableCollection<WatchListViewModel>();
            SelectedWatchLists = new ObservableCollection<WatchListViewModel>();
            SelectedWatchedObjects = new ObservableCollection<WatchListItemViewModel>();
            Suggestions = new ObservableCollection<string>();
            // CurrentProject and its SoftwareConfiguration are read right away, so the context
            // must already have a project when this runs.
            Context.CurrentProject.NewProjectLoaded += OnNewProjectLoaded;
            AttachProjectWatchLists();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public ISoMachineBasicContext Context { get; private set; }

        public IApplicationContext ApplicationContext
        {
            get { return Context.ApplicationContext; }
        }

        public bool IsStaticController { get; private set; }

        public IWatchListView AttachedView { get; set; }

        public ObservableCollection<WatchListViewModel> WatchLists { get; private set; }

        public ObservableCollection<WatchListViewModel> SelectedWatchLists { get; private set; }

        public WatchListViewModel SelectedWatchList
        {
            get { return _selectedWatchList; }
            set
            {
                _selectedWatchList = value;
                // Clears the item selection on every set, even when the same list is set again.
                SelectedWatchedObjects.Clear();
                SelectedWatchedObject = null;
                RaisePropertyChanged("SelectedWatchList");
            }
        }

        public WatchListItemViewModel SelectedWatchedObject
        {
            get { return _selectedWatchedObject; }
            set
            {
                _selectedWatchedObject = value;
                RaisePropertyChanged("SelectedWatchedObject");
            }
        }

        public ObservableCollection<WatchListItemViewModel> SelectedWatchedObjects { get; private set; }

        /// <summary>
        /// The address being typed; the suggestions follow it.
        /// </summary>
        public string NewWatchedAddress
        {
            get { return _newWatchedAddress; }
            set
            {
                _newWatchedAddress = value;
                RaisePropertyChanged("NewWatchedAddress");
                // Suggestions are rebuilt on every set, including the reset to empty after a line
                // is added.
                UpdateSuggestions();
            }
        }

        /// <summary>
        /// Addresses of the project's PLC objects that start with the typed text.
        /// </summary>
        public ObservableCollection<string> Suggestions { get; private set; }

        public bool IsTracing
        {
            get { return _isTracing; }
            set
            {
                _isTracing = value;
                RaisePropertyChanged("IsTracing");
            }
        }

        /// <summary>
        /// The time span shown by the trace chart, in seconds.
        /// </summary>
        public int TraceTimeBase
        {
            get { return _traceTimeBase; }
            set
            {
                _traceTimeBase = value;
                RaisePropertyChanged("TraceTimeBase");
            }
        }

        public WatchListViewModel GetWatchListViewModel(Guid watchListId)
        {
            // Returns null when no view model wraps a list with that id.
            return WatchLists.FirstOrDefault(w => w.Entity.Id == watchListId);
        }

        /// <summary>
        /// Shows a watch list; with <paramref name="addToSelection"/> the lists selected before stay
        /// selected.
        /// </summary>
        public void SelectWatchList(WatchListViewModel watchList, bool addToSelection)
        {
            // With addToSelection, a null watchList hides the shown list but keeps the existing
            // selection.
            if (!addToSelection)
            {
                SelectedWatchLists.Clear();
            }
            if (watchList != null && !SelectedWatchLists.Contains(watchList))
            {
                SelectedWatchLists.Add(watchList);
            }
            SelectedWatchList = watchList;
        }

        /// <summary>
        /// Adds the list to the selection or takes it out (the selected list then becomes the first one left).
        /// </summary>
        public void ToggleSelectionOnWatchList(WatchListViewModel watchList)
        {
            if (watchList == null)
            {
                return;
            }
            // Remove returns true only if the list was selected, which makes this a toggle.
            if (SelectedWatchLists.Remove(watchList))
            {
                if (SelectedWatchList == watchList)
                {
                    // Example: with [A, B] selected and B shown, toggling B shows A. Toggling the
                    // last list leaves null.
                    SelectedWatchList = SelectedWatchLists.FirstOrDefault();
                }
            }
            else
            {
                SelectedWatchLists.Add(watchList);
                SelectedWatchList = watchList;
            }
        }

        /// <summary>
        /// An operand (%M0, %MW3:X2, %TM1.Q, ...) not yet in the shown watch list.
        /// </summary>
        public bool AddNewObjectToWatchListCommandCanExecute(string address)
        {
            if (SelectedWatchList == null || string.IsNullOrWhiteSpace(address))
            {
                return false;
            }
            // The address is trimmed before matching, and duplicates are compared without case, so
            // "%mw3" is refused when "%MW3" is already listed.
            address = address.Trim();
            return OperandPattern.IsMatch(address)
                && !SelectedWatchList.Entity.Items.Any(i => string.Equals(i.Address, address, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Adds the address to the shown watch list, before <paramref name="insertBefore"/> or at
        /// its end, and selects the new line.
        /// </summary>
        public void AddNewObjectToWatchListCommandExecute(string address, WatchListItemEntity insertBefore)
        {
            if (!AddNewObjectToWatchListCommandCanExecute(address))
            {
                return;
            }
            // Lines are stored trimmed and upper-cased.
            var item = new WatchListItemEntity { Address = address.Trim().ToUpperInvariant() };
            var items = SelectedWatchList.Entity.Items;
            // If insertBefore is null or not in this list, IndexOf gives -1 and the line is
            // appended.
            var index = insertBefore == null ? -1 : items.IndexOf(insertBefore);
            if (index < 0)
            {
                items.Add(item);
            }
            else
            {
                items.Insert(index, item);
            }
            // Through the setter, this also empties Suggestions.
            NewWatchedAddress = string.Empty;
            // Selects the view model that the shown list gives back for the new entity.
            SelectedWatchedObject = SelectedWatchList.GetItem(item);
        }

        public bool RemoveObjectFromWatchListCommandCanExecute(WatchListItemEntity item)
        {
            return SelectedWatchList != null && item != null && SelectedWatchList.Entity.Items.Contains(item);
        }

        public void RemoveObjectFromWatchListCommandExecute(WatchListItemEntity item)
        {
            if (RemoveObjectFromWatchListCommandCanExecute(item))
            {
                SelectedWatchList.Entity.Items.Remove(item);
            }
        }

        public void RemoveObjectsFromWatchList(IList<WatchListItemEntity> items)
        {
            // The loop runs over a copy, so the caller may pass the same collection that is being
            // emptied.
            foreach (var item in items.ToList())
            {
                // Items that are not in the shown list are skipped without notice.
                RemoveObjectFromWatchListCommandExecute(item);
            }
            SelectedWatchedObjects.Clear();
        }

        public void Dispose()
        {
            Context.CurrentProject.NewProjectLoaded -= OnNewProjectLoaded;
            DetachProjectWatchLists();
        }

        private void OnNewProjectLoaded(object sender, Entities.Events.ProjectLoadedEventArgs e)
        {
            DetachProjectWatchLists();
            AttachProjectWatchLists();
        }

        private void AttachProjectWatchLists()
        {
            _projectWatchLists = Context.CurrentProject.SoftwareConfiguration.WatchLists;
            _projectWatchLists.CollectionChanged += OnProjectWatchListsChanged;
            // Called with nulls to build view models for lists that already exist, because the
            // handler never reads its arguments.
            OnProjectWatchListsChanged(null, null);
        }

        private void DetachProjectWatchLists()
        {
            // Uses the stored collection rather than Context.CurrentProject, which after
            // NewProjectLoaded already points to the new project.
            _projectWatchLists.CollectionChanged -= OnProjectWatchListsChanged;
            foreach (var watchList in WatchLists)
            {
                watchList.Dispose();
            }
            WatchLists.Clear();
            SelectedWatchLists.Clear();
        }

        /// <summary>
        /// Keeps one view model per watch list of the project; a window of its own closes when its
        /// list is deleted.
        /// </summary>
        private void OnProjectWatchListsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The query is materialized before WatchLists is changed inside the loop.
            foreach (var removed in WatchLists.Where(w => !_projectWatchLists.Contains(w.Entity)).ToList())
            {
                removed.Dispose();
                WatchLists.Remove(removed);
                SelectedWatchLists.Remove(removed);
                if (removed == SelectedWatchList)
                {
                    // Only the removal of the shown list clears the display. A controller for a
                    // window of its own closes that window, since its list is gone.
                    SelectedWatchList = null;
                    if (IsStaticController && AttachedView != null)
                    {
                        AttachedView.Close();
                    }
                }
            }
            foreach (var added in _projectWatchLists.Where(e2 => WatchLists.All(w => w.Entity != e2)).ToList())
            {
                // Lists are inserted in project order, at the project index clamped to the current
                // count. Example: with view models [C] and a project of [A, B, C], A goes in at
                // min(0, 1) = 0, giving [A, C], then B at min(1, 2) = 1, giving [A, B, C].
                WatchLists.Insert(Math.Min(_projectWatchLists.IndexOf(added), WatchLists.Count), new WatchListViewModel(added, Context.PlcObjects));
            }
        }

        private void UpdateSuggestions()
        {
            Suggestions.Clear();
            // Null counts as empty, and blank text gives no suggestions.
            var text = (_newWatchedAddress ?? string.Empty).Trim();
            if (text.Length > 0)
            {
                // Only addresses strictly longer than the typed text are offered, so typing "%MW1"
                // suggests "%MW10" but not "%MW1" itself. Results are distinct, sorted without
                // case, and capped at MaxSuggestions.
                foreach (var address in Context.PlcObjects.Select(o => o.Address)
                    .Where(a => a != null && a.Length > text.Length && a.StartsWith(text, StringComparison.OrdinalIgnoreCase))
                    .Distinct().OrderBy(a => a, StringComparer.OrdinalIgnoreCase).Take(MaxSuggestions))
                {
                    Suggestions.Add(address);
                }
            }
            // Raised after every rebuild, including one that leaves the collection empty.
            RaisePropertyChanged("Suggestions");
        }

        private void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber leaving between the null
            // check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
