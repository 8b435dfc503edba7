using System;
using System.Collections.ObjectModel;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Report;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Report;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleReport.ViewModels
{
    /// <summary>
    /// This class stand for a tree item of the report tree. This tree is used to select which page will be
    /// include in the final report.
    /// </summary>
    public class ReportTreeItemViewModel: ViewModelBase
    {
        /// <summary>
        /// This item type, for failsafe purpose.
        /// </summary>
        private readonly ReportTreeItemType _type;

        /// <summary>
        /// Children listing.
        /// </summary>
        private readonly ObservableCollection<ReportTreeItemViewModel> _children;

        /// <summary>
        /// Is item expanded in tree.
        /// </summary>
        private bool _isExpanded;

        /// <summary>
        /// Is item selected in tree.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Is item activated means will be included in final report.
        /// </summary>
        private bool _isActivated;

        /// <summary>
        /// Name of the item.
        /// </summary>
        private string _name;

        /// <summary>
        ///  Ensure the item can't be checked from user event if item has visible check box.
        /// </summary>
        private bool _isCheckable = true;

        /// <summary>
        /// This item guid
        /// </summary>
        public Guid Id { get; private set; }

        /// <summary>
        /// This item parent
        /// </summary>
        public ReportTreeItemViewModel Parent { get; set; }

        /// <summary>
        /// This item type, for failsafe purpose.
        /// </summary>
        public ReportTreeItemType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Children listing.
        /// </summary>
        public ObservableCollection<ReportTreeItemViewModel> Children
        {
            get { return _children; }
        }

        /// <summary>
        ///  Gets or sets a value indicating whether the item can be clickable from user.
        /// </summary>
        public bool IsCheckable
        {
            get
            {
                return _isCheckable;
            }

            set
            {
                if (_isCheckable != value)
                {
                    _isCheckable = value;
                    OnPropertyChanged("IsCheckable");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether item is activated.
        /// </summary>
        public bool IsActivated
        {
            get
            {
                return _isActivated;
            }

            set
            {
                if (_isActivated != value)
                {
                    // Setting the property from the UI always propagates the new state down to all
                    // children.
                    SetActivated(value, true);
                }
            }
        }

        /// <summary>
        /// Sets the activation state
        /// </summary>
        /// <param name="isActivated">activate state</param>
        /// <param name="updateChildren">if true, we must compute the state of the children nodes</param>
        public void SetActivated(bool isActivated, bool updateChildren)
        {
            // The activation event is published before the state changes, and it is published even
            // when the value is unchanged.
            PresenterHelper.Publish<SubReportActivationChangedEvent, SubReportActivationChangedEventArgs>(
                new SubReportActivationChangedEventArgs()
                {
                    Id = Id,
                    IsActivated = isActivated
                });

            _isActivated = isActivated;

            // update all children according to parent node state
            if (updateChildren)
            {
                foreach (ReportTreeItemViewModel child in Children)
                {
                    // Setting each child through IsActivated recurses through the whole subtree;
                    // children that already have the value are skipped.
                    child.IsActivated = isActivated;
                }
            }

            // parent must be activated if one child is activated
            if (_isActivated && Parent != null && !Parent.IsActivated)
            {
                // Activation bubbles up without updating children, so the parent's other children
                // keep their state. Deactivation never changes the parent.
                Parent.SetActivated(true, false);
            }

            OnPropertyChanged("IsActivated");
        }

        /// <summary>
        /// Gets or sets a value indicating whether item is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether item is expanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }

            set
            {
                if (_isExpanded != value)
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }

        /// <summary>
        /// Item displayed name.
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Get all the children and the grandchildren recursively (without any criterria on activated state or not)
        /// </summary>
        public ObservableCollection<ReportTreeItemViewModel> AllChildren
        {
            get
            {
                // A new collection is built on every read, so it is a snapshot and does not track
                // later tree changes; the order is depth-first pre-order.
                ObservableCollection<ReportTreeItemViewModel> res = new ObservableCollection<ReportTreeItemViewModel>();
                // direct children
                foreach (ReportTreeItemViewModel child in Children)
                {
                    res.Add(child);
                    // grand-children
                    foreach (ReportTreeItemViewModel subChild in child.AllChildren)
                    {
                        res.Add(subChild);
                    }
                }

                return res;
            }
        }

        /// <summary>
        /// Creates an instance of this class.
        /// </summary>
        /// <param name="name">name of item for reportPageInformations.</param>
        public ReportTreeItemViewModel(string name)
        {
            Id = Guid.NewGuid();          
            _name = name;
            // This constructor is the only way to create a page information item, and it always
            // gets a fresh Guid.
            _type = ReportTreeItemType.PageInformations;
            _children = new ObservableCollection<ReportTreeItemViewModel>();
        }

        /// <summary>
        /// Constructor for report
        /// </summary>
        /// <param name="report">report corresponding.</param>
        public ReportTreeItemViewModel(SubReport report)
        {
            // The item reuses the sub-report Guid, so activation events can be matched back to
            // that sub-report.
            Id = report.Guid;
            _name = GetItemName(report); 
            _children = new ObservableCollection<ReportTreeItemViewModel>();
            // DataSelection takes precedence over ParameterBool. If both are null, the type is
            // left at its default enum value.
            if (report.DataSelection != null)
            {
                _type = ReportTreeItemType.SubReportConfiguration;
            }
            else if (report.ParameterBool != null)
            {
                _type = ReportTreeItemType.BooleanParameterConfiguration;
            }
        }

        /// <summary>
        /// This method computes the name of a report item according to its key name
        /// (official translation in the app's resources) or to its default name in English.
        /// </summary>
        /// <param name="report">the report material instance</param>
        /// <returns>a string, the localized item name, or the english name if no key</returns>
        private string GetItemName(SubReport report)
        {
            string locName = string.Empty;

            if (!string.IsNullOrEmpty(report.KeyName))
            {
                try
                {
                    // A missing resource key returns null rather than throwing; the empty check
                    // below then falls back to the default title.
                    locName = LocalizationResources.ResourceManager.GetString(report.KeyName);
                }
                catch (Exception)
                {
                    locName = report.DefaultTitle;
                }
            }

            if (!string.IsNullOrEmpty(locName))
            {
                return locName;
            }

            return report.DefaultTitle;
        }
    }
}
