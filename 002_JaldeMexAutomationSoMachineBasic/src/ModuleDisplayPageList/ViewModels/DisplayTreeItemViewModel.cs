/*
 * A tree-node view model for the display page list, where each node stands for a display page, a
 * footer button (R1 to R4), an F1 or F2 key, a user-label language or an error item. The
 * constructor that is used decides which source object the node listens to: a page's Changed
 * event, a button text property, a language's PropertyChanged, or the application's
 * DisplayStatusChanged for error nodes. Those handlers keep Name, DisplayIcon and ToolTipText in
 * step with the source, and renames made in the tree are written back to that source according to
 * the node type. SetPagesChildren reconciles the child nodes with a page list. UnsubscribeEvent
 * detaches every handler and is called on each child before it leaves Children.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels.Factory;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.DisplayImages.Bitmap;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using WpfResources = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.DisplayImages.Bitmap.Library;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.HardwareIcons;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList.ViewModels
{
    public class DisplayTreeItemViewModel : ViewModelBase, IReleaseEvent
    {
        public const string LeftFixedTextPropertyName = "LeftFixedText";
        public const string ToolTipTextPropertyName = "ToolTipText";
        public const string RightFixedTextPropertyName = "RightFixedText";
        /// <summary>
        /// Maximum editable name length for node types other than buttons and languages, returned
        /// by TextMaxLength.
        /// </summary>
        private const int OtherTypeTextSize = 7;
        /// <summary>
        /// Maximum editable name length for the R1 to R4 footer button nodes.
        /// </summary>
        private const int ButtonTypeTextSize = 9;
        private readonly ObservableCollection<DisplayTreeItemViewModel> _children;
        private ButtonTextProperty _buttonTextProperty;
        private bool _isEditable;
        private string _leftFixedText;
        private string _name;
        private string _toolTipText;
        private string _rightFixedText;
        private bool _isSelectedPage;
        /// <summary>
        /// Defaults to Page, but every constructor overwrites it, either from the argument or from
        /// the button property's OwnerType.
        /// </summary>
        private ApplicationOwnerType _type = ApplicationOwnerType.Page;
        private DisplayPage _page;
        /// <summary>
        /// Nodes start expanded. The IsExpanded setter can refuse later changes while a rename is
        /// in progress.
        /// </summary>
        private bool _isExpanded = true;
        private Image _icon;
        private bool _renamingMode;
        private bool _isEnabled = true;
        private bool _isVisible = true;

        /// <summary>
        /// Constructor for footer button nodes. The node type comes from the property's OwnerType
        /// rather than from an argument. The node subscribes to the property so that validation
        /// results become icon and tooltip changes, and it stays editable.
        /// </summary>
        public DisplayTreeItemViewModel(ButtonTextProperty buttonTextProperty, string name, DisplayPage page, string helpSection)
        {
            if (buttonTextProperty == null)
            {
                throw new ArgumentNullException("buttonTextProperty");
            }

            Id = Guid.NewGuid();
            DisplayIcon = null;
            IsEditable = true;

            _buttonTextProperty = buttonTextProperty;
            _name = name;
            _children = new ObservableCollection<DisplayTreeItemViewModel>();
            _type = _buttonTextProperty.OwnerType;
            _page = page;
            HelpSection = helpSection;

            // This subscription is removed in UnsubscribeEvent. Without that call, the button
            // property keeps this node alive.
            _buttonTextProperty.PropertyChanged += OnButtonTextPropertyPropertyChanged;
        }

        public DisplayTreeItemViewModel(string name, ApplicationOwnerType type, string helpSection)
            : this(name, type, null, helpSection)
        {
        }

        public DisplayTreeItemViewModel(string name, ApplicationOwnerType type, DisplayPage page) : this(name, type, page, null) { }

        public DisplayTreeItemViewModel(DisplayPage page) : this(page, null) { }

        /// <summary>
        /// Base constructor that all others except the button constructor chain to. IsEditable is
        /// left at its false default, so nodes built here cannot be renamed unless a later step
        /// sets it.
        /// </summary>
        public DisplayTreeItemViewModel(string name, ApplicationOwnerType type, DisplayPage page, string helpSection)
        {
            Id = Guid.NewGuid();
            DisplayIcon = null;
            _name = name;
            _children = new ObservableCollection<DisplayTreeItemViewModel>();
            _type = type;
            _page = page;
            HelpSection = helpSection;

            // Only error nodes track the global display status. Their icon then follows the worst
            // message level reported by the application context.
            if (_type == ApplicationOwnerType.Error)
            {
                SoMachineBasicContext.Instance.ApplicationContext.DisplayStatusChanged += OnDisplayStatusChanged;
            }
        }

        /// <summary>
        /// The page constructor takes its name from the localized page name and its owner type from
        /// the page. It then subscribes to the page so that renames and icon refreshes flow back
        /// into the tree.
        /// </summary>
        public DisplayTreeItemViewModel(DisplayPage page, string helpSection)
            : this(page.LocalizedPageName, page.ApplicationOwner, helpSection)
        {
            _page = page;
            if (_page == null)
            {
                return;
            }

            _page.Changed += OnPageChanged;
            TemplateType defaultPageIconType;
            // Packaged alarm templates reuse the icon of their base alarm template. For example, a
            // PackagedAlarmPage looks up the AlarmPage icon.
            if(_page.TemplateId == TemplateType.PackagedSystemAlarmsPage)
                defaultPageIconType = TemplateType.SystemAlarmPage;
            else if (_page.TemplateId == TemplateType.PackagedAlarmPage)
                defaultPageIconType = TemplateType.AlarmPage;
            else
                defaultPageIconType = _page.TemplateId;

            // Only template pages get an icon, named by the type's first name (ToString may give an
            // alias: Monitor for TEMPLATE_MONITOR); the lookup returns null when no "DisplayIcon_"
            // entry exists for the type.
            DisplayIcon = _page.IsTemplate ? (Bitmap)WpfResources.ResourceManager.GetObject("DisplayIcon_" + StringEnum.FirstName(defaultPageIconType)) : null;

            // Only plain Page nodes whose page is not read-only accept renaming, so application
            // pages and read-only pages stay fixed.
            IsEditable = _type == ApplicationOwnerType.Page && !page.IsReadOnly;
        }

        /// <summary>
        /// Constructor for language nodes. The node shows the language name, with its visible code
        /// on the right (a code of "EN" gives "(EN)") and the full name as tooltip.
        /// </summary>
        public DisplayTreeItemViewModel(UserLabelLanguageViewModel language, string helpSection)
            : this(language.Name, ApplicationOwnerType.Language, helpSection)
        {
            Language = language;
            Language.PropertyChanged += OnLanguagePropertyChanged;
            LeftFixedText = null;
            RightFixedText = string.Format("({0})", Language.VisibleCode);
            ToolTipText = Language.FullName;
            IsEditable = true;
        }

        /// <summary>
        /// Only R1 to R4 count as buttons. F1 and F2 are handled separately and fall under the
        /// default text length.
        /// </summary>
        private static bool IsButtonType(ApplicationOwnerType type)
        {
            switch (type)
            {
                case ApplicationOwnerType.R1:
                case ApplicationOwnerType.R2:
                case ApplicationOwnerType.R3:
                case ApplicationOwnerType.R4:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Builds a node for one footer button of a page. The page must be an EmptyTemplate whose
        /// Elements[1] is the FooterViewModel, and buttonType must be R1 to R4, otherwise an
        /// ArgumentException is thrown.
        /// </summary>
        internal static DisplayTreeItemViewModel CreateDisplayTreeViewModelForButton(ApplicationOwnerType buttonType, DisplayPage page)
        {
            if (IsButtonType(buttonType) == false) throw new ArgumentException("The ApplicationOwnerType must correspond to a button", "buttonType");

            // Index 1 of Elements is read as the footer. A page with a different element layout
            // gives null here, and the later dereference fails.
            FooterViewModel footerViewModel = page.Elements[1] as FooterViewModel;

            ButtonTextProperty buttonProperty = null;
            ContentBoxViewModel contentBoxViewModel = null;
            switch (buttonType)
            {
                case ApplicationOwnerType.R1:
                    buttonProperty = footerViewModel.R1TextProperty as ButtonTextProperty;
                    contentBoxViewModel = (page as EmptyTemplate).Footer._r1ButtonViewModel;
                    break;

                case ApplicationOwnerType.R2:
                    buttonProperty = footerViewModel.R2TextProperty as ButtonTextProperty;
                    contentBoxViewModel = (page as EmptyTemplate).Footer._r2ButtonViewModel;
                    break;

                case ApplicationOwnerType.R3:
                    buttonProperty = footerViewModel.R3TextProperty as ButtonTextProperty;
                    contentBoxViewModel = (page as EmptyTemplate).Footer._r3ButtonViewModel;
                    break;

                case ApplicationOwnerType.R4:
                    buttonProperty = footerViewModel.R4TextProperty as ButtonTextProperty;
                    contentBoxViewModel = (page as EmptyTemplate).Footer._r4ButtonViewModel;
                    break;
            }

            // The node name is the user's button text when one is set, otherwise the text the
            // footer button currently displays.
            var name = !string.IsNullOrEmpty(buttonProperty.Value) ? buttonProperty.Value : contentBoxViewModel.DisplayedText;
            return new DisplayTreeItemViewModel(buttonProperty, name, page, "DisplayFreeButtonAssignmentsSection");
        }

        /// <summary>
        /// Reconciles Children with the given pages. New pages get nodes from their template's
        /// factory, nodes whose page is gone are unsubscribed and removed, and the surviving nodes
        /// are checked and repaired by their factory.
        /// </summary>
        public void SetPagesChildren(IEnumerable<DisplayPage> pages)
        {
            // The sequence is materialized once, so Count does not enumerate a lazy source again.
            IList<DisplayPage> list = pages as IList<DisplayPage> ?? pages.ToList();

            // An application with no pages shows the F1 and F2 key nodes instead of page nodes.
            // Existing children are released first so their event handlers do not outlive them.
            if (list.Count == 0 && Type == ApplicationOwnerType.Application)
            {
                // A custom key name from the general parameters wins. An empty or null value falls
                // back to the localized default button label.
                string f1KeyName = string.IsNullOrEmpty(DisplayEditorPresenter.GeneralParameters.F1Key)
                    ? LocalizationResources.Display_F1_Button
                    : DisplayEditorPresenter.GeneralParameters.F1Key;

                string f2KeyName = string.IsNullOrEmpty(DisplayEditorPresenter.GeneralParameters.F2Key)
                    ? LocalizationResources.Display_F2_Button
                    : DisplayEditorPresenter.GeneralParameters.F2Key;
                foreach (var item in Children)
                {
                    item.UnsubscribeEvent();
                }
                Children.Clear();
                Children.Add(new DisplayTreeItemViewModel(f1KeyName, ApplicationOwnerType.F1, "DisplayF1F2ButtonAssignmentsSection"));
                Children.Add(new DisplayTreeItemViewModel(f2KeyName, ApplicationOwnerType.F2, "DisplayF1F2ButtonAssignmentsSection"));
                return;
            }

            // This Select is deferred, so each enumeration reads Children as it is at that moment.
            // The repair loop below therefore sees nodes added in this call and no longer sees
            // removed ones.
            IEnumerable<DisplayPage> treeViewItemPages = Children.Select(c => c.Page);
            IEnumerable<DisplayPage> newElements = new Collection<DisplayPage>();
            if (treeViewItemPages != null)
            {
                newElements = pages.Where(p => !treeViewItemPages.Contains(p));
            }

            foreach (var pageElement in newElements)
            {
                // Pages whose template has no registered factory get no node, and stay absent on
                // later calls.
                IDisplayPageTreeItemViewModelFactory factory = DisplayPageTreeItemFactoryManager.Instance.GetFactory(pageElement.TemplateId);

                if (factory != null)
                {
                    DisplayTreeItemViewModel treeItem = factory.Create(pageElement);
                    Children.Add(treeItem);
                }
            }

            // Delete disappeared elements if any
            IEnumerable<DisplayTreeItemViewModel> oldElements = Children.ToList().Where(c => !pages.Contains(c.Page));
            foreach (var pageElement in oldElements)
            {
                pageElement.UnsubscribeEvent();
                Children.Remove(pageElement);
            }

            foreach (var page in treeViewItemPages)
            {
                // Nodes are matched by PageGuid. SingleOrDefault throws if two children carry the
                // same page GUID.
                DisplayTreeItemViewModel node = Children.SingleOrDefault(item => item.Page.PageGuid == page.PageGuid);
                if (node != null)
                {
                    IDisplayPageTreeItemViewModelFactory factory = DisplayPageTreeItemFactoryManager.Instance.GetFactory(page.TemplateId);
                    // if the item is not valid, repair it
                    if (factory.CheckNode(node) == false)
                    {
                        factory.RepairNode(node);
                    }
                }
            }
        }

        /// <summary>
        /// Raised before a Page or ApplicationPage node is renamed, with the new and old names. A
        /// handler that sets Cancel stops the rename.
        /// </summary>
        public event EventHandler<PropertyChangingCancelEventArgs> Renaming;

        public Guid Id { get; private set; }

        public string LeftFixedText
        {
            get { return _leftFixedText; }
            set
            {
                _leftFixedText = value;
                OnPropertyChanged(LeftFixedTextPropertyName);
            }
        }

        public string HelpSection { get; private set; }

        public ObservableCollection<DisplayTreeItemViewModel> Children
        {
            get { return _children; }
        }

        /// <summary>
        /// Writes a rename to the node's source depending on its type. The PropertyChanged
        /// notification at the end is raised even when the new value is rejected, so bound views
        /// read back the name that was kept.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value)
                {
                    return;
                }

                // The functional level decides which rule IsSerializable applies to button and key
                // names.
                var multiplePagesUnsupported = !Supports.SupportsDisplayStep3(DisplayPageListPresenter.CurrentFunctionalLevel);
                switch (_type)
                {
                    case ApplicationOwnerType.Page:
                    case ApplicationOwnerType.ApplicationPage:
                        // The old name is taken from the page, not from _name, so the
                        // PageRenamedEvent reports the name the page actually held.
                        var oldName = _page.PageName;
                        var cancelRenaming = false;
                        if (Renaming != null)
                        {
                            var eav = new PropertyChangingCancelEventArgs(value, _name);
                            Renaming(this, eav);
                            cancelRenaming = eav.Cancel;
                        }

                        if (cancelRenaming == false)
                        {
                            // _name is not assigned in this branch. It is refreshed only when the
                            // page raises Changed and OnPageChanged copies PageName back.
                            PresenterHelper.Publish<PageRenamedEvent, PageRenamedEventArgs>(new PageRenamedEventArgs { OldName = oldName, NewName = value });
                            _page.PageName = value;
                        }

                        break;
                    // The R1 to R4 footer buttons store the new name in their button text.
                    case ApplicationOwnerType.R1:
                    case ApplicationOwnerType.R2:
                    case ApplicationOwnerType.R3:
                    case ApplicationOwnerType.R4:
                        // Only a result of -1 from IsSerializable accepts the name. Any other
                        // result leaves _name and the button text unchanged.
                        if (value.IsSerializable(multiplePagesUnsupported) == -1)
                        {
                            _name = value;
                            _buttonTextProperty.Value = value;
                        }
                        break;
                    case ApplicationOwnerType.F1:
                        if (value.IsSerializable(multiplePagesUnsupported) == -1)
                        {
                            _name = value;
                            // F1 and F2 names are stored globally in the general parameters.
                            // SetPagesChildren reads them back when it rebuilds the key nodes.
                            DisplayEditorPresenter.GeneralParameters.F1Key = value;
                        }
                        break;
                    case ApplicationOwnerType.F2:
                        if (value.IsSerializable(multiplePagesUnsupported) == -1)
                        {
                            _name = value;
                            DisplayEditorPresenter.GeneralParameters.F2Key = value;
                        }
                        break;
                    // Language names are not validated here. The Language setter receives the
                    // value directly, and its own change notification then comes back through
                    // OnLanguagePropertyChanged.
                    case ApplicationOwnerType.Language:
                        _name = value;
                        Language.Name = value;
                        break;
                }
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets the maximum length of the text that can be set on a <see cref="DisplayTreeItemViewModel"/>
        /// </summary>
        public int TextMaxLength
        {
            get
            {
                if (_type == (ApplicationOwnerType.Language))
                {
                    return 10;
                }

                if (IsButtonType(_type))
                {
                    return DisplayTreeItemViewModel.ButtonTypeTextSize;
                }

                return DisplayTreeItemViewModel.OtherTypeTextSize;
            }
        }

        public string ToolTipText
        {
            get { return _toolTipText; }
            set
            {
                _toolTipText = value;
                OnPropertyChanged(ToolTipTextPropertyName);
            }
        }

        public string RightFixedText
        {
            get { return _rightFixedText; }
            set
            {
                _rightFixedText = value;
                OnPropertyChanged(RightFixedTextPropertyName);
            }
        }

        public ApplicationOwnerType Type
        {
            get { return _type; }
            // Changing Type after construction does not add or remove the event subscriptions that
            // the constructors chose based on the original type.
            set { _type = value; }
        }

        public DisplayPage Page
        {
            get { return _page; }
        }

        /// <summary>
        /// A null icon means no status or template icon is shown. Setting the same reference again
        /// raises no notification.
        /// </summary>
        public Image DisplayIcon
        {
            get { return _icon; }
            set
            {
                if (_icon == value)
                {
                    return;
                }
                _icon = value;
                OnPropertyChanged("DisplayIcon");
            }
        }

        /// <summary>
        /// Enabling or disabling cascades to every descendant, because each child's setter applies
        /// the same value to its own children.
        /// </summary>
        public bool IsEnabled
        {
            get { return _isEnabled; }
            set
            {
                if (_isEnabled == value)
                {
                    return;
                }
                _isEnabled = value;
                OnPropertyChanged("IsEnabled");
                Children.ToList().ForEach(item => item.IsEnabled = value);
            }
        }

        public bool IsVisible
        {
            get { return _isVisible; }
            set
            {
                if (_isVisible == value)
                {
                    return;
                }
                _isVisible = value;
                OnPropertyChanged("IsVisible");
            }
        }

        public bool RenamingMode
        {
            get { return _renamingMode; }
            set
            {
                if (_renamingMode == value)
                {
                    return;
                }
                _renamingMode = value;
                OnPropertyChanged("RenamingMode");
            }
        }

        /// <summary>
        /// Nodes without a page, such as buttons, keys, languages and error items, always report
        /// read-only.
        /// </summary>
        public bool IsReadOnly
        {
            get { return _page == null || _page.IsReadOnly; }
        }

        /// <summary>
        /// Expansion changes are silently ignored while this node or one of its direct children is
        /// being renamed, so a collapse does not hide an active edit box. Grandchildren are not
        /// checked.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                if (_isExpanded == value)
                {
                    return;
                }

                if (!RenamingMode && !IsThereAChildrenInEditMode())
                {
                    _isExpanded = value;
                    OnPropertyChanged("IsExpanded");
                }
            }
        }

        public bool IsSelected
        {
            get
            {
                return _isSelectedPage;
            }
            set
            {
                if (_isSelectedPage == value)
                {
                    return;
                }
                _isSelectedPage = value;
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// Unlike the other flags, this setter notifies even when the value does not change.
        /// </summary>
        public bool IsEditable
        {
            get { return _isEditable; }
            set
            {
                _isEditable = value;
                OnPropertyChanged("IsEditable");
            }
        }

        /// <summary>
        /// Property describing a language view model that belongs to one display, could be null
        /// </summary>
        public UserLabelLanguageViewModel Language { get; private set; }

        /// <summary>
        /// Reacts only to IsTextValid changes. Valid text clears the icon and shows the text as
        /// tooltip. Invalid text shows the worst message level, Error before Warning. For example,
        /// messages at Warning and Error give the nok icon and a tooltip listing both messages, one
        /// per line.
        /// </summary>
        private void OnButtonTextPropertyPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsTextValid")
            {
                return;
            }

            ButtonTextProperty bp = sender as ButtonTextProperty;
            if (bp.IsTextValid)
            {
                ToolTipText = bp.Value;
                DisplayIcon = null;
            }
            else
            {
                bool isUpdatedToolTipText = true;
                IEnumerable<DeviceMessageLevel> messageTypes = bp.Messages.Select(item => item.Level);
                if (messageTypes.Contains(DeviceMessageLevel.Error))
                {
                    SetIconFromStatus(DeviceMessageLevel.Error);
                }
                else if (messageTypes.Contains(DeviceMessageLevel.Warning))
                {
                    SetIconFromStatus(DeviceMessageLevel.Warning);
                }
                else
                {
                    SetIconFromStatus(DeviceMessageLevel.Informational);
                    isUpdatedToolTipText = false;
                }

                if (isUpdatedToolTipText)
                {
                    StringBuilder sbToolTip = new StringBuilder();
                    bp.Messages.ToList().ForEach(item => sbToolTip.AppendLine(item.MessageContent));
                    ToolTipText = sbToolTip.ToString();
                }
            }
        }

        /// <summary>
        /// Entering renaming mode is allowed only for editable nodes. A non-editable node sets
        /// RenamingMode to false instead.
        /// </summary>
        internal void ChooseToEnableRenamingMode()
        {
            RenamingMode = _isEditable;
        }

        /// <summary>
        /// A negative index throws. Any index greater than Count appends, so with 3 children an
        /// index of 5 adds the node at position 3, and an index of exactly 3 inserts at the same
        /// place.
        /// </summary>
        internal void InsertOrAddChildNode(int index, DisplayTreeItemViewModel childNode)
        {
            if (index < 0)
            {
                throw new InvalidOperationException("Cannot insert a childNode with a negative index !");
            }

            if (index > Children.Count)
            {
                Children.Add(childNode);
            }
            else
            {
                Children.Insert(index, childNode);
            }
        }

        private bool IsThereAChildrenInEditMode()
        {
            return Children.Any(vm => vm.RenamingMode);
        }

        /// <summary>
        /// Reached only for nodes that subscribed in the constructor, that is error nodes. The type
        /// check guards against Type being changed afterwards.
        /// </summary>
        private void OnDisplayStatusChanged(object sender, DisplayStatusEventArgs args)
        {
            if (args != null && _type == ApplicationOwnerType.Error)
            {
                SetIconFromStatus(args.MessageLevel);
            }
        }

        /// <summary>
        /// Copies the language's new name without going through the Name setter, which would write
        /// it back to the language again.
        /// </summary>
        void OnLanguagePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var language = sender as UserLabelLanguageViewModel;
            if (language == null)
            {
                return;
            }
            if (e.PropertyName == "Name")
            {
                _name = language.Name;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// AlarmVizuPage nodes keep their current name and icon when the page changes. For other
        /// pages the name is reloaded from PageName, and DisplayIcon is re-notified without being
        /// replaced, so views redraw the same image.
        /// </summary>
        private void OnPageChanged(object sender, PropertyChangedEventArgs e)
        {
            if (_page is AlarmVizuPage)
            {
                return;
            }
            _name = _page.PageName;
            OnPropertyChanged("Name");
            OnPropertyChanged("DisplayIcon");
        }

        /// <summary>
        /// Maps a message level to an icon: Error gives the nok image, Warning gives the warning
        /// image, and any other level removes the icon.
        /// </summary>
        private void SetIconFromStatus(DeviceMessageLevel status)
        {
            if (status == DeviceMessageLevel.Error)
            {
                DisplayIcon = GlobalResources.SoMa_nok;
                return;
            }

            if (status == DeviceMessageLevel.Warning)
            {
                DisplayIcon = GlobalResources.SoMa_warning;
                return;
            }

            DisplayIcon = null;
        }

        /// <summary>
        /// Detaches every handler this node may have attached, checking for null where the source
        /// is optional. SetPagesChildren calls it before dropping a child, so a discarded node is
        /// no longer updated by pages, buttons, languages or the application status.
        /// </summary>
        public void UnsubscribeEvent()
        {
            SoMachineBasicContext.Instance.ApplicationContext.DisplayStatusChanged -= OnDisplayStatusChanged;
            if (_buttonTextProperty != null)
            {
                _buttonTextProperty.PropertyChanged -= OnButtonTextPropertyPropertyChanged;
            }
            if (_page != null)
            {
                _page.Changed -= OnPageChanged;
            }
            if (Language !=null)
            {
                Language.PropertyChanged -= OnLanguagePropertyChanged;
            }
        }
    }
}
