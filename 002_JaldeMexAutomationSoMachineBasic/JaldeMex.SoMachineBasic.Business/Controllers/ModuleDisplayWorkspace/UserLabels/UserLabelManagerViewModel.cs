using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels
{
    /// <summary>
    /// The user labels of the display in every language, kept in the project's user labels
    /// configuration; translations are exported to and imported from a separated-values file
    /// (first column the label key, then one column per language).
    /// </summary>
    public class UserLabelManagerViewModel
    {
        private static UserLabelManagerViewModel _instance;
        private UserLabelsConfiguration _configuration = new UserLabelsConfiguration();

        public UserLabelManagerViewModel()
        {
            Languages = new Dictionary<UserLabelLanguageCode, UserLabelLanguageViewModel>();
            foreach (UserLabelLanguageCode code in System.Enum.GetValues(typeof(UserLabelLanguageCode)))
            {
                Languages[code] = new UserLabelLanguageViewModel(code);
            }
            CurrentLanguage = UserLabelLanguageCode.EN;
        }

        public static UserLabelManagerViewModel Instance
        {
            get { return _instance ?? (_instance = new UserLabelManagerViewModel()); }
        }

        public Dictionary<UserLabelLanguageCode, UserLabelLanguageViewModel> Languages { get; private set; }

        public UserLabelLanguageCode CurrentLanguage { get; set; }

        /// <summary>
        /// The file the translations are exported to or imported from.
        /// </summary>
        public string TranslationsFilePath { get; set; }

        /// <summary>
        /// The labels of the current language, as (key, text) pairs sorted by key.
        /// </summary>
        public List<KeyValuePair<string, string>> CurrentLanguagePairs
        {
            get { return Languages[CurrentLanguage].Texts.OrderBy(p => p.Key, StringComparer.Ordinal).ToList(); }
        }

        public bool TryGetText(string key, out string text)
        {
            return Languages[CurrentLanguage].Texts.TryGetValue(key ?? string.Empty, out text);
        }

        /// <summary>
        /// Takes the languages of a project's configuration; languages it lacks are reset.
        /// </summary>
        public void Update(UserLabelsConfiguration configuration)
        {
            _configuration = configuration ?? new UserLabelsConfiguration();
            foreach (var language in Languages.Values)
            {
                var saved = _configuration.Languages.FirstOrDefault(l => l.Code == language.Code.ToString());
                language.Name = saved != null && !string.IsNullOrEmpty(saved.Name) ? saved.Name : language.Code.ToString();
                language.IsActivated = saved != null && saved.IsActivated;
                language.Texts.Clear();
                if (saved != null)
                {
                    foreach (var text in saved.Texts)
                    {
                        language.Texts[text.Key] = text.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Writes the languages back to the configuration.
        /// </summary>
        public void SaveToModel()
        {
            _configuration.Languages.Clear();
            foreach (var language in Languages.Values)
            {
                var saved = new UserLabelsLanguage { Code = language.Code.ToString(), Name = language.Name, IsActivated = language.IsActivated };
                foreach (var text in language.Texts)
                {
                    saved.Texts[text.Key] = text.Value;
                }
                _configuration.Languages.Add(saved);
            }
        }

        public void ExportTranslations(TranslationFileFormat format, IEnumerable<UserLabelLanguageCode> languageCodes)
        {
            char separator = Separator(format);
            var codes = languageCodes.ToList();
            var keys = codes.SelectMany(c => Languages[c].Texts.Keys).Distinct().OrderBy(k => k, StringComparer.Ordinal);
            var lines = new List<string> { string.Join(separator.ToString(), new[] { "Key" }.Concat(codes.Select(c => c.ToString()))) };
            foreach (var key in keys)
            {
                string text;
                lines.Add(string.Join(separator.ToString(), new[] { key }.Concat(codes.Select(c => Languages[c].Texts.TryGetValue(key, out text) ? text : string.Empty))));
            }
            File.WriteAllLines(TranslationsFilePath, lines);
        }

        /// <summary>
        /// Reads the translations of the given languages from the file; columns of other
        /// languages, and languages not in the file, are left unchanged.
        /// </summary>
        public void ImportTranslations(TranslationFileFormat format, IEnumerable<UserLabelLanguageCode> languageCodes)
        {
            char separator = Separator(format);
            string[] lines = File.ReadAllLines(TranslationsFilePath);
            if (lines.Length == 0)
            {
                return;
            }
            string[] header = lines[0].Split(separator);
            foreach (var code in languageCodes)
            {
                int column = Array.IndexOf(header, code.ToString());
                if (column < 1)
                {
                    continue;
                }
                foreach (var cells in lines.Skip(1).Select(l => l.Split(separator)).Where(c => c.Length > column))
                {
                    Languages[code].Texts[cells[0]] = cells[column];
                }
            }
            SaveToModel();
        }

        private static char Separator(TranslationFileFormat format)
        {
            return format == TranslationFileFormat.Csv ? ';' : '\t';
        }
    }
}
