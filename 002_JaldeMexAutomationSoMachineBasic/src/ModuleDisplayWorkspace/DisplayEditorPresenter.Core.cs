/*
 * Keeps the display pages, general parameters and error messages of the display editor in step
 * with the project. The constructor subscribes to shared events and hooks the project, and Dispose
 * undoes each hook. Page list commands and selection changes from other modules arrive through
 * those events. Pages are added, removed, imported and loaded through a
 * DisplayApplicationController, and each listed page's change events stay hooked. Most changes end
 * in Valid, which rebuilds the messages, saves through the controller and refreshes the
 * validator's message list; a new management level converts and saves the application.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.GraphicBase.Entity.Items;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayPageList;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using Microsoft.Practices.Prism.Events;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    /// The state of the display editor presenter: the pages (kept by the DisplayApplicationController
    /// of the project), the general parameters, validation, and the shared commands of the page list.
    /// </summary>
    public partial class DisplayEditorPresenter : IDisposable
    {
        /// <summary>
        /// Property name raised whenever the page list is announced, after adds, removals, imports,
        /// loads and level changes.
        /// </summary>
        public const string PagesPropertyName = "Pages";
        public const string ScalePropertyName = "Scale";

        /// <summary>
        /// Null until CreateSetupApp builds it; SaveElementChanges, PageElementsChanged,
        /// ApplyFunctionalLevel and Valid check for that, but AddPage, RemovePage,
        /// RemoveSelectedElement and LoadFromModel need it to exist.
        /// </summary>
        private DisplayApplicationController _controller;
        /// <summary>
        /// Starts as an empty collection of its own and is replaced in CreateSetupApp by the
        /// collection the controller's Pages returns, which is also published as CurrentPages.
        /// </summary>
        private ObservableCollection<DisplayPage> _pages = new ObservableCollection<DisplayPage>();
        private KP_Application _kpApplication;
        /// <summary>
        /// Valid clears this list before checking again, RemovePage drops the messages of a removed
        /// page, and Error reads the first one of level Error.
        /// </summary>
        private readonly List<DisplayMessage> _presenterMessages = new List<DisplayMessage>();
        /// <summary>
        /// The level last applied; ApplyFunctionalLevel converts the pages only when the current
        /// level differs from it.
        /// </summary>
        private ManagementLevel _functionalLevel;
        /// <summary>
        /// The project whose events are hooked; Dispose unhooks from whatever instance this field
        /// holds at that time.
        /// </summary>
        private ProjectDescriptor _project;

        // The variable, unit, minimum and maximum chosen in the monitor and bar graph fields.
        private object _variableMonitoredProperty;
        private string _variableMonitoredValue;
        private object _variableMonitoredUnitProperty;
        private string _variableMonitoredUnit;
        private object _variableMonitoredMinProperty;
        private string _variableMonitoredMin;
        private object _variableMonitoredMaxProperty;
        private string _variableMonitoredMax;
        private bool _editMonitoredVariable;
        private object _editVariableMonitoredProperty;
        private string _functionVariableValue;

        // The same for the two values of a double bar graph.
        private object _dbleValue1Selector;
        private string _dbleValue1;
        private object _dbleValue2Selector;
        private string _dbleValue2;
        private object _dbleUnit1Selector;
        private string _dbleUnit1;
        private object _dbleUnit2Selector;
        private string _dbleUnit2;
        private object _dbleMin1Selector;
        private string _dbleMin1;
        private object _dbleMin2Selector;
        private string _dbleMin2;
        private object _dbleMax1Selector;
        private string _dbleMax1;
        private object _dbleMax2Selector;
        private string _dbleMax2;
        private object _dbleEdit1Selector;
        private bool _dbleEdit1;
        private object _dbleEdit2Selector;
        private bool _dbleEdit2;

        public DisplayEditorPresenter()
        {
            _scale = 2;
            UserLabelsManager = UserLabelManagerViewModel.Instance;
            DisplayValidatorManager.Instance.Register(this);
            // ThreadOption.PublisherThread asks for handlers to run on the publishing thread;
            // every subscription here needs its matching Unsuscribe in Dispose, so add or remove
            // both together.
            PresenterHelper.Suscribe<CommandEvent, CommandEventArgs>(OnCommand, ThreadOption.PublisherThread);
            PresenterHelper.Suscribe<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(OnSelectedPageChange, ThreadOption.PublisherThread);
            PresenterHelper.Suscribe<UserLabelLanguageRenamingRequested, UserLabelLanguageRenamingRequestedEventArgs>(OnUserLabelLanguageNameChanged, ThreadOption.PublisherThread);
            PresenterHelper.Suscribe<TranslationsImportExportRequestedEvent, TranslationsImportExportRequestedEventArgs>(OnTranslationsImportExportRequested, ThreadOption.PublisherThread);
            PresenterHelper.Suscribe<MultilingualSupportEnabledChangedEvent, MultilingualSupportEnabledChangedEventArgs>(OnMultilingualSupportEnabledChanged, ThreadOption.PublisherThread);
            PresenterHelper.Suscribe<PageRenamedEvent, PageRenamedEventArgs>(OnPageRenamed, ThreadOption.PublisherThread);
            _project = CurrentProject;
            // Without a project nothing is hooked and the stored level keeps its default; the
            // level is stored before AlmostOnCurrentProjectChanged runs.
            if (_project != null)
            {
                _project.NewProjectLoading += OnProjectOnNewProjectLoading;
                _project.NewProjectLoaded += OnProjectOnNewProjectReloaded;
                _project.PropertyChanged += OnProjectPropertyChanged;
                _functionalLevel = _project.ManagementLevel;
                AlmostOnCurrentProjectChanged(_project, null);
            }
        }

        /// <summary>
        /// Raised when the elements of the selected page must be drawn again.
        /// </summary>
        public event EventHandler ViewModelListChanged;

        /// <summary>
        /// The parameters of the display application being edited.
        /// </summary>
        private static DisplayGeneralParameterViewModel _generalParameters = new DisplayGeneralParameterViewModel();

        /// <summary>
        /// Static, so all presenter instances share one set of parameters and one Changed event;
        /// only this class can replace it.
        /// </summary>
        public static DisplayGeneralParameterViewModel GeneralParameters
        {
            get { return _generalParameters; }
            private set { _generalParameters = value; }
        }

        public ObservableCollection<DisplayPage> Pages
        {
            get { return _pages; }
        }

        /// <summary>
        /// The pages of the application being edited, for a page list opened after they were published.
        /// </summary>
        internal static ObservableCollection<DisplayPage> CurrentPages { get; private set; }

        public ManagementLevel CurrentFunctionalLevel
        {
            // Read from DisplayPageListPresenter rather than _functionalLevel, so during
            // ApplyFunctionalLevel it already gives the new level.
            get { return DisplayPageListPresenter.CurrentFunctionalLevel; }
        }

        /// <summary>
        /// True from the level where a removed page shifts the pages after it.
        /// </summary>
        public bool Level5OrMore
        {
            get { return CurrentFunctionalLevel.SupportsDisplayStep3(); }
        }

        public string OperatingApplicationHomePage
        {
            get { return DisplayGeneralParameterViewModel.OperatingApplicationHomePage; }
            set
            {
                // The name is stored before Valid so the check sees it; every assignment saves the
                // parameters and then runs Valid, which saves the pages too.
                DisplayGeneralParameterViewModel.OperatingApplicationHomePage = value;
                GeneralParameters.SaveToModel();
                RaisePropertyChanged("OperatingApplicationHomePage");
                Valid();
            }
        }

        public string FunctionVariableValue
        {
            get { return _functionVariableValue; }
        }

        #region IDataErrorInfo

        public string Error
        {
            // Returns the content of the first Error-level message in list order, or null when
            // there is none.
            get { return _presenterMessages.Where(m => m.Level == DeviceMessageLevel.Error).Select(m => m.MessageContent).FirstOrDefault(); }
        }

        public string this[string columnName]
        {
            get
            {
                // Only this column is checked and every other name gets null, meaning no error;
                // unlike Valid, no empty name is skipped here.
                if (columnName == "OperatingApplicationHomePage" && !IsKnownPageName(OperatingApplicationHomePage))
                {
                    return "The home page is not a page of the application";
                }
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Removes the selected element from its page through the controller, which saves the page.
        /// </summary>
        public void RemoveSelectedElement()
        {
            // Does nothing without a page, on a read-only page, without a selection, or when the
            // selection is the header or footer, so those two can't be removed here.
            if (_selectedPage == null || _selectedPage.IsReadOnly || SelectedElement == null
                || SelectedElement.ViewModel is HeaderViewModel || SelectedElement.ViewModel is FooterViewModel)
            {
                return;
            }
            // The element is kept before SelectedElement is cleared, since the removal needs it
            // after the selection is gone; the redraw follows the controller's removal.
            var element = SelectedElement.ViewModel;
            SelectedElement = null;
            _controller.RemoveElement(_selectedPage, element);
            OnViewModelListChanged();
        }

        /// <summary>
        /// Saves the pages once a move or resize of an element is over.
        /// </summary>
        public void SaveElementChanges()
        {
            if (_controller != null)
            {
                _controller.Save();
            }
        }

        public void Dispose()
        {
            // Each line undoes one subscription made in the constructor, with the same handler.
            PresenterHelper.Unsuscribe<CommandEvent, CommandEventArgs>(OnCommand);
            PresenterHelper.Unsuscribe<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(OnSelectedPageChange);
            PresenterHelper.Unsuscribe<UserLabelLanguageRenamingRequested, UserLabelLanguageRenamingRequestedEventArgs>(OnUserLabelLanguageNameChanged);
            PresenterHelper.Unsuscribe<TranslationsImportExportRequestedEvent, TranslationsImportExportRequestedEventArgs>(OnTranslationsImportExportRequested);
            PresenterHelper.Unsuscribe<MultilingualSupportEnabledChangedEvent, MultilingualSupportEnabledChangedEventArgs>(OnMultilingualSupportEnabledChanged);
            PresenterHelper.Unsuscribe<PageRenamedEvent, PageRenamedEventArgs>(OnPageRenamed);
            if (_project != null)
            {
                _project.NewProjectLoading -= OnProjectOnNewProjectLoading;
                _project.NewProjectLoaded -= OnProjectOnNewProjectReloaded;
                _project.PropertyChanged -= OnProjectPropertyChanged;
            }
            // GeneralParameters is static, so a handler left on its Changed event keeps this
            // presenter reachable for as long as the parameters live.
            GeneralParameters.Changed -= _generalParameters_Changed;
            // Only pages still listed are unhooked here; RemovePage unhooks a page when it leaves
            // the list.
            foreach (var page in _pages)
            {
                page.PropertyChanged -= PagePropertyChanged;
                page.Changed -= PageElementsChanged;
            }
        }

        /// <summary>
        /// An element placed on or removed from a page is saved at once.
        /// </summary>
        private void PageElementsChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property names are ignored, and nothing is saved before CreateSetupApp has
            // built the controller.
            if (e.PropertyName == "Elements" && _controller != null)
            {
                _controller.Save();
            }
        }

        private void OnProjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ManagementLevel")
            {
                ApplyFunctionalLevel();
            }
        }

        private void ApplyFunctionalLevel()
        {
            // The new level is stored before the early return, so a change made while there is no
            // controller is recorded but never converted: with old A and new B it stores B, and a
            // later call with B returns at once.
            ManagementLevel newLevel = CurrentFunctionalLevel;
            ManagementLevel oldLevel = _functionalLevel;
            _functionalLevel = newLevel;
            if (oldLevel == newLevel || _controller == null)
            {
                return;
            }
            // Conversion comes before saving and announcing, so the page list is announced with
            // the converted pages.
            ConvertDisplayApplication(oldLevel, newLevel);
            _controller.Save();
            RaisePropertyChanged(PagesPropertyName);
            OnPagesListChanged();
        }

        private void OnCommand(CommandEventArgs e)
        {
            // A command this presenter published itself is not run again here; command types other
            // than the four below are ignored.
            if (ReferenceEquals(e.Sender, this))
            {
                return;
            }
            switch (e.CommandType)
            {
                case SharedCommandType.AddPage:
                    CommandAddPage();
                    break;
                case SharedCommandType.RemovePage:
                    CommandRemovePage();
                    break;
                case SharedCommandType.ExportPage:
                    ExportPage();
                    break;
                case SharedCommandType.ImportPage:
                    ImportPage();
                    break;
            }
        }

        private void OnSelectedPageChange(SelectedPageChangeEventArgs e)
        {
            // Ignores selections it published itself and the page already selected; a null page
            // switches the view to the application instead of a page.
            if (ReferenceEquals(e.Sender, this) || e.Page == _selectedPage)
            {
                return;
            }
            CurrentDisplayViewType = e.Page != null ? DisplayViewType.Page : DisplayViewType.Application;
            SelectedPage = e.Page;
        }

        /// <summary>
        /// Adds a page through the controller (next id, unique name, HMI page limit).
        /// </summary>
        private bool AddPage(DisplayPage page, bool validate)
        {
            // A page the controller refuses, for example beyond the HMI page limit, is not hooked
            // and the caller gets false; ImportPage then warns the user.
            if (!_controller.AddPage(page))
            {
                return false;
            }
            page.PropertyChanged += PagePropertyChanged;
            page.Changed += PageElementsChanged;
            if (validate)
            {
                Valid();
            }
            return true;
        }

        /// <summary>
        /// Removes a page through the controller; the flags tell whether the page list is
        /// announced, whether the selection is cleared for the other modules, and whether the
        /// application is validated again.
        /// </summary>
        private void RemovePage(DisplayPage page, bool notifyPagesList, bool publishSelection, bool validate)
        {
            // The page is unhooked and its messages dropped before the controller removes it, so
            // Error stops reporting it even when validate is false.
            page.PropertyChanged -= PagePropertyChanged;
            page.Changed -= PageElementsChanged;
            _presenterMessages.RemoveAll(m => m.Page == page);
            _controller.RemovePage(page);
            if (notifyPagesList)
            {
                RaisePropertyChanged(PagesPropertyName);
                OnPagesListChanged();
            }
            if (publishSelection)
            {
                // Publishing a null page tells the other modules that nothing is selected;
                // OnSelectedPageChange ignores it, since the sender is this presenter.
                PresenterHelper.Publish<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(new SelectedPageChangeEventArgs(this, null, ApplicationOwnerType.Presenter));
            }
            if (validate)
            {
                Valid();
            }
        }

        /// <summary>
        /// Starts the page list of the loaded project with the built-in setup application page.
        /// </summary>
        private void CreateSetupApp()
        {
            // The project is read again from SoMachineBasicContext here, and _pages switches to
            // the controller's collection before the setup page is added to it.
            _project = SoMachineBasicContext.Instance.CurrentProject;
            _controller = new DisplayApplicationController(_project);
            _pages = _controller.Pages;
            CurrentPages = _pages;
            _functionalLevel = _project.ManagementLevel;
            // Added straight to the collection, not through AddPage, so this page's events are not
            // hooked and no limit check or validation runs.
            _pages.Add(new SetupAppPage());
        }

        /// <summary>
        /// Rebuilds the pages saved in the application, keeping their ids and names.
        /// </summary>
        private void LoadFromModel(KP_Application model)
        {
            // The saved setup page is skipped because CreateSetupApp already added one; the others
            // go straight into _pages, bypassing AddPage, so their saved ids and names are kept.
            foreach (var saved in model.Pages.Where(p => p.Name != SetupAppPage.SetupAppPageName))
            {
                var page = DisplayPage.FromModel(saved);
                page.PropertyChanged += PagePropertyChanged;
                page.Changed += PageElementsChanged;
                _pages.Add(page);
            }
            // _kpApplication and _controller must already be set; the rebuilt pages are then
            // saved, offered as navigation destinations, announced and validated.
            _kpApplication.Actions = model.Actions;
            _controller.Save();
            NavigationViewModel.SetAvailableDestinations(_pages);
            OnPagesListChanged();
            RaisePropertyChanged(PagesPropertyName);
            Valid();
        }

        private void ImportPage()
        {
            string fullName = ((ModuleDisplay)AttachedView).GetImportDisplayPageFullName();
            // An empty or null name stops the import with no change.
            if (string.IsNullOrEmpty(fullName))
            {
                return;
            }
            ExportPage imported;
            // No exception is caught here, so file and deserialization errors reach the caller.
            using (var fs = new FileStream(fullName, FileMode.Open, FileAccess.Read))
            {
                imported = (ExportPage)new DataContractSerializer(typeof(ExportPage)).ReadObject(fs);
            }
            TemplateType template;
            // The TryParse result is ignored; an unknown template name leaves template at the
            // enum's zero value, and an unknown element type does the same for type.
            System.Enum.TryParse(imported.Template, out template);
            var page = TemplateFactory.CreateTemplate(template);
            page.PageName = imported.Name;
            foreach (var element in imported.Elements ?? new List<KP_Element>())
            {
                ToolsType type;
                System.Enum.TryParse(element.Type, out type);
                // An empty template drops imported header and footer elements; every element keeps
                // only its type, name, position and size.
                if (page is EmptyTemplate && (type == ToolsType.Header || type == ToolsType.Footer))
                {
                    continue;
                }
                page.AddElement(new DisplayGraphicsBaseViewModel(type) { Name = element.Name, Left = element.Left, Top = element.Top, Width = element.Width, Height = element.Height });
            }
            // On refusal the warning is shown and the page is neither announced nor selected.
            if (!AddPage(page, true))
            {
                DialogBoxHelper.Display(DisplayModules.Resources.LocalizationResources.dlgTooManyPage, DisplayModules.Resources.LocalizationResources.dlgRemarkTitle, InformationLevel.Warning);
                return;
            }
            RaisePropertyChanged(PagesPropertyName);
            OnPagesListChanged();
            SelectedPage = page;
        }

        private void RefreshSelectedPage()
        {
            // Assigns the current page to SelectedPage again so its setter runs once more for the
            // same page.
            SelectedPage = _selectedPage;
        }

        /// <summary>
        /// A page renamed in the page tree: the home page follows it when it was that page.
        /// </summary>
        private void OnPageRenamed(PageRenamedEventArgs e)
        {
            // The names are compared exactly, and the assignment goes through the property, so the
            // new name is saved and the application validated.
            if (OperatingApplicationHomePage == e.OldName)
            {
                OperatingApplicationHomePage = e.NewName;
            }
        }

        private void ClearFunctionUi()
        {
            // Sets the field directly, so no property change is raised for FunctionVariableValue.
            _functionVariableValue = string.Empty;
        }

        /// <summary>
        /// Checks the application again (IDisplayValidator).
        /// </summary>
        public void Validate()
        {
            Valid();
        }

        /// <summary>
        /// Checks the application: every page has a name, no two pages share one, every value
        /// element named by an address (an I/O element) shows an object of the project, and the
        /// home page is a page of the application; then the message list is rebuilt.
        /// </summary>
        private void Valid()
        {
            // Messages are rebuilt from scratch on every call, so a problem fixed since the last
            // call no longer appears.
            _presenterMessages.Clear();
            foreach (var page in _pages)
            {
                // Only Value elements whose name starts with % count as addresses; other value
                // elements are not looked up.
                foreach (var element in page.Elements.Where(e => e.Type == ToolsType.Value && e.Name != null && e.Name.StartsWith("%", StringComparison.Ordinal)))
                {
                    if (SoMachineBasicContext.Instance.PlcObjects.GetPlcObject(element.Name, false, true) == null)
                    {
                        AddError(string.Format("The element \"{0}\" of the page \"{1}\" shows no object of the project", element.Name, page.PageName), page, page.ApplicationOwner);
                    }
                }

                // A page without a name skips the duplicate check; names are compared ignoring
                // case, so with pages Main, MAIN and Alarms both Main and MAIN get an error, one
                // per page.
                if (string.IsNullOrWhiteSpace(page.PageName))
                {
                    AddError("A page has no name", page, page.ApplicationOwner);
                }
                else if (_pages.Count(p => string.Equals(p.PageName, page.PageName, StringComparison.OrdinalIgnoreCase)) > 1)
                {
                    AddError(string.Format("The page name \"{0}\" is used by several pages", page.PageName), page, page.ApplicationOwner);
                }
            }
            // An empty home page name is not checked; the home page test in IsKnownPageName is
            // case-sensitive, unlike the duplicate check above.
            if (!string.IsNullOrEmpty(OperatingApplicationHomePage) && !IsKnownPageName(OperatingApplicationHomePage))
            {
                AddError(string.Format("The home page \"{0}\" is not a page of the application", OperatingApplicationHomePage), null, ApplicationOwnerType.Application);
            }
            // Every validation also saves, so each setter or event that calls Valid writes the
            // pages through the controller once it exists.
            if (_controller != null)
            {
                _controller.Save();
            }
            DisplayValidatorManager.Instance.UpdateMessageList();
        }

        private bool IsKnownPageName(string name)
        {
            // HomePage.SetupAppPageName counts as known without any listed page having it; other
            // names must match a page name exactly.
            return name == HomePage.SetupAppPageName || _pages.Any(p => p.PageName == name);
        }

        /// <summary>
        /// The home page becomes the first HMI page, or the setup application when there is none.
        /// </summary>
        private void SetDefaultHomePage()
        {
            // Pages owned by HMI or OperatingApplication qualify and the first in list order wins;
            // with none, the level picks which setup application name is used.
            var first = _pages.FirstOrDefault(p => p.ApplicationOwner == ApplicationOwnerType.HMI || p.ApplicationOwner == ApplicationOwnerType.OperatingApplication);
            string home = first != null ? first.PageName
                : CurrentFunctionalLevel.SupportsDisplayStep2() ? SetupAppPage.SetupAppPageName : HomePage.SetupAppPageName;
            // Assigning only on a change avoids the save and validation that each
            // OperatingApplicationHomePage assignment runs.
            if (home != DisplayGeneralParameterViewModel.OperatingApplicationHomePage)
            {
                OperatingApplicationHomePage = home;
            }
        }

        private IEnumerable<DisplayPage> ComputePageListWithFunctionalLevel(ManagementLevel level)
        {
            // Without a controller the list is empty.
            return _controller != null ? _controller.ComputePageListWithFunctionalLevel(level) : Enumerable.Empty<DisplayPage>();
        }

        private void _generalParameters_Changed(object sender, EventArgs e)
        {
            // Work happens only when IsLabel differs from the new flag; this presenter also
            // subscribed to the published event in its constructor, so it is among the receivers.
            if (IsLabel != GeneralParameters.MultilingualSupportEnabled)
            {
                PresenterHelper.Publish<MultilingualSupportEnabledChangedEvent, MultilingualSupportEnabledChangedEventArgs>(
                    new MultilingualSupportEnabledChangedEventArgs(GeneralParameters.MultilingualSupportEnabled));
                // The languages deactivated with the support are saved, and the user is told.
                UserLabelsManager.SaveToModel();
                var view = AttachedView as IDisplayEditorView;
                // The confirmation appears only when support was turned off and the view
                // implements IDisplayEditorView.
                if (!GeneralParameters.MultilingualSupportEnabled && view != null)
                {
                    view.ShowMultilingualSupportDisabledConfirmation();
                }
            }
            // Raised and validated on every change of the parameters, whether or not the
            // multilingual flag moved.
            RaisePropertyChanged("MultilingualSupportEnabled");
            Valid();
        }
    }
}
