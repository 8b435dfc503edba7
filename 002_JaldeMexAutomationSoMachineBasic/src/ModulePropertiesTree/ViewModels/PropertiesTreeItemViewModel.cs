/*
 * View model for one node of the properties tree: display name, type tag, help section key,
 * children, selection and expansion flags, and an optional status icon, all raising change
 * notifications for binding. Nodes of the two protection types compute an icon at construction
 * from the application context's global properties status and recompute it on each status change
 * event. The project-protection warning also reads the current project's protection settings
 * through a context resolved from the service locator. AllChildren flattens the subtree below the
 * node.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModulePropertiesTree.ViewModels
{
    using System.Collections.ObjectModel;
    using System.Drawing;
    using CustomerSoftware.Pace.ShellToolkit.ViewModel;
    using Resources;
    using HardwareIcons = Resources.HardwareIcons;
    using System;
    using Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
    using Microsoft.Practices.ServiceLocation;
    using Automation.SoMachineBasic.Entities;
    using Automation.SoMachineBasic.Entities.Program;
    using Automation.SoMachineBasic.Entities.Events;

    /// <summary>
    /// ViewModel for PropertiesTreeItemViewModel BusinessObject.
    /// </summary>
    public class PropertiesTreeItemViewModel : ViewModelBase

    {
        #region fields
        readonly ObservableCollection<PropertiesTreeItemViewModel> _children;
        readonly PropertiesTreeItemType _type;
        bool _isSelected;
        /// <summary>
        /// Nodes start expanded.
        /// </summary>
        bool _isExpanded = true;
        string _name;


        Image _icon;
        /// <summary>
        /// Resolved once in the constructor; it is read only for the ProjectProtection warning
        /// case.
        /// </summary>
        readonly ISoMachineBasicContext _projectContext;
        #endregion

        #region properties
        /// <summary>
        /// Each instance gets a fresh Guid, so two nodes with the same name and type can still be
        /// told apart.
        /// </summary>
        public Guid Id
        {
            get;
            private set;
        }
        public ObservableCollection<PropertiesTreeItemViewModel> Children
        {
            get { return this._children; }
        }
        public PropertiesTreeItemType Type
        {
            get { return this._type; }
        }
        public Image Icon
        {
            get
            {
                return this._icon;
            }
            set
            {
                this._icon = value;
                this.OnPropertyChanged("Icon");
            }
        }

        #region Binding properties

      
     

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is selected; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelected
        {
            get { return this._isSelected; }
            set
            {
                // Nodes of type None never change their flag, so the root always reads false. The
                // equality check avoids redundant notifications.
                if (this._isSelected != value
                    && this._type != PropertiesTreeItemType.None)
                {
                    this._isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is expanded; otherwise, <c>false</c>.
        /// </value>
        public bool IsExpanded
        {
            get { return this._isExpanded; }
            set
            {
                if (this._isExpanded != value)
                {
                    this._isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }

       

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public string Name
        {
            get { return this._name; }
            set
            {
                // Unlike IsSelected and IsExpanded, Name and Icon notify on every assignment, even
                // when the value is unchanged.
                this._name = value;
                OnPropertyChanged("Name");
            }
        }


        public string HelpSection{get; private set;}

        #endregion

        #endregion

        #region constructors
        public PropertiesTreeItemViewModel(string name, PropertiesTreeItemType type, string helpSection)
        {
         
            this._type = type;
            Id = Guid.NewGuid();
            this._name = name;
            HelpSection = helpSection;
            this._children = new ObservableCollection<PropertiesTreeItemViewModel>();
            this._icon = null;
            // Must be assigned before GetIconFromStatus runs below, because that method
            // dereferences it for a ProjectProtection node in Warning status.
            _projectContext = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            if (this._type == PropertiesTreeItemType.ProjectProtection || this._type == PropertiesTreeItemType.ApplicationProtection)
            {
                // Computing the icon from the current status first makes it correct before any
                // change event arrives. Other node types never subscribe and keep a null icon.
                GetIconFromStatus(SoMachineBasicContext.Instance.ApplicationContext.GlobalPropertiesStatus);
                SoMachineBasicContext.Instance.ApplicationContext.GlobalPropertiesStatusChanged += this.OnGlobalPropertiesStatusChanged;
            }
        }

        private void OnGlobalPropertiesStatusChanged(object sender, GlobalPropertiesStatusEventArgs e)
        {
            this.GetIconFromStatus(e.MessageLevel);
        }

        /// <summary>
        /// ProjectProtection shows nok on Locked. On Warning it shows the warning icon only when
        /// project protection is inactive and application protection is active or download-active;
        /// for example, ProjectProtection.Active false with ApplicationProtection.Active true gives
        /// the warning icon. ApplicationProtection shows nok on Error and the warning icon on
        /// Warning. Every other status or type clears the icon.
        /// </summary>
        private void GetIconFromStatus(MessageLevel status)
        {
            if (this._type == PropertiesTreeItemType.ProjectProtection)
            {
                if (status == MessageLevel.Locked)
                {
                    this.Icon = HardwareIcons.GlobalResources.SoMa_nok;
                }
                else if (status== MessageLevel.Warning)
                {
                    if(!_projectContext.CurrentProject.GlobalProperties.ProjectProtection.Active
                        && (_projectContext.CurrentProject.GlobalProperties.ApplicationProtection.Active || _projectContext.CurrentProject.GlobalProperties.ApplicationProtection.DownloadActive))
                    {
                        this.Icon = HardwareIcons.GlobalResources.SoMa_warning;
                    }
                    else
                    {
                        this.Icon = null;
                    }
                }
                else
                {
                    this.Icon = null;
                }
            }
            else if(this._type == PropertiesTreeItemType.ApplicationProtection)
            {
                if (status == MessageLevel.Error)
                {
                    this.Icon = HardwareIcons.GlobalResources.SoMa_nok;
                }else if (status == MessageLevel.Warning)
                {
                    this.Icon = HardwareIcons.GlobalResources.SoMa_warning;
                }
                else
                {
                    this.Icon = null;
                }
            }
            else
            {
                this.Icon = null;
            }
        }

        /// <summary>
        /// Return this item and all of its descendents via depth-first search.
        /// </summary>
        public ObservableCollection<PropertiesTreeItemViewModel> AllChildren
        {
            get
            {
                // A new collection is built on each read, so changes to it do not touch the tree.
                // The order is pre-order and the node itself is excluded: children A (with child
                // B) and C yield A, B, C.
                ObservableCollection<PropertiesTreeItemViewModel> res = new ObservableCollection<PropertiesTreeItemViewModel>();
                foreach (PropertiesTreeItemViewModel child in this.Children)
                {
                    res.Add(child);
                    foreach (PropertiesTreeItemViewModel desc in child.AllChildren)
                    {
                        res.Add(desc);
                    }
                }
                return res;
            }
        }
        #endregion
    }
}
