/*
 * Builds the rows shown for the ladder element chosen in the workspace: one row for the object
 * itself, then one per cross-reference of its address. The constructor listens to the workspace's
 * property changes and rebuilds only when "ElementPropertiesObject" changes while the view is
 * visible. A change made while hidden is picked up when UpdateVisibility(true) is called. Each
 * rebuild replaces Results with a new collection and then reports Element as changed.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences;
using JaldeMex.Automation.SoMachineBasic.Entities.Helpers;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.ElementProperties
{
    /// <summary>
    /// The properties of the object of the ladder element chosen: the object itself, then each rung
    /// that uses it. The rows follow the element while the view is visible.
    /// </summary>
    public class ElementPropertiesController : INotifyPropertyChanged
    {
        private readonly ProgramWorkspaceController _workspace;
        private ObservableCollection<SearchResultViewModel> _results = new ObservableCollection<SearchResultViewModel>();

        public ElementPropertiesController(ProgramWorkspaceController workspace)
        {
            _workspace = workspace;
            _workspace.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "ElementPropertiesObject" && IsVisible)
                {
                    Update();
                }
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public bool IsVisible { get; private set; }

        public BasePlcObject Element
        {
            get { return _workspace.ElementPropertiesObject; }
        }

        public ObservableCollection<SearchResultViewModel> Results
        {
            get { return _results; }
            private set
            {
                _results = value;
                OnPropertyChanged("Results");
            }
        }

        /// <summary>The view was shown or hidden: shown, it reads the element's uses again.</summary>
        public void UpdateVisibility(bool isVisible)
        {
            IsVisible = isVisible;
            if (isVisible)
            {
                Update();
            }
        }

        private void Update()
        {
            var element = Element;
            var rows = new ObservableCollection<SearchResultViewModel>();
            if (element != null)
            {
                // The tree item type is worked out once and shared by all rows. It comes from the
                // address and from whether the project's IO scanner device index equals the serial
                // line index.
                var type = SearchResultViewModel.GetTreeItemType(element.Address, IoScannerHelper.GetIoScannerDeviceIndex(_workspace.CurrentProject) == IoScannerHelper.SerialLineIndex);
                // The object's own row passes null and -1 where each cross-reference row passes
                // the key and value of its use.
                rows.Add(new SearchResultViewModel(null, -1, element.Address, element, type, null));
                foreach (var use in _workspace.GetCrossReferences(element.Address))
                {
                    rows.Add(new SearchResultViewModel(use.Key, use.Value, element.Address, element, type, null));
                }
            }
            // With no element chosen, Results becomes an empty collection. A new collection is
            // assigned rather than the old one cleared, so listeners see one Results change
            // instead of one per row.
            Results = rows;
            OnPropertyChanged("Element");
        }

        private void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
