/*
 * Exposes texts from a resource file as static string properties. Each getter asks one shared
 * ResourceManager for the key spelled as a literal inside it, in the culture currently held by
 * Culture. The manager is created on first use and kept afterwards. Nothing is cached per string,
 * so every read goes back to the manager and reflects the Culture set at that moment. No text is
 * formatted or changed here; callers get exactly what the resource set holds.
 */
using System.Globalization;
using System.Resources;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonResources
{

    /// <summary>
    /// The texts shared by the modules, read from LocalizationResources.resx beside this file.
    /// </summary>
    public class LocalizationResources
    {
        /// <summary>
        /// Stays null until the ResourceManager getter first runs, then holds the one manager that
        /// every property reads through for the rest of the process.
        /// </summary>
        private static ResourceManager _resourceManager;

        /// <summary>
        /// The base name must equal the manifest name of the embedded resources in this assembly.
        /// If it does not match, every GetString call throws MissingManifestResourceException
        /// instead of returning text.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                return _resourceManager ?? (_resourceManager = new ResourceManager(
                    "JaldeMex.Automation.SoMachineBasic.Common.CommonResources.LocalizationResources", typeof(LocalizationResources).Assembly));
            }
        }

        /// <summary>
        /// When left null, GetString uses the current UI culture. Because each getter reads this
        /// property on every call, setting it changes all texts returned from then on. A key
        /// missing in that culture falls back to the neutral resources.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Every getter passes its key as a string literal. Renaming a property therefore keeps the
        /// old key, while renaming an entry in the resx makes the matching getter return null. A
        /// non-string resource under a key makes GetString throw InvalidOperationException.
        /// </summary>
        public static string SmartCodingFunctionWizardPopupTitle
        {
            get { return ResourceManager.GetString("SmartCodingFunctionWizardPopupTitle", Culture); }
        }

        /// <summary>
        /// The keys passed here keep the same underscores as the property names, so the resx
        /// entries must be spelled with them too.
        /// </summary>
        public static string Display_R2_Button
        {
            get { return ResourceManager.GetString("Display_R2_Button", Culture); }
        }

        public static string Display_R3_Button
        {
            get { return ResourceManager.GetString("Display_R3_Button", Culture); }
        }

        public static string Display_R4_Button
        {
            get { return ResourceManager.GetString("Display_R4_Button", Culture); }
        }
        /// <summary>
        /// Confirmation and warning texts are read like any other key; this class shows no dialog
        /// and adds no wording.
        /// </summary>
        public static string DisplayRemovePageConfirmation
        {
            get { return ResourceManager.GetString("DisplayRemovePageConfirmation", Culture); }
        }

        public static string DisplayRemovePageAdditionWarningFL5
        {
            get { return ResourceManager.GetString("DisplayRemovePageAdditionWarningFL5", Culture); }
        }

        public static string DisplayMultilingualSupportEnabledText
        {
            get { return ResourceManager.GetString("DisplayMultilingualSupportEnabledText", Culture); }
        }

        public static string DisplayTreeElements
        {
            get { return ResourceManager.GetString("DisplayTreeElements", Culture); }
        }

        public static string Display_F1_Button
        {
            get { return ResourceManager.GetString("Display_F1_Button", Culture); }
        }

        public static string Display_F2_Button
        {
            get { return ResourceManager.GetString("Display_F2_Button", Culture); }
        }

        public static string FilterDisplayPage
        {
            get { return ResourceManager.GetString("FilterDisplayPage", Culture); }
        }

        public static string DisplayMultilingualSupportDisabledConfirmation
        {
            get { return ResourceManager.GetString("DisplayMultilingualSupportDisabledConfirmation", Culture); }
        }

        public static string FilteringUsage
        {
            get { return ResourceManager.GetString("FilteringUsage", Culture); }
        }

        /// <summary>
        /// The three I/O scanner tree names have separate keys, so each culture can word them
        /// independently.
        /// </summary>
        public static string TreeItemNameCartridgeModbusSerialIoScanner
        {
            get { return ResourceManager.GetString("TreeItemNameCartridgeModbusSerialIoScanner", Culture); }
        }

        public static string TreeItemNameModbusTcpIoScanner
        {
            get { return ResourceManager.GetString("TreeItemNameModbusTcpIoScanner", Culture); }
        }

        public static string TreeItemNameModbusSerialIoScanner
        {
            get { return ResourceManager.GetString("TreeItemNameModbusSerialIoScanner", Culture); }
        }

        /// <summary>
        /// The Grafcet messages and tooltips are separate keys; when one is missing for the chosen
        /// culture, only that one falls back to the neutral text.
        /// </summary>
        public static string GrafcetStepAlreadyDefined
        {
            get { return ResourceManager.GetString("GrafcetStepAlreadyDefined", Culture); }
        }

        public static string GrafcetStepOutOfRange
        {
            get { return ResourceManager.GetString("GrafcetStepOutOfRange", Culture); }
        }

        public static string GrafcetEditorPopupTitle
        {
            get { return ResourceManager.GetString("GrafcetEditorPopupTitle", Culture); }
        }

        public static string GrafcetStepInvalid
        {
            get { return ResourceManager.GetString("GrafcetStepInvalid", Culture); }
        }

        public static string GrafcetEndTransitionOneTooltip
        {
            get { return ResourceManager.GetString("GrafcetEndTransitionOneTooltip", Culture); }
        }

        public static string GrafcetEndTransitionMultTooltip
        {
            get { return ResourceManager.GetString("GrafcetEndTransitionMultTooltip", Culture); }
        }

        public static string NormalRung
        {
            get { return ResourceManager.GetString("NormalRung", Culture); }
        }
        /// <summary>
        /// The template texts are returned exactly as stored. Any caller that passes them to
        /// string.Format must supply at least as many arguments as the placeholders in every
        /// culture's version, or a FormatException follows.
        /// </summary>
        public static string PouIndexTemplate
        {
            get { return ResourceManager.GetString("PouIndexTemplate", Culture); }
        }

        public static string PouIndexWithoutNameTemplate
        {
            get { return ResourceManager.GetString("PouIndexWithoutNameTemplate", Culture); }
        }

        public static string SrNumberTemplate
        {
            get { return ResourceManager.GetString("SrNumberTemplate", Culture); }
        }

        public static string GrafcetStepIndexTemplate
        {
            get { return ResourceManager.GetString("GrafcetStepIndexTemplate", Culture); }
        }

        public static string TreeItemNameSerialLine
        {
            get { return ResourceManager.GetString("TreeItemNameSerialLine", Culture); }
        }

        public static string InfoMargin
        {
            get { return ResourceManager.GetString("InfoMargin", Culture); }
        }

        /// <summary>
        /// The two unit names come from separate keys, so a caller choosing between inches and
        /// millimetres reads one or the other.
        /// </summary>
        public static string ReportUnitInches
        {
            get { return ResourceManager.GetString("ReportUnitInches", Culture); }
        }

        public static string ReportUnitMillimeters
        {
            get { return ResourceManager.GetString("ReportUnitMillimeters", Culture); }
        }

        /// <summary>
        /// These messages explaining why an output cannot be configured are plain lookups; the
        /// conditions they describe are checked elsewhere.
        /// </summary>
        public static string PtoNotConfigurableBecauseOfCwCcw
        {
            get { return ResourceManager.GetString("PtoNotConfigurableBecauseOfCwCcw", Culture); }
        }

        public static string PtoNotConfigurableBecauseHsc1IsFrequencyMeter
        {
            get { return ResourceManager.GetString("PtoNotConfigurableBecauseHsc1IsFrequencyMeter", Culture); }
        }

        public static string PtoNotConfigurableBecauseHsc3IsConfigured
        {
            get { return ResourceManager.GetString("PtoNotConfigurableBecauseHsc3IsConfigured", Culture); }
        }

        public static string CwCcwNotSupported
        {
            get { return ResourceManager.GetString("CwCcwNotSupported", Culture); }
        }

        public static string CwCcwNotConfigurableBecauseOfPto
        {
            get { return ResourceManager.GetString("CwCcwNotConfigurableBecauseOfPto", Culture); }
        }

        /// <summary>
        /// The key begins with a lower-case letter, like the property. ResourceManager lookups are
        /// case-sensitive unless IgnoreCase is set, so the resx entry must match exactly.
        /// </summary>
        public static string assistantIWConfiguration
        {
            get { return ResourceManager.GetString("assistantIWConfiguration", Culture); }
        }

        public static string TransitionNodeName
        {
            get { return ResourceManager.GetString("TransitionNodeName", Culture); }
        }

        public static string PulseTrainOutputMustBeUnconfigured
        {
            get { return ResourceManager.GetString("PulseTrainOutputMustBeUnconfigured", Culture); }
        }

        /// <summary>
        /// The same exact-case rule as for assistantIWConfiguration applies to this lower-case key.
        /// </summary>
        public static string tooltipPtoObjectUsedInMotionTable
        {
            get { return ResourceManager.GetString("tooltipPtoObjectUsedInMotionTable", Culture); }
        }

        /// <summary>
        /// The file name and default file name are separate keys for both watch lists and POUs, so
        /// each can be translated on its own.
        /// </summary>
        public static string ExportWatchListFileName
        {
            get { return ResourceManager.GetString("ExportWatchListFileName", Culture); }
        }

        public static string ExportWatchListDefaultFileName
        {
            get { return ResourceManager.GetString("ExportWatchListDefaultFileName", Culture); }
        }

        public static string ExportPouFileName
        {
            get { return ResourceManager.GetString("ExportPouFileName", Culture); }
        }

        public static string ExportPouDefaultFileName
        {
            get { return ResourceManager.GetString("ExportPouDefaultFileName", Culture); }
        }

        public static string TOCTitle
        {
            get { return ResourceManager.GetString("TOCTitle", Culture); }
        }

        public static string PdfFiles
        {
            get { return ResourceManager.GetString("PdfFiles", Culture); }
        }

        /// <summary>
        /// The title and message of the save failure are separate keys; a caller showing both reads
        /// them one after the other.
        /// </summary>
        public static string ImpossibleSaveFileTitle
        {
            get { return ResourceManager.GetString("ImpossibleSaveFileTitle", Culture); }
        }

        public static string ImpossibleSaveFileMessage
        {
            get { return ResourceManager.GetString("ImpossibleSaveFileMessage", Culture); }
        }
    }
}
