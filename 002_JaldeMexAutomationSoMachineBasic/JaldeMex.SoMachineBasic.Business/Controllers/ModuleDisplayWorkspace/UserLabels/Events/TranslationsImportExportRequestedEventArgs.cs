/*
 * Carries a request to import or export translations: the direction, the file format and the
 * language codes involved. All three are fixed at construction. LanguageCodes keeps the given
 * sequence itself, so a lazy sequence is only evaluated when a reader enumerates it.
 */
using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels.Events
{
    public class TranslationsImportExportRequestedEventArgs : EventArgs
    {
        public TranslationsImportExportRequestedEventArgs(bool isImport, TranslationFileFormat format, IEnumerable<UserLabelLanguageCode> languageCodes)
        {
            IsImport = isImport;
            Format = format;
            LanguageCodes = languageCodes;
        }

        public bool IsImport { get; private set; }

        public TranslationFileFormat Format { get; private set; }

        public IEnumerable<UserLabelLanguageCode> LanguageCodes { get; private set; }
    }
}
