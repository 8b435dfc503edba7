/*
 * Code-behind for the module editor. It creates its own ModuleEditorPresenter, attaches itself to
 * it as the view and sets it as the DataContext. It then answers the presenter's requests by
 * showing dialogs through DialogBoxHelper and ReportMessageHelper and returning the user's choice.
 * ConfigurationViewSelector picks a configuration page from the presenter's current type, and that
 * page is swapped into ConfigurationViewContainer whenever the presenter raises a change to the
 * type or to the panel presenter. Apply and cancel requests go through the presenter's
 * ApplyAllCommand and CancelAllCommand, always after a null check and CanExecute.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.ConfigurationViews.IOsConfiguration;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor.Dialog;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleEditor 
{
    /// <summary>
    ///   Interaction logic for ModuleEditorView.xaml.
    /// </summary>
    public partial class ModuleEditorView : IModuleEditorView 
    {
        #region Fields

        /// <summary>
        /// Created in the constructor and never replaced; every public method below reads or drives
        /// the editor through it.
        /// </summary>
        private readonly ModuleEditorPresenter _presenter;

        #endregion

        #region Constructors

        public ModuleEditorView() 
        {
            // Must run first, since ConfigurationViewContainer is only assigned once the XAML has
            // been loaded and connected.
            InitializeComponent();
            // Lets the control itself take keyboard focus, which the Focus calls made after
            // several dialogs depend on.
            Focusable = true;

            _presenter = new ModuleEditorPresenter();
            // The view is attached before the change handler is wired, so any change raised during
            // attachment is not seen here; the ShowConfigurationView call at the end covers the
            // starting state.
            _presenter.SetAttachedView(this);
            DataContext = _presenter;
            _presenter.PropertyChanged += OnPresenterPropertyChanged;
            // Shows the page for the type the presenter starts with, because no change
            // notification has arrived yet.
            ShowConfigurationView();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The configuration page follows the editor's current type. The presenter sets the type
        /// first and the panel presenter after it: the page shown leaves at once, and the new one
        /// comes once both are set.
        /// </summary>
        private void OnPresenterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentConfigurationType")
            {
                ConfigurationViewContainer.Children.Clear();
            }
            if (e.PropertyName == "CurrentConfigurationType" || e.PropertyName == "PresenterConfiguration")
            {
                // BeginInvoke defers the page choice until the current notification returns;
                // queuing it twice does no harm because ShowConfigurationView returns early when
                // the same page is already shown.
                Dispatcher.BeginInvoke(new Action(ShowConfigurationView));
            }
        }

        /// <summary>
        /// Hosts the page that ConfigurationViewSelector picks for the current type; the page reads
        /// the editor presenter, its DataContext, and the panel presenter through it.
        /// </summary>
        private void ShowConfigurationView()
        {
            var view = ConfigurationViewSelector.Instance.GetView(_presenter.CurrentConfigurationType);
            // The selector can hand back the same page instance for the same type, so an already
            // shown page is left in place instead of being removed and added again.
            if (ConfigurationViewContainer.Children.Count == 1 && ConfigurationViewContainer.Children[0] == view)
            {
                return;
            }
            ConfigurationViewContainer.Children.Clear();
            // A null page from the selector leaves the container empty.
            if (view != null)
            {
                ConfigurationViewContainer.Children.Add(view);
            }
        }

        /// <summary>
        /// Shows the obsolete-configuration selector for the passed view model and returns Yes in
        /// every case; the dialog's own outcome is not read here.
        /// </summary>
        public QuestionResponses AskUserBeforeResetingConf(ObsoleteConfOptionViewModel obsoleteConfOptionViewModel)
        {
            var obsoleteConfigurationSelector = new ObsoleteConfigurationSelector(obsoleteConfOptionViewModel);
            DialogBoxHelper.Display(obsoleteConfigurationSelector, LocalizationResources.lblConfirmation, LocalizationResources.ObsoleteConfAssistantTitle);

            return QuestionResponses.Yes;
        }

        /// <summary>
        /// Lists the conflicts in the dialog body and returns true only when the user answers Yes;
        /// Cancel or any other answer gives false.
        /// </summary>
        public bool DisplayConflictList(List<string> conflictList)
        {
	        var title = LocalizationResources.ConflictsPopupTitle;          
			var message = LocalizationResources.ConflictsPopupMessage;	   
			var conflictDialogContent = new ConflictsDialogContent(conflictList);
			var response = DialogBoxHelper.Ask(conflictDialogContent, title, message, QuestionResponses.Yes | QuestionResponses.Cancel, this);
            return response == QuestionResponses.Yes;
        }

        /// <summary>
        /// cpuReference fills the message's format placeholder, the incompatible expansions are
        /// listed in the dialog, and Focus then returns keyboard input to the editor.
        /// </summary>
        public void DisplayUncompatibleExpansion(string cpuReference, IEnumerable<string> uncompatibleExpansions)
        {
            var message = string.Format(LocalizationResources.dlgInvalidExpansionsForCpu, cpuReference);
            var dialog = new ExpansionCompatibilityErrorDialogContent(uncompatibleExpansions);
            DialogBoxHelper.Display(dialog, LocalizationResources.dlgInvalidOperationTitle, message, InformationLevel.Error);
            Focus();
        }

        /// <summary>
        /// Lets a host hand key events it received to the editor's presenter.
        /// </summary>
        public void PropagateExternalKey(System.Windows.Input.KeyEventArgs e)
        {
            _presenter.ExternKeyCommand(e);
        }

        public void Display(string message, string title, InformationLevel level)
        {
            DialogBoxHelper.Display(message, title, level);
        }

        public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
        {
            return DialogBoxHelper.Ask(message, title, possibleResponses, this);
        }

        /// <summary>
        /// The report is owned by the application's main window rather than by this control;
        /// allowSave is passed through unchanged.
        /// </summary>
        public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
        {
            ReportMessageHelper.ShowReportMessages(messages, Application.Current.MainWindow, reportName, allowSave);
        }

        public bool ShowReportMessagesWithConfirmation(IEnumerable<ReportMessage> messages, string title)
        {
            return ReportMessageHelper.ShowReportMessagesWithConfirmation(messages, Application.Current.MainWindow, title, true);
        }

        /// <summary>
        /// Shows one checkbox, ticked by default, for each of KeepConfiguration and
        /// KeepSymbolAndComment found in conversionType, and returns the flags the user left
        /// ticked. For example, when both flags are passed and the user unticks the symbol box and
        /// answers Yes, the result is KeepConfiguration; when neither flag is passed the panel is
        /// empty and Yes returns None. Cancel throws OperationCanceledException, so callers must
        /// catch it to abandon the replacement.
        /// </summary>
        public ConversionType AskKeepConfigurationSymbolAndComment(ConversionType conversionType)
        {
            // A flag counts as offered only when all of its bits are set in conversionType.
            var keepConfiguration = ((int)conversionType & (int)ConversionType.KeepConfiguration) == (int)ConversionType.KeepConfiguration;
            var keepSymbolAndComment = ((int)conversionType & (int)ConversionType.KeepSymbolAndComment) == (int)ConversionType.KeepSymbolAndComment;

            var res = ConversionType.None;

            var keepConfigurationData = new System.Windows.Controls.CheckBox
                {
                    IsChecked = true,
                    Height = 20,
                    Content = LocalizationResources.KeepConfigurationCheckboxMessage
                };

            var keepSymbolAndCommentData = new System.Windows.Controls.CheckBox
                {
                    IsChecked = true,
                    Height = 20,
                    Content = LocalizationResources.KeepSymbolAndCommentCheckboxMessage
                };

            var checkBoxStackPanel = new System.Windows.Controls.StackPanel
                {
                    Orientation = System.Windows.Controls.Orientation.Vertical,
                    Margin = new Thickness(0, 10, 0, 0)
                };

            if (keepConfiguration)
            {
                checkBoxStackPanel.Children.Add(keepConfigurationData);
            }

            if (keepSymbolAndComment)
            {
                checkBoxStackPanel.Children.Add(keepSymbolAndCommentData);
            }

            var selectedOption = DialogBoxHelper.Ask(checkBoxStackPanel, LocalizationResources.dlgQuestionTitle, LocalizationResources.ReplaceModulePopupMessage, QuestionResponses.Yes | QuestionResponses.Cancel, this);

            // Check user selection
            if (selectedOption == QuestionResponses.Cancel)
            {
                throw new OperationCanceledException();
            }

            // Check configuration keeping user choices
            if (keepConfiguration && keepConfigurationData.IsChecked != null && (bool)keepConfigurationData.IsChecked)
            {
                res |= ConversionType.KeepConfiguration;
            }

            // Check symbol and comment keeping user choices
            if (keepSymbolAndComment && keepSymbolAndCommentData.IsChecked != null && keepSymbolAndCommentData.IsChecked.Value)
            {
                res |= ConversionType.KeepSymbolAndComment;
            }

            return res;
        }

        /// <summary>
        /// Yes gives true and No gives false; the two references fill the instruction's
        /// placeholders, source first and destination second, and Focus then returns input to the
        /// editor.
        /// </summary>
        public bool AskReplaceModuleLoosingSymbolOrCommentConfirmation(string sourceModuleRef, string destModuleRef)
        {
            var response = DialogBoxHelper.Ask(
                string.Format(LocalizationResources.dlgReplaceModuleItemInstruction, sourceModuleRef, destModuleRef),
				LocalizationResources.dlgReplaceItemTitle, 
                QuestionResponses.Yes | QuestionResponses.No,
                this);

            Focus();
            return response == QuestionResponses.Yes;
        }

        /// <summary>
        /// Works like the method above, but uses the CPU replacement instruction text.
        /// </summary>
        public bool AskReplaceModuleLoosingConfigurationConfirmation(string sourceModuleRef, string destModuleRef)
        {
            var response = DialogBoxHelper.Ask(
                string.Format(LocalizationResources.dlgReplaceCpuItemInstruction, sourceModuleRef, destModuleRef),
				LocalizationResources.dlgReplaceItemTitle, 
                QuestionResponses.Yes | QuestionResponses.No,
                this);

            Focus();
            return response == QuestionResponses.Yes;
        }

        public bool IsConfigurationApplyable()
        {
            // A missing command counts as not applyable, so callers can test this before executing
            // without a null check of their own.
            return _presenter.ApplyAllCommand != null && _presenter.ApplyAllCommand.CanExecute(null);
        }

        public bool IsConfigurationCancelable()
        {
            // A missing command counts as not cancelable, in the same way as the apply check.
            return _presenter.CancelAllCommand != null && _presenter.CancelAllCommand.CanExecute(null);
        }
        
        public void CancelChanges()
        {      
            // Does nothing when the presenter has no cancel command or it cannot run now.
            if (IsConfigurationCancelable())
                _presenter.CancelAllCommand.Execute(null);
        }

        /// <summary>
        /// Asks only when there is something to apply: Yes applies all changes, and No cancels them
        /// when cancelling is possible. With nothing to apply, pending changes are still cancelled
        /// without asking when cancelling is possible. In every case focus returns to the editor
        /// afterwards.
        /// </summary>
        public void AskApplyMappingChanges()
        {
            if (IsConfigurationApplyable())
            {
                var response = DialogBoxHelper.Ask(
                                    LocalizationResources.dlgApplyMappingChanges,
                                    LocalizationResources.dlgRemarkTitle,
                                    QuestionResponses.Yes | QuestionResponses.No,
                                    this);

                if (response == QuestionResponses.Yes)
                    _presenter.ApplyAllCommand.Execute(null);
                else if (_presenter.CancelAllCommand != null && _presenter.CancelAllCommand.CanExecute(null))
                    _presenter.CancelAllCommand.Execute(null);
            }
            // Allow the configuration to be cleared out
            else if (_presenter.CancelAllCommand != null && _presenter.CancelAllCommand.CanExecute(null))
            {
                _presenter.CancelAllCommand.Execute(null);
            }
            
            Focus();
        }

        public void ApplyMappingChangesWithoutConfirmation()
        {
            // Applies without asking when possible; unlike AskApplyMappingChanges it never cancels
            // and does not move focus.
            if (IsConfigurationApplyable())
                _presenter.ApplyAllCommand.Execute(null);
        }

        public string GetSelectedAddress()
        {
            // Reads the address directly from the current panel presenter, so
            // PresenterConfiguration must be set before this is called.
            return _presenter.PresenterConfiguration.GetSelectedAddress;
        }

        #endregion
    }
}
