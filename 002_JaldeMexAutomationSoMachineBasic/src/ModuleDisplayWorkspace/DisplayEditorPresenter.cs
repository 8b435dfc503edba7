/*
 * Part of the display editor presenter: it adds and removes display pages, rebuilds all page state
 * when a project is loaded, tracks which page, element and property panel are selected, places,
 * moves and resizes graphic elements, and exports the selected page to a file. Most paths share
 * the _pages list and _selectedPage: changes to the list flow through OnPagesListChanged to
 * navigation, general parameters and a published event. Changes to the selection flow through the
 * SelectedPage and SelectedElement setters, which reset dependent edit fields and raise change
 * notifications for the view.
 */
#region "Usings"

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.GraphicBase.Entity.Items;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using CommonLocalizationResources = JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Display;
using System.Linq;
using System.Collections;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using System.Data;
using System.Windows.Documents;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace.Graphics;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;
using System.Reflection;
using System.Xml.Serialization;
using System.Xaml;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
	public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>, IDisplayValidator, IDataErrorInfo
	{
		#region Private Methods

        private void CommandAddPage()
        {
            // Only pages owned by the HMI count toward the limit of 100; pages with any other
            // owner are ignored, so the total list can be larger.
            if (_pages.Where(p => p.ApplicationOwner == ApplicationOwnerType.HMI).Count() >= 100)
            {
                DialogBoxHelper.Display(LocalizationResources.dlgTooManyPage, LocalizationResources.dlgRemarkTitle, JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.InformationLevel.Warning);
                return;
            }

            // A null result means the template dialog gave no template, and nothing is created.
            TemplateType? selectedTemplate = AskSelectTemplate();
            if (selectedTemplate == null)
            {
                //User clicked cancel or closed the dialog box

                return;
            }

            DisplayPage page = TemplateFactory.CreateTemplate(selectedTemplate.Value);

            // The page is added and the list change is broadcast before the selection change event
            // is published and SelectedPage is set, so listeners of the selection event already
            // see the page in the list.
            AddPage(page, true);
            RaisePropertyChanged(PagesPropertyName);
            OnPagesListChanged();
            var eventArg = new SelectedPageChangeEventArgs(page, ApplicationOwnerType.Presenter);
            PresenterHelper.Publish<SelectedPageChangeEvent, SelectedPageChangeEventArgs>(eventArg);
            SelectedPage = page;
        }

        private void CommandRemovePage()
        {
            // With no selected page there is nothing to remove, and no dialog is shown.
            if (_selectedPage == null)
            {
                return;
            }

            if (!ConfirmDisplayPageDeletion(_selectedPage))
            {
                return;
            }

            // SelectedPage is cleared only after RemovePage, and only when the user answered Yes.
            RemovePage(_selectedPage, true, true, true);

            SelectedPage = null;
        }

        private bool ConfirmDisplayPageDeletion(DisplayPage p)
        {
            // A null page needs no confirmation and counts as accepted.
            if (p == null)
            {
                return true;
            }

            string dialogBoxText = string.Format(CultureInfo.CurrentCulture, CommonLocalizationResources.DisplayRemovePageConfirmation, p.PageName);
            // At level 5 or higher an extra warning is appended when a page with a higher Id
            // follows the one being deleted. For example, with pages whose Ids are 1, 2 and 3,
            // deleting page 2 compares last Id 3 > 2 and adds the warning; deleting page 3 does
            // not.
            if (Level5OrMore)
            {
                DisplayPage lastPage = _pages.LastOrDefault();
                if (lastPage.Id > p.Id)
                {
                    dialogBoxText = string.Format("{0}.{1}", dialogBoxText, CommonLocalizationResources.DisplayRemovePageAdditionWarningFL5);
                }
            }

            QuestionResponses result = DialogBoxHelper.Ask(dialogBoxText, LocalizationResources.dlgRemarkTitle, QuestionResponses.YesNoCancel, AttachedView as FrameworkElement);

            // Only Yes confirms; No and Cancel both return false and keep the page.
            return result == QuestionResponses.Yes;
        }

        private static TemplateType? AskSelectTemplate()
        {
            // The dialog edits this view model directly, so the chosen template is read from it
            // after the dialog closes.
            DisplayTemplateSelectorViewModel displayTemplateSelectorViewModel = new DisplayTemplateSelectorViewModel();
            DisplayTemplateSelectorUserControl view = new DisplayTemplateSelectorUserControl { DataContext = displayTemplateSelectorViewModel };

            QuestionResponses result = DialogBoxHelper.Ask(view, string.Format(LocalizationResources.dlgSelectDisplayTemplateTitle), QuestionResponses.OkCancel, null);
            // Only a Yes response returns the view model's SelectedItem, which may itself be null;
            // any other response returns null.
            if (result == QuestionResponses.Yes)
            {
                return displayTemplateSelectorViewModel.SelectedItem;
            }
            return null;
        }

		#endregion
		
		#region Events

		private void OnProjectOnNewProjectLoading(object s, ProjectLoadedEventArgs e)
		{
			// The display status is reset to Ok whenever a new project starts loading.
			ApplicationContext.DisplayStatus = DeviceMessageLevel.Ok;
		}

        public void AlmostOnCurrentProjectChanged(object sender, EventArgs args)
        {
            // Passes null event arguments; the reload work below runs only when the sender is a
            // ProjectDescriptor.
            OnCurrentProjectLoaded(sender, null);
        }


		/// <summary>
		/// Called when the pages are loaded. This method will clear the Page list then load the save content from the KP_Application class.
		/// </summary>
        protected override void OnCurrentProjectLoaded(object sender, ProjectLoadedEventArgs args)
		{
            // The base handler runs first, and the rest is skipped for senders that are not a
            // ProjectDescriptor.
            base.OnCurrentProjectLoaded(sender, args);

            if (sender is ProjectDescriptor)
			{
                // Validator message updates stay disabled while the pages are torn down and
                // rebuilt, and are re-enabled with a single UpdateMessageList call at the end.
                DisplayValidatorManager.Instance.DisableUpdateMessageList(this);
                _kpApplication = (sender as ProjectDescriptor).DisplayConfiguration;
                _kpApplication.ClearAllSerializer();
				var persistenceObj = new KP_Application();
				// persistenceObj is loaded from the configuration before its Actions, Pages and
				// ScreenDefinitionFile are replaced with empty collections; LoadFromModel later
				// rebuilds the pages from persistenceObj.
				persistenceObj.Load(_kpApplication);
                _kpApplication.Actions = new ObservableCollection<KP_Action>();
                _kpApplication.Pages = new ObservableCollection<KP_Page>();
                _kpApplication.ScreenDefinitionFile = new ScreenFile();

                DateSystemViewModel.Flush();
                NavigationViewModel.Flush();

                // The handler is detached before Dispose so the old parameters object cannot raise
                // Changed into this presenter; a new instance is created and subscribed further
                // down.
                GeneralParameters.Changed -= _generalParameters_Changed;
                GeneralParameters.Dispose();

                // The selection is cleared before the pages are removed, which also clears the
                // selected element and the edit fields.
                SelectedPage = null;
				//remove pages from content as well as in the event handler code
				var numberOfChildren = _pages.Count;
				// Iterating from the last index down keeps the remaining indices valid if
				// RemovePage shrinks _pages; the false flags are passed for every page removed
				// here.
				for (int i = numberOfChildren - 1; i >= 0; i--)
					RemovePage(_pages[i],false,false,false);

                // Clear runs after the loop so the list is empty even if any page was left behind.
                _pages.Clear();
                NavigationViewModel.SetAvailableDestinations(_pages);
                GeneralParameters = new DisplayGeneralParameterViewModel();
                GeneralParameters.SetPagesList(_pages);
                GeneralParameters.SetModel(_kpApplication);

                GeneralParameters.Changed += _generalParameters_Changed;
                DisplayValidatorManager.Instance.CleanValidator();
                
                //Load setup app
                CreateSetupApp();
				LoadFromModel(persistenceObj);				
				// User labels are refreshed from the current project's configuration after the
				// pages exist.
				UserLabelsManager.Update(SoMachineBasicContext.Instance.CurrentProject.DisplayUserLabelsConfiguration);
                DisplayValidatorManager.Instance.EnableUpdateMessageList(this);
                DisplayValidatorManager.Instance.UpdateMessageList();

                // These notifications make the view re-read values that come from the newly loaded
                // model.
                RaisePropertyChanged("DateFormat");
                RaisePropertyChanged("TimeFormat");
                RaisePropertyChanged("Password");
                RaisePropertyChanged("IsSetupAppProtected");
                RaisePropertyChanged("OperatingApplicationHomePage");
            }
		}

        private void OnProjectOnNewProjectReloaded(object sender, EventArgs args)
        {
            // A true result from ValidateIoElements leads to a refresh of the selected page; a
            // false result changes nothing.
            bool validationFailed = DisplayValidatorManager.Instance.ValidateIoElements();
            if (validationFailed)
            {
                RefreshSelectedPage();
            }
        }

		#endregion
        private bool _isLabel;
        public bool IsLabel
        {
            get { return _isLabel; }
            set
            {
                // Setting the same value raises no notification.
                if (_isLabel == value)
                {
                    return;
                }
                _isLabel = value;
                OnPropertyChanged(new PropertyChangedEventArgs("IsLabel"));
            }
        }
        public List<KeyValuePair<string, string>> UserLabelsValues
        {
            get
            {
                // Reads the singleton's current language pairs on every get, so the list follows
                // the active language.
                return UserLabelManagerViewModel.Instance.CurrentLanguagePairs;
            }
        }

        #region Properties

		#region Variables

		public int DisplayWidth
		{
			get { return DisplaySettings.DisplayWidth; }
		}

		public int DisplayHeight
		{
			get { return DisplaySettings.DisplayHeight; }
		}

		public ObservableCollection<int> Zooms
		{
			// A new collection holding 1, 2 and 4 is built on every get.
			get { return new ObservableCollection<int>() { 1, 2, 4 }; }
		}

		private int _scale;
		public int Scale
		{
			get { return _scale; }
			set
			{
				// Notification is raised on every set, even when the value is unchanged.
				_scale = value;
				RaisePropertyChanged(ScalePropertyName);
			}
		}


		DisplayPage _selectedPage;
		/// <summary>
		/// Gets/Sets the selected page
		/// </summary>
		/// <value>The selected page.</value>
        public DisplayPage SelectedPage
		{
			get
			{
				return _selectedPage;
			}
			set
			{
                // The selected element is cleared only when a different page is chosen; assigning
                // the same page keeps it selected.
                if (value != _selectedPage)
                {
                    SelectedElement = null;
                }

				_selectedPage = value;

                // The page itself becomes the properties object. This runs after SelectedElement =
                // null, whose setter sets SelectedProperties to null, so the page's properties are
                // what remain shown.
                SelectedProperties = value;

				RaisePropertyChanged("SelectedPage");
                RaisePropertyChanged("Title");
                RaisePropertyChanged("IsPasswordProtected");
                RaisePropertyChanged("HelpText");

				RaisePropertyChanged("ItemsProperty");
				RaisePropertyChanged("CurrentEvent");
                // The Alarms notification is raised only for the page whose name is exactly
                // D#AlmV.
                if (_selectedPage != null && _selectedPage.PageName == "D#AlmV")
                {
                    RaisePropertyChanged("Alarms");
                }

				// The monitored-variable fields are reset directly, bypassing their setters, and
				// the view is told about them through the notifications below.
				_variableMonitoredProperty = null;
				_variableMonitoredValue = String.Empty;

				_variableMonitoredUnitProperty = null;
				_variableMonitoredUnit = String.Empty;

				_variableMonitoredMinProperty = null;
				_variableMonitoredMin = String.Empty;

				_variableMonitoredMaxProperty = null;
				_variableMonitoredMax = String.Empty;

				_editMonitoredVariable = false;
				_editVariableMonitoredProperty = null;

                ClearFunctionUi();				
				
				
				
				RaisePropertyChanged("VariableMonitoredProperty");
				RaisePropertyChanged("VariableMonitoredValue");
				RaisePropertyChanged("VariableMonitoredUnit");
				RaisePropertyChanged("VariableMonitoredMinProperty");
				RaisePropertyChanged("VariableMonitoredMin");
				RaisePropertyChanged("VariableMonitoredMaxProperty");
				RaisePropertyChanged("VariableMonitoredMax");
				RaisePropertyChanged("EditMonitoredVariable");
				RaisePropertyChanged("Edit");
				RaisePropertyChanged("FunctionVariableValue");

				// The Dble value, unit, min, max and edit fields are reset to null, empty text or
				// false in the same way, then each is notified.
				_dbleValue1Selector = null;
				_dbleValue1 = String.Empty;
				_dbleValue2Selector = null;
				_dbleValue2 = String.Empty;
				_dbleUnit1Selector = null;
				_dbleUnit1 = String.Empty;
				_dbleUnit2Selector = null;
				_dbleUnit2 = String.Empty;
				_dbleMin1Selector = null;
				_dbleMin1 = String.Empty;
				_dbleMin2Selector = null;
				_dbleMin2 = String.Empty;
				_dbleMax1Selector = null;
				_dbleMax1 = String.Empty;
				_dbleMax2Selector = null;
				_dbleMax2 = String.Empty;
				_dbleEdit1Selector = null;
				_dbleEdit1 = false;
				_dbleEdit2Selector = null;
				_dbleEdit2 = false;

				RaisePropertyChanged("DbleValue1Selector");
				RaisePropertyChanged("DbleValue1");
				RaisePropertyChanged("DbleValue2Selector");
                RaisePropertyChanged("DbleValue2");
				RaisePropertyChanged("DbleUnit1Selector");
				RaisePropertyChanged("DbleUnit1");
				RaisePropertyChanged("DbleUnit2Selector");
				RaisePropertyChanged("DbleUnit2");
				RaisePropertyChanged("DbleMin1Selector");
				RaisePropertyChanged("DbleMin1");
				RaisePropertyChanged("DbleMin2Selector");
				RaisePropertyChanged("DbleMin2");
				RaisePropertyChanged("DbleMax1Selector");
				RaisePropertyChanged("DbleMax1");
				RaisePropertyChanged("DbleMax2Selector");
                RaisePropertyChanged("DbleMax2");
				RaisePropertyChanged("DbleEdit1Selector");
				RaisePropertyChanged("DbleEdit1");
                RaisePropertyChanged("DbleEdit2Selector");
				RaisePropertyChanged("DbleEdit2");

                // Raises ViewModelListChanged so listeners reload the elements of the new page,
                // and notifies EnabledEditor, which depends on whether a page is selected.
                OnViewModelListChanged();
				RaisePropertyChanged("EnabledEditor");
			}
		}

		private DisplayGraphicsBaseViewModel _selectedProperties;
		public DisplayGraphicsBaseViewModel SelectedProperties
		{
			get { return _selectedProperties; }
			set
			{
				_selectedProperties = value;
                // IsPropertiesLoading is true only while the two notifications run, so handlers
                // can tell a selection change apart from a user edit.
                IsPropertiesLoading = true;
				RaisePropertyChanged("SelectedProperties");
                RaisePropertyChanged("IsPropertiesEnabled");
                IsPropertiesLoading = false;
			}
		}

		public bool IsPropertiesLoading { get; set; }

		public bool IsPropertiesEnabled
		{
			// Editing is enabled when there is a properties object and either no page is selected
			// or the selected page is not read-only.
			get { return _selectedProperties != null && (_selectedPage == null || _selectedPage.IsReadOnly == false); }
		}
        /// <summary>
		/// Gets/Sets the ToolType that is currently selected.
		/// </summary>
		/// <value>The type of the selected tool.</value>
		ToolsType _selectedToolType;
        public ToolsType SelectedToolType
		{
			get { return _selectedToolType; }
			set 
			{
				_selectedToolType = value;
				RaisePropertyChanged("SelectedToolType");
			}
		}

		DisplayBaseView _selectedElement;
		/// <summary>
		/// Gets/Sets the selected element in the current view.
		/// </summary>
		/// <value>The selected element.</value>
        public DisplayBaseView SelectedElement
		{
			get { return _selectedElement; }
			private set
			{
				// The previous element is marked as not selected before the new one is marked as
				// selected, so at most one element carries the IsSelected flag.
				if (_selectedElement != null)
				{
					_selectedElement.IsSelected = false;
				}

				_selectedElement = value;

				if (_selectedElement != null)
				{
					_selectedElement.IsSelected = true;
				}

				RaisePropertyChanged("SelectedElement");
                // The property panel follows the element: selecting an element shows its view
                // model, and clearing the selection shows nothing.
                SelectedProperties = value != null ? value.ViewModel : null;
			}
		}

		public bool EnabledEditor => (null != SelectedPage);

		private DisplayViewType _currentDisplayViewType;

        public DisplayViewType CurrentDisplayViewType
		{
			get { return _currentDisplayViewType; }
			set
			{
				_currentDisplayViewType = value;
				RaisePropertyChanged("CurrentDisplayViewType");
			}
		}

        #endregion Variables
      
		#endregion
		
		#region Functions


		#region Property Changed

		private void PagePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A page rename refreshes the page list, navigation destinations and the general
			// parameters' list filtered by the current functional level, then revalidates and
			// broadcasts the list change.
			if (e != null && e.PropertyName == "PageName")
			{
				RaisePropertyChanged(PagesPropertyName);
                NavigationViewModel.SetAvailableDestinations(_pages);
                IEnumerable<DisplayPage> fl = ComputePageListWithFunctionalLevel(this.CurrentFunctionalLevel);
                GeneralParameters.SetPagesList(fl);
                Valid();
				OnPagesListChanged();
				// Page_Name have changed 
			}
            // A change to password protection only triggers revalidation.
            if (e != null && e.PropertyName == "IsPasswordProtected")
            {
                Valid();
            }
		}

		private void OnViewModelListChanged()
		{
			// The event is raised with null arguments.
			if (ViewModelListChanged != null)
				ViewModelListChanged(this, null);
		}

		#region UserLabels

		void OnPagesListChanged()
		{
            // Navigation receives every page, while general parameters receive only the pages
            // returned for the current functional level.
            NavigationViewModel.SetAvailableDestinations(_pages);
			RaisePropertyChanged("AvailableDestinations");
			//Notify DisplayGeneralParameters
            if (GeneralParameters == null)
			    return;
            IEnumerable<DisplayPage> fl = ComputePageListWithFunctionalLevel(this.CurrentFunctionalLevel);
            GeneralParameters.SetPagesList(fl);
            // When no home page is set, or the home page is the setup application page, a default
            // home page is chosen again.
            if (string.IsNullOrEmpty(DisplayGeneralParameterViewModel.OperatingApplicationHomePage) || DisplayGeneralParameterViewModel.OperatingApplicationHomePage == HomePage.SetupAppPageName)
                SetDefaultHomePage();
            PresenterHelper.Publish<PagesListChangeEvent, PagesListChangeEventArgs>(new PagesListChangeEventArgs { Pages = _pages });
		}

		#endregion

		private void OnMultilingualSupportEnabledChanged(MultilingualSupportEnabledChangedEventArgs e)
		{
			// The multilingual setting is mirrored into IsLabel.
			IsLabel = e.MultilingualSupportEnabled;
		}


		#endregion

		#region Graphics Functions

		public void Click(int x, int y)
		{
			// A click adds an element only on a selected page that is not read-only.
			if (SelectedPage != null && SelectedPage.IsReadOnly == false)
			{
				AddObject(x, y);
			}

			// The tool always goes back to Pointer after a click, so each click with a drawing
			// tool places at most one element.
			SelectedToolType = ToolsType.Pointer;
		}


        private void AddObject(int x, int y)
		{
			if (SelectedPage != null && SelectedPage.IsReadOnly == false)
			{ 
				// With the Pointer tool nothing is added; the click only selects.
				if (_selectedToolType != ToolsType.Pointer)
				{
					SelectedElement = null;

					// The factory can return null for a tool type, and then no element is added.
					var newViewModel = DisplayViewModelFactory.GetViewModel(_selectedToolType);

					if (newViewModel != null)
					{
						// A new element gets its top-left corner at the click point and a default
						// size of 20 by 20.
						newViewModel.Left = x;
						newViewModel.Top = y;
						newViewModel.Height = 20;
						newViewModel.Width = 20;

						_selectedPage.AddElement(newViewModel);

						OnViewModelListChanged();
					}
				}
			}
		}

		public void MoveObject(int dX, int dY)
		{
			if (SelectedPage != null && SelectedPage.IsReadOnly == false)
			{
                if (SelectedElement != null && SelectedElement.ViewModel != null)
                {
					// Headers and footers keep a fixed position and are not moved.
					if (SelectedElement.ViewModel is HeaderViewModel || SelectedElement.ViewModel is FooterViewModel)
					{
						return;
					}

					// Offsets are added to the current position; for example, Left 10 with dX = 5
					// becomes 15.
					SelectedElement.ViewModel.Left += dX;
                    SelectedElement.ViewModel.Top += dY;
                }
			}
		}

		public void ResizeObject(int dX, int dY, int handleNumber)
		{
			if (SelectedPage != null && SelectedPage.IsReadOnly == false)
			{
                if (SelectedElement != null && SelectedElement.ViewModel != null)
                {
                    // How the offsets are applied depends on which resize handle is dragged; the
                    // view model's ResizeObjet does the work.
                    SelectedElement.ViewModel.ResizeObjet(dX, dY, handleNumber);
                }
			}
		}

		public void SelectObject(DisplayBaseView view)
		{
			// Goes through the private setter, so the previous element is deselected and the
			// property panel is updated.
			SelectedElement = view;
		}

		#region ExportPage

        private void ExportPage()
		{
			if (SelectedPage != null)
			{
                // The view supplies the target path; a null or empty path means no export takes
                // place.
                string fullName = ((ModuleDisplay)AttachedView).GetExportDisplayPageFullName();

                if (string.IsNullOrEmpty(fullName) == false)
				{
					var exportObj = SelectedPage.ExportPage();
					// FileMode.Create creates the file, or truncates it if it already exists,
					// before serialization starts.
					using (var fs = new FileStream(fullName, FileMode.Create, FileAccess.Write))
					{
						try
						{                            
							System.Runtime.Serialization.DataContractSerializer dcs =
								new System.Runtime.Serialization.DataContractSerializer(typeof(ExportPage));
							// The page is written with DataContractSerializer using the ExportPage
							// type.
							dcs.WriteObject(fs, exportObj);
						}
                        catch (Exception ex)
                        {
                            // A serialization error is written to the console and not rethrown, so
                            // the caller is not told that the export failed.
                            Console.WriteLine("Display ExportPage Exception Message:{0}{2}Stack Trace:{1}", ex.Message, ex.StackTrace, Environment.NewLine);
                        }
					}
				}
			}
		}

        #endregion ExportPage
       
		#endregion
       

    }

	#endregion
}
