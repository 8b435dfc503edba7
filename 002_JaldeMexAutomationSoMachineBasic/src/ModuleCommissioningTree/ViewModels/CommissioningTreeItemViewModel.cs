using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioningTree.ViewModels
{
    /// <summary>
    /// A node of the commissioning tree; the root uses type None and the steps their own types.
    /// </summary>
    public class CommissioningTreeItemViewModel : ViewModelBase
    {
        /// <summary>
        /// The children
        /// </summary>
        private readonly ObservableCollection<CommissioningTreeItemViewModel> _children;

        /// <summary>
        /// The type of the CommissioningItem
        /// </summary>
        private readonly CommissioningTreeItemType _type;
        
        /// <summary>
        /// Indicates if the node is selected or not
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// The name of the node
        /// </summary>
        private string _name;

        /// <summary>
        /// The icon of the node
        /// </summary>
        private string _icon;

        /// <summary>
        /// Gets a value indicating whether this instance is visible.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsVisible
        {
            get
            {
                // Only the clock step depends on the hardware; it is shown only while the CPU
                // configuration has an internal clock.
                if (_type == CommissioningTreeItemType.RtcTime)
                {
                    // Reads the current project's CPU on every call, so a project, configuration
                    // or CPU that is null here throws.
                    return SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.InternalRtc;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets the id.
        /// </summary>
        /// <value>The id.</value>
        public Guid Id
        {
            get;
            private set;
        }
        
        /// <summary>
        /// Gets the children
        /// </summary>
        /// <value>The children.</value>
        public ObservableCollection<CommissioningTreeItemViewModel> Children
        {
            get
            {
                return _children;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public CommissioningTreeItemType Type
        {
            get
            {
                return _type;
            }
        }

        /// <summary>
        /// Gets or sets the icon of the node
        /// </summary>
        /// <value>
        /// The icon of the node
        /// </value>
        public string Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                _icon = value;
                OnPropertyChanged("Icon");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // Type None, the root, can never be selected, so setting it true on the root is
                // silently ignored.
                if (_isSelected != value && _type != CommissioningTreeItemType.None)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded in the tree view.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is expanded; otherwise, <c>false</c>.
        /// </value>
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
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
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
        /// Key of the help section opened for this node, taken as given at construction.
        /// </summary>
        public string HelpSection { get; private set; }
        /// <summary>
        /// Default value for expander
        /// </summary>
        private bool _isExpanded = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommissioningTreeItemViewModel"/> class.
        /// </summary>
        public CommissioningTreeItemViewModel(string name, string helpSection)
        {
            Id = Guid.NewGuid();
            _name = name;
            HelpSection = helpSection;
            _children = new ObservableCollection<CommissioningTreeItemViewModel>();
            _icon = string.Empty;
            // Every node subscribes to the CPU of the project current at creation; a later CPU or
            // project is not followed, and the handler is never removed.
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.PropertyChanged += HardwareConfiguration_PropertyChanged;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="CommissioningTreeItemViewModel"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="type">The type of the commissioning item.</param>
        public CommissioningTreeItemViewModel(string name, CommissioningTreeItemType type, string helpSection)
            : this(name, helpSection)
        {
            // The chained constructor has already subscribed, so _type is still at its default
            // while that runs.
            _type = type;
        }

        /// <summary>
        /// Handles the PropertyChanged event of the CPU.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        public void HardwareConfiguration_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any CPU property change re-evaluates visibility, since the getter reads the clock
            // setting directly.
            OnPropertyChanged("IsVisible");
        }

        /// <summary>
        /// Gets all children.
        /// </summary>
        /// <returns>The collection of the children of the current node.</returns>
        public ObservableCollection<CommissioningTreeItemViewModel> GetAllChildren()
        {
            // Returns a new flat copy in depth-first order, each node followed by its own
            // descendants; changes to it do not affect the tree.
            var ret = new ObservableCollection<CommissioningTreeItemViewModel>();

            // First add elements in the hierarchy
            foreach (CommissioningTreeItemViewModel child in Children)
            {
                // Add child
                ret.Add(child);
                
                // Add all children of child
                foreach (CommissioningTreeItemViewModel childOfChild in child.GetAllChildren())
                {
                    ret.Add(childOfChild);
                }
            }

            return ret;
        }
    }
}
