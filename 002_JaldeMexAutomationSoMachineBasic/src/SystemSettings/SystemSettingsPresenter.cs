/*
 * Builds the settings navigation tree and switches the displayed settings page to match the
 * selected tree entry type. The constructor creates one root entry of type None, whose children
 * are the five settings pages, and marks General as selected. Assigning a new selection type first
 * asks the attached view to prompt about pending changes when the apply command can run. It then
 * stores the type, points CurrentSystemSettingsViewModel at the matching inherited view model, and
 * raises change notification. Apply and Cancel are created lazily and wrap execute and can-execute
 * methods inherited from the base controller.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings
{
    using System.Collections.ObjectModel;
    using System.Windows.Input;
    using Resources;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

    /// <summary>
    /// System Settings Main Presenter.
    /// </summary>
    public class SystemSettingsPresenter : SystemSettingsController
    {
        #region Fields

        /// <summary>
        /// The items list.
        /// </summary>
        private readonly ObservableCollection<SystemSettingsTreeItemViewModel> _itemsList;

        /// <summary>
        /// The current system settings view type.
        /// </summary>
        private SystemSettingsTreeItemType _selectedSystemSettingsTreeItemType;

        /// <summary>
        /// The apply command.
        /// </summary>
        private ICommand _applyCommand;

        /// <summary>
        /// The cancel all command.
        /// </summary>
        private ICommand _cancelAllCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Gets the items list.
        /// </summary>
        /// <value>The items list.</value>
        public ObservableCollection<SystemSettingsTreeItemViewModel> ItemsList 
        { 
            get
            {
                return _itemsList;
            }
        }
        
        /// <summary>
        /// Gets or sets the current system settings view type.
        /// </summary>
        /// <value>The current system settings view type.</value>
        public SystemSettingsTreeItemType SelectedSystemSettingsTreeItemType
        {
            get
            {
                return this._selectedSystemSettingsTreeItemType;
            }

            set
            {
                // The prompt comes before the new value is stored, so the view is asked while the
                // previous page and its view model are still current. No prompt is shown when no
                // view is attached.
                if (ApplyCommandCanExecute() && AttachedView != null)
                {
                    AttachedView.AskApplySettingsChanges();
                }

                // The type is stored before the view model swap, so it already holds the new value
                // when CurrentSystemSettingsViewModel changes.
                this._selectedSystemSettingsTreeItemType = value;

                // View Type changed, so, Data context (and View) changed.
                if (value == SystemSettingsTreeItemType.General)
                {
                    CurrentSystemSettingsViewModel = GeneralSettingsViewModel;
                }
                else if (value == SystemSettingsTreeItemType.LadderEditor)
                {
                    CurrentSystemSettingsViewModel = LadderEditorSettingsViewModel;
                }
				else if(value==SystemSettingsTreeItemType.Configuration)
				{
					CurrentSystemSettingsViewModel = ConfigurationSettingsViewModel;
				}
				else if (value == SystemSettingsTreeItemType.Activation)
				{
					CurrentSystemSettingsViewModel = ActivationSettingsViewModel;
				}
				else if(value == SystemSettingsTreeItemType.SmartCoding)
				{
					CurrentSystemSettingsViewModel = SmartCodingSettingsViewModel;
				}
				// Notification is raised for every assignment. For None, the root entry's type, no
				// branch matches and the previous page's view model stays current.
				RaisePropertyChanged("SelectedSystemSettingsTreeItemType");
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SystemSettingsPresenter" /> class.
        /// </summary>
        public SystemSettingsPresenter()
        {
            _itemsList = new ObservableCollection<SystemSettingsTreeItemViewModel>();
            // The root entry uses type None, so selecting it changes no page.
            SystemSettingsTreeItemViewModel systemSettingsItem = new SystemSettingsTreeItemViewModel(LocalizationResources.headerSettingsSystem, SystemSettingsTreeItemType.None, "SystemSettings");
            ItemsList.Add(systemSettingsItem);

            SystemSettingsTreeItemViewModel generalSettingsItem = new SystemSettingsTreeItemViewModel(LocalizationResources.headerSettingsGeneral, SystemSettingsTreeItemType.General, "GeneralSetting");
            // Only the tree item is flagged here. _selectedSystemSettingsTreeItemType keeps its
            // default until the setter runs.
            generalSettingsItem.IsSelected = true;
            // Children are added in display order: General, LadderEditor, Configuration,
            // Activation, SmartCoding.
            systemSettingsItem.Children.Add(generalSettingsItem);

            SystemSettingsTreeItemViewModel ladderEditorSettingsItem = new SystemSettingsTreeItemViewModel(LocalizationResources.headerSettingsLadderEditor, SystemSettingsTreeItemType.LadderEditor, "LadderEditorSetting");
            systemSettingsItem.Children.Add(ladderEditorSettingsItem);
            SystemSettingsTreeItemViewModel configurationSettingsItem = new SystemSettingsTreeItemViewModel(LocalizationResources.headerSettingsConfiguration, SystemSettingsTreeItemType.Configuration, "ConfigurationSetting");

            systemSettingsItem.Children.Add(configurationSettingsItem);
            SystemSettingsTreeItemViewModel activationSettingsItem = new SystemSettingsTreeItemViewModel(LocalizationResources.headerSettingsActivation, SystemSettingsTreeItemType.Activation, "ActivationSettingSetting");
            systemSettingsItem.Children.Add(activationSettingsItem);
            SystemSettingsTreeItemViewModel smartCodingSettingsItem = new SystemSettingsTreeItemViewModel(LocalizationResources.headerSettingsSmartCoding, SystemSettingsTreeItemType.SmartCoding, "SmartCodingSetting");
            systemSettingsItem.Children.Add(smartCodingSettingsItem);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the apply command.
        /// </summary>
        /// <value>The apply command.</value>
        public ICommand ApplyCommand
        {
            get
            {
                // The command is built on first read and cached in the field. Every later read
                // returns the same RelayCommand, whose can-execute is ApplyCommandCanExecute, the
                // same check the selection setter uses.
                return _applyCommand ?? (_applyCommand = new RelayCommand(ApplyCommandExecute, ApplyCommandCanExecute));
            }
        }

        /// <summary>
        /// Gets the cancel all command.
        /// </summary>
        /// <value>The cancel all command.</value>
        public ICommand CancelCommand
        {
            get
            {
                // The command is cached the same way in _cancelAllCommand, so repeated reads of
                // CancelCommand share one instance.
                return _cancelAllCommand ?? (_cancelAllCommand = new RelayCommand(CancelCommandExecute, CancelCommandCanExecute));
            }
        }
        #endregion
    }
}
