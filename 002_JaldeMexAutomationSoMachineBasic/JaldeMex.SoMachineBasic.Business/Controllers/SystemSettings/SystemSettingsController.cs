/*
 * Drives the system settings dialog over five settings pages walked in a fixed order. Apply is
 * enabled while any page is modified. It saves every page, modified or not, then passes the ladder
 * page to LadderSettings.Apply. The constructor makes the same call, so it also runs with the
 * values as first loaded. Cancel reloads every page from storage and drops unsaved edits. Nothing
 * is validated before saving.
 */
using System.Linq;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    /// <summary>
    /// The user's system settings, page by page; Apply writes every page, Cancel reloads them.
    /// </summary>
    public class SystemSettingsController : BaseController<ISystemSettingsView>
    {
        private SettingsViewModel _currentSystemSettingsViewModel;

        public SystemSettingsController()
        {
            GeneralSettingsViewModel = new GeneralSettingsViewModel();
            LadderEditorSettingsViewModel = new LadderEditorSettingsViewModel();
            ConfigurationSettingsViewModel = new ConfigurationSettingsViewModel();
            ActivationSettingsViewModel = new ActivationSettingsViewModel();
            SmartCodingSettingsViewModel = new SmartCodingSettingsViewModel();
            // The dialog opens on the general page.
            _currentSystemSettingsViewModel = GeneralSettingsViewModel;
            Ladder.LadderSettings.Apply(LadderEditorSettingsViewModel);
        }

        public GeneralSettingsViewModel GeneralSettingsViewModel { get; private set; }

        public LadderEditorSettingsViewModel LadderEditorSettingsViewModel { get; private set; }

        public ConfigurationSettingsViewModel ConfigurationSettingsViewModel { get; private set; }

        public ActivationSettingsViewModel ActivationSettingsViewModel { get; private set; }

        public SmartCodingSettingsViewModel SmartCodingSettingsViewModel { get; private set; }

        public SettingsViewModel CurrentSystemSettingsViewModel
        {
            get { return _currentSystemSettingsViewModel; }
            set
            {
                _currentSystemSettingsViewModel = value;
                RaisePropertyChanged("CurrentSystemSettingsViewModel");
            }
        }

        private SettingsViewModel[] Pages
        {
            // Builds a new array on each access, so the three commands always see all five pages
            // in the same order.
            get { return new SettingsViewModel[] { GeneralSettingsViewModel, LadderEditorSettingsViewModel, ConfigurationSettingsViewModel, ActivationSettingsViewModel, SmartCodingSettingsViewModel }; }
        }

        public bool ApplyCommandCanExecute()
        {
            return Pages.Any(p => p.IsModified);
        }

        public void ApplyCommandExecute()
        {
            // Unmodified pages are saved too.
            foreach (SettingsViewModel page in Pages)
            {
                page.Save();
            }
            // Runs after all saves, so it sees the values just stored.
            Ladder.LadderSettings.Apply(LadderEditorSettingsViewModel);
        }

        public bool CancelCommandCanExecute()
        {
            return ApplyCommandCanExecute();
        }

        public void CancelCommandExecute()
        {
            // Reloading discards every page's edits, not just the current page's.
            foreach (SettingsViewModel page in Pages)
            {
                page.Load();
            }
        }
    }
}
