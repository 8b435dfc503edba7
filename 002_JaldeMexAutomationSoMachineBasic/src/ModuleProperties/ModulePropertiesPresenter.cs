/*
 * Keeps track of which properties tree category is selected and switches the current properties
 * view model to match it. The constructor subscribes to tree selection change events on the UI
 * thread. For each selection other than None, the handler first asks the attached view to deal
 * with pending edits, then stores the new type and maps it to one of the inherited view models.
 * The Apply and Cancel commands are built on first use from execute and can-execute methods
 * inherited from the base controller.
 */
using System;
using System.Windows.Input;
using Microsoft.Practices.Prism.Events;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties;
using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProperties
{
    public class ModulePropertiesPresenter : ModulePropertiesController, IBasePresenter
    {
        /// <summary>
        /// Every assignment raises a change notification, even when the value is the same. The
        /// setter does not swap the view model itself, so UpdateViewModelAccordingToSelectedType
        /// has to be called afterwards.
        /// </summary>
        public PropertiesTreeItemType SelectedPropertiesTreeItemType
        {
            get { return _selectedPropertiesTreeItemType; }
            set
            {
                _selectedPropertiesTreeItemType = value;
                RaisePropertyChanged("SelectedPropertiesTreeItemType");
            }
        }

        public ICommand ApplyCommand
        {
            // The command is built on first access and then cached, so bindings and the view's
            // AskApplyChanges use the same instance.
            get { return _applyCommand ?? (_applyCommand = new RelayCommand(ApplyCommandExecute, ApplyCommandCanExecute)); }
        }

        public ICommand CancelCommand
        {
            get { return _cancelAllCommand ?? (_cancelAllCommand = new RelayCommand(CancelCommandExecute, CancelCommandCanExecute)); }
        }

        #region Constructor

        public ModulePropertiesPresenter()
        {
            // ThreadOption.UIThread runs the handler on the UI thread, which lets it open dialogs
            // through the attached view.
            PresenterHelper.Suscribe<PropertiesTreeSelectionChangeEvent, PropertiesTreeSelectionChangeEventArgs>
                (OnPropertiesTreeSelectionChanged, ThreadOption.UIThread);
        }

        #endregion

        #region Private methods

        private void OnPropertiesTreeSelectionChanged(PropertiesTreeSelectionChangeEventArgs args)
        {
            // A None selection is ignored completely: there is no prompt, and both the selected
            // type and the current view model stay as they were.
            if (args.PropertiesTreeItemType == PropertiesTreeItemType.None)
            {
                return;
            }

            // Cancel being executable is taken to mean edits are pending. The prompt comes before
            // the switch so that apply or cancel acts on the page still shown. The view can be
            // unattached when this runs.
            if (CancelCommandCanExecute() && AttachedView != null)
            {
                AttachedView.AskApplyChanges();
            }

            SelectedPropertiesTreeItemType = args.PropertiesTreeItemType;

            UpdateViewModelAccordingToSelectedType();
        }

        #endregion

        #region Public methods
        /// <summary>
        /// For example, ProjectProtection sets CurrentPropertiesViewModel to
        /// ProjectProtectionViewModel. None leaves it unchanged, and a value outside the listed
        /// cases throws.
        /// </summary>
        public void UpdateViewModelAccordingToSelectedType()
        {
            switch (_selectedPropertiesTreeItemType)
            {
                case PropertiesTreeItemType.UserInformations:
                    CurrentPropertiesViewModel = UserInformationsViewModel;
                    break;

                case PropertiesTreeItemType.CompanyInformations:
                    CurrentPropertiesViewModel = CompanyInformationsViewModel;
                    break;

                case PropertiesTreeItemType.ProjectInformations:
                    CurrentPropertiesViewModel = ProjectInformationsViewModel;
                    break;

                case PropertiesTreeItemType.ProjectProtection:
                    CurrentPropertiesViewModel = ProjectProtectionViewModel;
                    break;

                case PropertiesTreeItemType.ApplicationProtection:
                    CurrentPropertiesViewModel = ApplicationProtectionViewModel;
                    break;

                case PropertiesTreeItemType.None:
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion

        #region Private fields

        /// <summary>
        /// The switch below reads this field directly, not the property.
        /// </summary>
        private PropertiesTreeItemType _selectedPropertiesTreeItemType;
        private ICommand _applyCommand;
        private ICommand _cancelAllCommand;

        #endregion
    }
}
