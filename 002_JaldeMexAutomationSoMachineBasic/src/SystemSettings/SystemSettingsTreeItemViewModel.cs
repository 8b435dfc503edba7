/*
 * A node of the system settings tree, holding its name, icon, help section and type. It also holds
 * selection and expansion state with change notifications, and its child nodes. Nodes of type None
 * refuse selection. AllChildren flattens the subtree into a new collection on each read.
 */
using System;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings
{
    public class SystemSettingsTreeItemViewModel : ViewModelBase
    {
        /// <summary>
        /// This constructor leaves the type at the enum's default value.
        /// </summary>
        public SystemSettingsTreeItemViewModel(string name, string helpSection)
        {
            _name = name;
            HelpSection = helpSection;
            // The icon starts as an empty string rather than null.
            _icon = string.Empty;
            _children = new ObservableCollection<SystemSettingsTreeItemViewModel>();
        }

        /// <summary>
        /// This constructor chains to the two-argument constructor first. The type field is
        /// readonly, so this is the only place it is set.
        /// </summary>
        public SystemSettingsTreeItemViewModel(string name, SystemSettingsTreeItemType type, string helpSection)
            : this(name, helpSection)
        {
            _type = type;
        }

        public ObservableCollection<SystemSettingsTreeItemViewModel> Children
        {
            get
            {
                return _children;
            }
        }

        public SystemSettingsTreeItemType Type
        {
            get
            {
                return _type;
            }
        }

        public String Icon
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

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                // Assignments are ignored on None-type nodes, so they never report being selected.
                // Setting the same value again raises no notification.
                if (_type != SystemSettingsTreeItemType.None && _isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }
        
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

        public String Name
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
        
        public string HelpSection { get; private set; }

        /// <summary>
        /// Get all the children and sub-children of this tree item.
        /// </summary>
        public ObservableCollection<SystemSettingsTreeItemViewModel> AllChildren
        {
            get
            {
                var allChildren = new ObservableCollection<SystemSettingsTreeItemViewModel>();

                foreach (var child in Children)
                {
                    allChildren.Add(child);

                    // The walk is depth-first in preorder. For example, if A has children B (which
                    // has child C) and D, then A.AllChildren yields B, C, D.
                    foreach (var subChild in child.AllChildren)
                    {
                        allChildren.Add(subChild);
                    }
                }

                return allChildren;
            }
        }

        private readonly ObservableCollection<SystemSettingsTreeItemViewModel> _children;
        private readonly SystemSettingsTreeItemType _type;
        private bool _isSelected;
        /// <summary>
        /// Nodes start out expanded.
        /// </summary>
        private bool _isExpanded = true;
        private string _name;
        private string _icon;
    }
}
