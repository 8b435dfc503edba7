/*
 * Adapts the display application when the management level changes, and records validation
 * messages for it. On a level change, ConvertDisplayApplication compares which display steps the
 * old and new levels support. It then moves the operating home page, changes alarm, save and print
 * buttons on every page, or removes RichXY pages, and finally republishes the available templates
 * and navigation destinations. ResetButton is the shared helper for those button changes. The same
 * partial class also owns the multilingual switch and language renaming, and implements
 * IDisplayValidator with itself as the root, storing its messages in _presenterMessages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Microsoft.Win32;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserAction;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Validator;
using JaldeMex.Automation.SoMachineBasic.Business.Resources.Display.Label;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using ManagementLevel = JaldeMex.Automation.SoMachineBasic.Entities.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.ScreenDefinitionFile;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Display;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayWorkspace
{
    /// <summary>
    ///  <para> This class is a [Presenter] in the [Model-View-Presenter] architectural model </para>
    /// </summary>
    public partial class DisplayEditorPresenter : DisplayControllerBase<IDisplayEditorView>, IDisplayValidator, IDataErrorInfo
    {
        #region Level's functional compatibilities

        /// <summary>
        /// Convert of the Display Application
        /// </summary>
        /// <param name="oldFunctionalLevel">The old functional level.</param>
        /// <param name="newFunctionalLevel">New functional level.</param>
        private void ConvertDisplayApplication(ManagementLevel oldFunctionalLevel, ManagementLevel newFunctionalLevel)
        {
            // Nothing runs when the level is unchanged, so the template list and navigation
            // destinations at the end are refreshed only on a real change.
            if (newFunctionalLevel != oldFunctionalLevel)
            {
                // Other checks
                if (!Supports.SupportsDisplayStep1(newFunctionalLevel)) return; // Nothing + Level 0

                // Upgrade and downgrade are handled separately because each step is crossed in one
                // direction only. Jumping two levels at once can therefore run both the step 2 and
                // the step 3 block in the same call.
                if (newFunctionalLevel > oldFunctionalLevel)
                {
                    // user increases level
                    if (!Supports.SupportsDisplayStep2(oldFunctionalLevel) && Supports.SupportsDisplayStep2(newFunctionalLevel)) // step 2 ok
                    {
                        // check operating application home page compatibility
                        OperatingApplicationHomePage = OperatingApplicationHomePage == HomePage.SetupAppPageName ? SetupAppPage.SetupAppPageName : OperatingApplicationHomePage;
                    }

                    // Crossing into step 3 adds alarm support. The operating home page loses its
                    // password protection, and every page of a supported template gets an alarm
                    // button and action, then is saved to the model.
                    if (!Supports.SupportsDisplayStep3(oldFunctionalLevel) && Supports.SupportsDisplayStep3(newFunctionalLevel)) // upgrade to step 3
                    {
                        // SingleOrDefault expects at most one page with the home page name. Two
                        // pages with that name would throw InvalidOperationException.
                        var setupPage = _pages.SingleOrDefault(item => item.PageName == OperatingApplicationHomePage);
                        if (setupPage != null)
                        {
                            setupPage.IsPasswordProtected = false;
                        }

                        // Buttons are changed only through ResetButton, so pages that are not
                        // EmptyTemplate keep their buttons. The template-specific alarm action is
                        // still added below.
                        foreach (var page in _pages)
                        {
                            // Add/update alarm button and alarm action
                            switch (page.TemplateId)
                            {
                                case TemplateType.TEMPLATE_MENU:
                                case TemplateType.TEMPLATE_KEYPAD:
                                case TemplateType.TEMPLATE_MONITOR:
                                case TemplateType.TEMPLATE_BAR_GRAPH:
                                    ResetButton(page, ButtonId.AlarmVisu, true, Library.AlarmVisuButton);
                                    // Each type test is checked on its own rather than as an else
                                    // chain. A page is given the alarm action once for each of
                                    // these types it matches.
                                    if (page is BarGraphTemplate)
                                    {
                                        (page as BarGraphTemplate).AddOrUpdateAlarmAction();
                                    }

                                    if (page is MenuTemplate)
                                    {
                                        (page as MenuTemplate).AddOrUpdateAlarmAction();
                                    }

                                    if (page is MonitorTemplate)
                                    {
                                        (page as MonitorTemplate).AddOrUpdateAlarmAction();
                                    }

                                    if (page is VuMeterTemplate)
                                    {
                                        (page as VuMeterTemplate).AddOrUpdateAlarmAction();
                                    }

                                    // SaveToModel writes the changed captions and actions back to
                                    // the page model before validation runs.
                                    page.SaveToModel();
                                    break;
                                case TemplateType.TEMPLATE_CONTROL_TABLE:
                                    // Control table pages use the AlarmSet button, though the
                                    // caption comes from the same library label as AlarmVisu. The
                                    // page is cast to CtrlTableTemplate to add its alarm action.
                                    ResetButton(page, ButtonId.AlarmSet, true, Library.AlarmVisuButton);
                                    (page as CtrlTableTemplate).AddOrUpdateAlarmAction();
                                    page.SaveToModel();
                                    break;
                                case TemplateType.TEMPLATE_REPORT:
                                    // Report buttons get a plain caption rather than a label: the
                                    // enum name, so "Save" and "Print". Their actions are reset to
                                    // None.
                                    ResetButton(page, ButtonId.Save, false, ButtonId.Save.ToString());
                                    ResetButton(page, ButtonId.Print, false, ButtonId.Print.ToString());
                                    page.SaveToModel();
                                    break;
                            }
                        }

                        // Validation is rerun once, after all pages have changed, so that messages
                        // reflect the converted application.
                        DisplayValidatorManager.Instance.ValidateAll();
                    }
                }
                else
                {
                    // Dropping below step 2 while the setup page is home moves the home page to
                    // the first page owned by the operating application. If there is none, the
                    // home page falls back to HomePage.SetupAppPageName.
                    if (Supports.SupportsDisplayStep2(oldFunctionalLevel) && !Supports.SupportsDisplayStep2(newFunctionalLevel) && OperatingApplicationHomePage == SetupAppPage.SetupAppPageName)
                    {
                        // check operating application home page compatibility
                        var firstOperatingPage = _pages.FirstOrDefault(item => item.ApplicationOwner == ApplicationOwnerType.OperatingApplication);
                        OperatingApplicationHomePage = firstOperatingPage != null ? firstOperatingPage.PageName : HomePage.SetupAppPageName;
                    }

                    // Leaving step 3 removes RichXY init and finish pages and clears alarm and
                    // report button captions. Each of those buttons gets the None action, and
                    // validation is rerun once at the end.
                    if (Supports.SupportsDisplayStep3(oldFunctionalLevel) && !Supports.SupportsDisplayStep3(newFunctionalLevel)) // downgrade from step 3
                    {
                        // find richXY init pages
                        var pageGuidsToRemove = _pages.Where(page => page.TemplateId == TemplateType.TEMPLATE_RICHXY_INIT || page.TemplateId == TemplateType.TEMPLATE_RICHXY_FINISH).Select(page => page.PageGuid);

                        // The query is lazy and RemovePage changes _pages, so the GUIDs are copied
                        // to a list first. Enumerating the query while removing would throw.
                        foreach (var pageGuid in new List<Guid>(pageGuidsToRemove)) // create copy not to modify list during iteration
                        {
                            // check XY Graph init page: if only init or finish page is remaining. Delete this page
                            var matchingInitOrfinishPage = _pages.Where(item => item.PageGuid == pageGuid);
                            // A page is removed only if its GUID matches exactly one page. GUIDs
                            // shared by two or more pages are left alone.
                            if (matchingInitOrfinishPage.Count() == 1)
                            {
                                RemovePage(matchingInitOrfinishPage.First(), true, true, true);
                            }
                        }

                        foreach (var page in _pages)
                        {
                            switch (page.TemplateId)
                            {
                                case TemplateType.TEMPLATE_MENU:
                                case TemplateType.TEMPLATE_KEYPAD:
                                case TemplateType.TEMPLATE_MONITOR:
                                case TemplateType.TEMPLATE_BAR_GRAPH:
                                    // On downgrade from step 3 the alarm button caption is cleared
                                    // and its action is set to None.
                                    ResetButton(page, ButtonId.AlarmVisu, true, string.Empty);
                                    page.SaveToModel();
                                    break;
                                case TemplateType.TEMPLATE_CONTROL_TABLE:
                                    ResetButton(page, ButtonId.AlarmSet, true, string.Empty);
                                    page.SaveToModel();
                                    break;
                                case TemplateType.TEMPLATE_REPORT:
                                    // Report pages also lose their help text. Their Save and Print
                                    // buttons switch to label captions with an empty value.
                                    page.HelpText = String.Empty;
                                    ResetButton(page, ButtonId.Save, true, string.Empty);
                                    ResetButton(page, ButtonId.Print, true, string.Empty);
                                    page.SaveToModel();
                                    break;

                            }
                        }

                        DisplayValidatorManager.Instance.ValidateAll();
                    }
                }

                // This runs after either branch, so the general parameters offer only the
                // templates the new level allows. Navigation targets are rebuilt from _pages after
                // any removals.
                var availablePageTemplates = ComputePageListWithFunctionalLevel(newFunctionalLevel);
                GeneralParameters.SetPagesList(availablePageTemplates);
                NavigationViewModel.SetAvailableDestinations(_pages);
            }
        }

        /// <summary>
        /// Sets the caption of a button on an EmptyTemplate page and sets that button's event
        /// action to None. Any other page type is returned unchanged. isButtonCaptionLabel decides
        /// whether buttonCaption is treated as a label or as plain text.
        /// </summary>
        private void ResetButton(DisplayPage page, ButtonId buttonId, bool isButtonCaptionLabel, string buttonCaption)
        {
            // test if it's an EmptyTemplate
            var emptyPage = page as EmptyTemplate;
            if (emptyPage == null)
            {
                return;
            }

            emptyPage.SetButtonCaption(buttonId, isButtonCaptionLabel, buttonCaption);

            // At most one event may be bound to the button, because SingleOrDefault throws on
            // more. With no event only the caption changes.
            var evt = page.Events.SingleOrDefault(item => item.IsButtonEvent(buttonId));
            if (evt != null)
            {
                evt.ActionSelector.TypeAction = ActionType.None;
            }
        }

        #endregion

        #region DisplayValidatorManager

        /// <summary>
        /// AddError (multilanguage)
        /// </summary>
        /// <param name="errorMessage">Error message</param>
        /// <param name="ownerType">Page owner</param>
        /// <param name="pageInError">Page</param>
        private void AddError(string errorMessage, DisplayPage pageInError, ApplicationOwnerType ownerType)
        {
            // Passes the message on at Error level. The page and owner type let the message be
            // tied to the page and application it concerns.
            AddMessage(JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.DeviceMessageLevel.Error, errorMessage, pageInError, ownerType);
        }

        #endregion

        #region prism workflow overrides

        private void AddMessage(JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.DeviceMessageLevel messageLevel, string message, DisplayPage page, ApplicationOwnerType ownerType)
        {
            // The presenter is given as the validator that raised the message. The message goes
            // into _presenterMessages, the same list the Messages property returns.
            var displayMessage = new DisplayMessage(page, this, message, messageLevel);
            displayMessage.OwnerType = ownerType;
            _presenterMessages.Add(displayMessage);
        }

        #endregion

        #region User Labels Methods

        /// <summary>
        /// Gives access to the globalusers labels manager.
        /// </summary>
        public UserLabelManagerViewModel UserLabelsManager { get; private set; }

        /// <summary>
        /// Texte du support multilingue du display.
        /// </summary>
        public string MultilingualSupportEnabledText
        {
            get { return JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources.DisplayMultilingualSupportEnabledText; }
        }

        /// <summary>
        /// Gets or sets is multilingual support enabled.
        /// </summary>
        public bool MultilingualSupportEnabled {
            get
            {
                // Reads straight from GeneralParameters. Unlike the setter, it has no null check.
                return GeneralParameters.MultilingualSupportEnabled;
            }
            set
            {
                // While GeneralParameters is null, setting the value does nothing and leaves the
                // languages as they were.
                if (GeneralParameters == null)
                {
                    return;
                }

                // Work is done only on a real change. Setting the current value does not save to
                // the model again.
                if (GeneralParameters.MultilingualSupportEnabled != value)
                {
                    // Disabling turns off every language before the flag is stored. Enabling again
                    // does not turn any language back on, so they must be activated one by one.
                    if (!value)
                    {
                        // deactivate languages if multi lingual support is disabled
                        UserLabelsManager.Languages.Values.ToList().ForEach(item => item.IsActivated = false);
                    }

                    GeneralParameters.MultilingualSupportEnabled = value;
                    // SaveToModel stores the new flag in the model.
                    GeneralParameters.SaveToModel();
                }
            }
        }

        /// <summary>
        /// Called when [user label language name changed].
        /// </summary>
        /// <param name="e"></param>
        private void OnUserLabelLanguageNameChanged(UserLabelLanguageRenamingRequestedEventArgs e)
        {
            // A rejected name shows a critical dialog and leaves the language name unchanged. An
            // accepted name is set on the language given in the event.
            if (!IsLanguageNameValid(e.RequestedNewName))
            {
                DialogBoxHelper.Display(
                        String.Format(CultureInfo.CurrentCulture, "The entered page name \"{0}\" cannot be applied", e.RequestedNewName),
                        JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources.dlgErrorTitle,
                        JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification.InformationLevel.Critical);
            }
            else
            {
                e.Language.Name = e.RequestedNewName;
            }
        }

        /// <summary>
        /// Called when [translations import export requested].
        /// </summary>
        /// <param name="e">The e.</param>
        private void OnTranslationsImportExportRequested(TranslationsImportExportRequestedEventArgs e)
        {
            // The format and language codes from the event are passed through unchanged. The
            // direction is chosen only by IsImport.
            if (e.IsImport)
            {
                UserLabelsManager.ImportTranslations(e.Format, e.LanguageCodes);
            }
            else
            {
                UserLabelsManager.ExportTranslations(e.Format, e.LanguageCodes);
            }
        }

        /// <summary>
        /// Determines whether [is language name valid] [the specified language name].
        /// </summary>
        /// <param name="languageName">Name of the language.</param>
        /// <returns>
        ///   <c>true</c> if [is language name valid] [the specified language name]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsLanguageNameValid(string languageName)
        {
            // A name must be non-empty, at most 10 characters long, and not equal to any existing
            // language name. For example "Deutsch" (7 characters) passes, and "Portugues-BR" (12
            // characters) fails.
            const  int MAXLANGUAGENAMESIZEINCHAR = 10;
            // The duplicate test uses UserLabelManagerViewModel.Instance and a case-sensitive ==.
            // Renaming a language to its own current name is therefore rejected, because that name
            // already exists.
            return !String.IsNullOrEmpty(languageName) &&
                languageName.Length <= MAXLANGUAGENAMESIZEINCHAR && //test language name
                !UserLabelManagerViewModel.Instance.Languages.Values.Any(item => item.Name == languageName);
        }
        #endregion


        #region Implementation IDisplayValidator

        /// <summary>
        /// The presenter is not tied to any page, so its validator Page is null. Pages are attached
        /// to each message instead.
        /// </summary>
        public DisplayPage Page
        {
            get { return null; }
        }

        /// <summary>
        /// The presenter is the root validator, so Parent points back to this same object.
        /// </summary>
        public IDisplayValidator Parent
        {
            get { return this; }
        }

        /// <summary>
        /// Returns the live list that AddMessage appends to, not a copy.
        /// </summary>
        public List<DisplayMessage> Messages
        {
            get { return _presenterMessages; }
        }

        /// <summary>
        /// Adding messages through the interface is not supported. Messages are added only through
        /// the private AddError, which also takes the page and owner type.
        /// </summary>
        public void AddInformation(string message)
        {
            throw new NotSupportedException();
        }

        public void AddWarning(string message, bool usePage = true)
        {
            throw new NotSupportedException();
        }

        public void AddError(string message)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
