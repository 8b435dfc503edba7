/*
 * Holds a fixed list of language choices and the currently selected one, raising a change
 * notification on selection so a bound view follows it.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using System.Collections.Generic;
using System.Windows;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels
{
    public class LanguageSelectorViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Built once in the constructor and never replaced, so Languages always returns the same
        /// list instance; a plain List raises no notification if items are added later.
        /// </summary>
        private readonly List<LanguageType> _languages;
        private LanguageType _selectedLanguage;
        #endregion

        #region Public Accessors

        public LanguageType SelectedLanguage
        {
            get
            {
                return _selectedLanguage;
            }
            set
            {
                _selectedLanguage = value;
                // Raised on every set, even when the value is unchanged, and the value is not
                // checked against Languages.
                OnPropertyChanged("SelectedLanguage");
            }
        }

        public List<LanguageType> Languages
        {
            get
            {
                return _languages;
            }
        }

        #endregion

        #region Constructors

        public LanguageSelectorViewModel()
        {
            _languages = new List<LanguageType>()
                {
                    LanguageType.LD,
                    LanguageType.ST,
                    LanguageType.FBD
                };
            // LD, the first entry, is the starting selection, so a selection exists before the
            // user picks one.
            _selectedLanguage = _languages[0];
        }

        #endregion
    }
}
