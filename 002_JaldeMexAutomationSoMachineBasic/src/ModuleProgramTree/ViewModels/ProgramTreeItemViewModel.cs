using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Image = System.Drawing.Image;
using System.Linq;
using System.Windows.Media;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.HardwareIcons;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    /// <summary>
    /// Program tree item view model.
    /// </summary>
    public class ProgramTreeItemViewModel : ViewModelBase, ITreeNodeViewModel,IReleaseEvent
    {
        #region Fields

        #region Private

        /// <summary>
        /// Null only when the owner passes no parent; the setter raises "Parent" so bindings that
        /// walk up the tree refresh.
        /// </summary>
        private ITreeNodeViewModel _parent;
        /// <summary>
        /// Created once in the constructor and never replaced, so bindings to Children stay
        /// attached; callers change the contents, not the collection.
        /// </summary>
        private readonly ObservableCollection<ITreeNodeViewModel> _children;
        private readonly ProgramTreeItemType _type;

        private int _level;
        private bool _isEditable;
        private bool _isExpanded;
        private bool _isSelected;
        private bool _isSubselected;

        private bool _renamingMode;

        /// <summary>
        /// The name.
        /// </summary>
        protected string _name;
        private string _textBefore;
        private string _textAfter;

        private MessageLevel _messageLevel;

        private Image _icon;
        private Guid _id;

        /// <summary>
        /// Set only by the constructor that takes a program organization unit; null for nodes built
        /// from a plain name, which is why UnsubscribeEvent checks it.
        /// </summary>
        private readonly ProgramOrganizationUnits _pou;

        #endregion Private

        #region Protected

        /// <summary>
        /// Black color
        /// </summary>
        protected static SolidColorBrush BlackColor = new SolidColorBrush(Color.FromArgb(255, 0, 0, 0));

        #endregion Protected

        #endregion Fields


        #region Public methods

        #region Properties

        public int Level
        {
            get { return _level; }
            set
            {
                _level = value;
                OnPropertyChanged("Level");
            }
        }

        /// <summary>
        /// Gets or sets the parent tree node.
        /// </summary>
        /// <value>The parent.</value>
        public ITreeNodeViewModel Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
                OnPropertyChanged("Parent");
            }
        }

        /// <summary>
        /// Gets the children.
        /// </summary>
        /// <value>The children.</value>
        public ObservableCollection<ITreeNodeViewModel> Children
        {
            get
            {
                return _children;
            }
        }

        /// <summary>
        /// Gets if children have children.
        /// </summary>
        /// <value>True if children have children.</value>
        public bool HasChildren
        {
            // Checks direct children only. The collection raises no "HasChildren" change of its
            // own, so callers must call UpdateHasChildren after they add or remove nodes.
            get { return _children.Any(); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is editable.
        /// </summary>
        /// <value>True for editable.</value>
        public bool IsEditable
        {
            get
            {
                return _isEditable;
            }
            set
            {
                _isEditable = value;
                OnPropertyChanged("IsEditable");
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is visible.
        /// </summary>
        /// <value>True for visible.</value>
        public bool IsVisible
        {
            get
            {
                // The RTC node is hidden while the CPU has no internal RTC. This is read again
                // whenever the CPU raises PropertyChanged, through OnHardwareConfigurationChanged.
                if ((_type == ProgramTreeItemType.Rtc)
                    &&
                    (!SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.TechnicalConfiguration.InternalRtc))
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Gets the type.
        /// </summary>
        /// <value>The type.</value>
        public ProgramTreeItemType Type
        {
            get { return _type; }
        }

        /// <summary>
        /// Gets or sets the icon.
        /// </summary>
        /// <value>The icon.</value>
        public Image Icon
        {
            get { return _icon; }
            set
            {
                if (_icon != value)
                {
                    _icon = value;
                    OnPropertyChanged("Icon");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        /// <value>True for selected.</value>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                    // TextColor depends on IsSelected, so it is raised here as well, or the label
                    // keeps its old colour.
                    OnPropertyChanged("TextColor");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is subselected. It's for programs, that are implemented in the selected physical object.
        /// </summary>
        /// <value>True for subselected.</value>
        public bool IsSubselected
        {
            get { return _isSubselected; }
            set
            {
                if (_isSubselected != value)
                {
                    _isSubselected = value;
                    OnPropertyChanged("IsSubselected");
                    // TextColor is raised as well, but the base getter reads only IsSelected, so
                    // for this class the colour does not change with IsSubselected.
                    OnPropertyChanged("TextColor");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is expanded.
        /// </summary>
        /// <value>True for expanded.</value>
        public bool IsExpanded
        {
            //The aim of overriding IsExpanded with condition RenamingMode is that the parent will not be expanded when pou is in renaming mode - On pou add
            get
            {
                return _isExpanded;
            }
            set
            {
                // Changes are dropped while this node or any node below it is renaming, so
                // collapsing a parent cannot hide an edit box that is open. Because RenamingMode
                // is still true when its setter calls back here, a value sent while renaming is
                // ignored rather than stored for later.
                if (_isExpanded != value
                    &&
                    RenamingMode == false
                    &&
                    IsThereAChildrenInEditMode() == false)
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
                if (_name != value)
                {
                    // PT59225
                    if (!String.IsNullOrEmpty(value))
                    {
                        // Task and Fast names are always upper-cased, so "fast1" is stored as
                        // "FAST1". Null and empty names are stored unchanged.
                        if ((this.Type == ProgramTreeItemType.Task) || (this.Type == ProgramTreeItemType.Fast))
                        {
                            value = value.ToUpper();
                        }
                    }
                    _name = value;
                    OnPropertyChanged("Name");
                    // DisplayedName is built from Name, so it must be raised with it.
                    OnPropertyChanged("DisplayedName");

                    // Runs after the field is set and after the notifications, so overrides see
                    // the new name. Overrides that write the name back to a model can cause a
                    // change event that calls this setter again; the equality check above stops
                    // the loop once the values agree.
                    OnNameChanged(_name);
                }
            }
        }

        /// <summary>
        /// Gets or sets the textAfter in Treeview.
        /// </summary>
        /// <value>The textAfter in Treeview.</value>
        public string TextAfter
        {
            get { return _textAfter; }
            set
            {
                if (_textAfter != value)
                {
                    _textAfter = value;
                    OnPropertyChanged("TextAfter");
                }
            }
        }

        /// <summary>
        /// Gets or sets the textBefore in Treeview.
        /// </summary>
        /// <value>The textBefore in Treeview.</value>
        public string TextBefore
        {
            get { return _textBefore; }
            set
            {
                if (_textBefore != value)
                {
                    _textBefore = value;
                    OnPropertyChanged("TextBefore");
                    OnPropertyChanged("DisplayedName");
                }
            }
        }

        /// <summary>
        /// Gets the joined string between the text before and the node name.
        /// </summary>
        /// <value>The displayed name.</value>
        public string DisplayedName
        {
            get
            {
                // For example, TextBefore "[E1] " and Name "SR0" give "[E1] SR0". A null part is
                // treated as empty by string concatenation.
                return TextBefore + Name;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the node is in renaming mode
        /// </summary>
        public bool RenamingMode
        {
            get
            {
                return _renamingMode;
            }
            set
            {
                if (_renamingMode != value)
                {
                    _renamingMode = value;
                    // Only a node whose own flag changed is checked here. The expansion then goes
                    // through IsExpanded, which refuses changes while renaming, so the call below
                    // has no effect when the flag turns on.
                    if(RenamingMode == true || this.IsThereAChildrenInEditMode() == true)
                    {
                        this.IsExpanded=true;
                    }
                    OnPropertyChanged("RenamingMode");
                }
            }
        }

        /// <summary>
        /// Not virtual. Derived classes that declare their own TextColor hide this one, so a
        /// binding picks its version from the runtime type, while a call through this type gets the
        /// black or white rule below.
        /// </summary>
        public SolidColorBrush TextColor
        {
            get
            {
                if (this.IsSelected)
                {
                    return Brushes.White;
                }
                else
                {
                    return BlackColor;
                }
            }
        }

        /// <summary>
        /// Gets or sets the state of pou.
        /// </summary>
        /// <value>The state.</value>
        public MessageLevel MessageLevel
        {
            get
            {
                return _messageLevel;
            }
            set
            {
                if (_messageLevel != value)
                {
                    _messageLevel = value;
                    OnPropertyChanged("MessageLevel");
                }
            }
        }

        public Guid Id
        {
            get { return _id; }
            set
            {
                if (_id != value)
                {
                    _id = value;
                    OnPropertyChanged("Id");
                }
            }
        }

        public string HelpSection { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramTreeItemViewModel"/> class.
        /// </summary>
        /// <param name="parent">The parent tree node.</param>
        /// <param name="name">The name.</param>
        /// <param name="type">The type.</param>
        /// <param name="helpSection">The help section.</param>
        /// <param name="isEditable">Is editable.</param>
        public ProgramTreeItemViewModel(ITreeNodeViewModel parent, string name, ProgramTreeItemType type, string helpSection, bool isEditable = false)
        {
            _parent = parent;
            _name = name;
            _type = type;
            HelpSection = helpSection;
            _isEditable = isEditable;
            _children = new ObservableCollection<ITreeNodeViewModel>();

            // The node subscribes to the current project's CPU at construction. The CPU holds a
            // reference to the node until UnsubscribeEvent removes it, so the owner must call that
            // method when a node is discarded.
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.PropertyChanged += OnHardwareConfigurationChanged;

            if (type == ProgramTreeItemType.ProjectStatus)
            {
                // Only the ProjectStatus node listens for program status changes; the handler also
                // checks the type.
                SoMachineBasicContext.Instance.ApplicationContext.ProgramStatusChanged += OnProgramStatusChanged;
            }
        }

        /// <summary>
        /// Initializes a new instance of the ProgramTreeItemViewModel class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        /// <param name="pou">The program organization unit.</param>
        /// <param name="type">The type.</param>
        /// <param name="helpSection">The help section.</param>
        /// <param name="isEditable">Is editable.</param>
        public ProgramTreeItemViewModel(ITreeNodeViewModel parent, ProgramOrganizationUnits pou, ProgramTreeItemType type, string helpSection, bool isEditable = false)
            : this(parent, pou.Name, type, helpSection, isEditable)
        {
            _pou = pou;
            // Keeps Name in step with the pou. The subscription is removed in UnsubscribeEvent.
            _pou.PropertyChanged += Pou_PropertyChanged;
            Id = _pou.Id;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Called when _name changed.
        /// </summary>
        /// <param name="newName">The new name.</param>
        protected virtual void OnNameChanged(string newName)
        {
        }

        /// <summary>
        /// Used to trigger property change after children update in UI.
        /// </summary>
        public void UpdateHasChildren()
        {
            OnPropertyChanged("HasChildren");
        }

        /// <summary>
        /// Return all children for a parent node.
        /// </summary>
        /// <returns>List of children for a parent node.</returns>
        public IList<ITreeNodeViewModel> GetAllChildren()
        {
            var children = new List<ITreeNodeViewModel>();

            foreach (var child in _children)
            {
                children.Add(child);

                // Depth-first, with each parent ahead of its descendants: for A(B(C)), D the
                // result is A, B, C, D. Every call walks the whole subtree.
                children.AddRange(child.GetAllChildren());
            }

            return children;
        }

        /// <summary>
        /// Clears all children.
        /// </summary>
        public void ClearAllChildren()
        {
            // Removes from the end one item at a time, so each removal raises its own Remove
            // notification rather than a single Reset.
            while (_children.Count > 0)
            {
                _children.RemoveAt(_children.Count - 1);
            }
        }

        #endregion

        #endregion

        #region Events Method
        private void OnProgramStatusChanged(object sender, ProgramStatusEventArgs args)
        {
            if ((args != null) && (_type == ProgramTreeItemType.ProjectStatus))
            {
                GetIconFromStatus(args.MessageLevel);
            }
        }

        #region Event handlers

        private void Pou_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name")
            {
                this.Name = _pou.Name;
            }
        }

        private void OnHardwareConfigurationChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged("IsVisible");
        }
        #endregion

        #region Private methods
        private bool IsThereAChildrenInEditMode()
        {
            IList<ITreeNodeViewModel> listChildren = this.GetAllChildren();
            return listChildren.Any(vm => vm.RenamingMode);
        }

        private void GetIconFromStatus(MessageLevel status)
        {
            // Maximum and Critical show the error icon; Medium and Low show the warning
            // icon; any other level clears the icon. The last condition is always true once the
            // first two fail.
            if (status == MessageLevel.Maximum || status == MessageLevel.Critical)
            {
                this.Icon = GlobalResources.SoMa_nok;
            }
            else if (status == MessageLevel.Medium || status == MessageLevel.Low)
            {
                this.Icon = GlobalResources.SoMa_warning;
            }
            else if (status != MessageLevel.Maximum && status != MessageLevel.Critical && status != MessageLevel.Medium && status != MessageLevel.Low)
            {
                this.Icon = null;
            }
        }
        #endregion
        /// <summary>
        /// Defines actions when event link is destructed
        /// </summary>
        public virtual void UnsubscribeEvent()
        {
            // Removing a handler that was never added does nothing, so it is fine to do this for
            // types other than ProjectStatus.
            SoMachineBasicContext.Instance.ApplicationContext.ProgramStatusChanged -= OnProgramStatusChanged;
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.PropertyChanged -= OnHardwareConfigurationChanged;
            if (_pou != null)
            {
                _pou.PropertyChanged -= Pou_PropertyChanged;
            }
            //Do for all children recursively
            foreach (ITreeNodeViewModel child in Children)
            {
                // Children are released too, so one call on a root releases the whole subtree.
                child.UnsubscribeEvent();
            }
        }
        #endregion
    }
}
