namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    public partial class LocalizationResources {
        
	    public static string labelExportFileCsv {
            get {
                return ResourceManager.GetString("labelExportFileCsv", resourceCulture);
            }
        }

        public static string labelFindCrossRef {
            get {
                return ResourceManager.GetString("labelFindCrossRef", resourceCulture);
            }
        }
        
        public static string labelFirstEndCharacter {
            get {
                return ResourceManager.GetString("labelFirstEndCharacter", resourceCulture);
            }
        }
        
        public static string labelFirstName {
            get {
                return ResourceManager.GetString("labelFirstName", resourceCulture);
            }
        }
        
        public static string labelFrameLengthReceived {
            get {
                return ResourceManager.GetString("labelFrameLengthReceived", resourceCulture);
            }
        }
        
        public static string labelFrameReceivedTimeout {
            get {
                return ResourceManager.GetString("labelFrameReceivedTimeout", resourceCulture);
            }
        }
        
        public static string labelGeneralHelpShortcut {
            get {
                return ResourceManager.GetString("labelGeneralHelpShortcut", resourceCulture);
            }
        }
        
    
        public static string labelIncludeCommentsCsv {
            get {
                return ResourceManager.GetString("labelIncludeCommentsCsv", resourceCulture);
            }
        }
        
        public static string labelIncludeHeadersCsv {
            get {
                return ResourceManager.GetString("labelIncludeHeadersCsv", resourceCulture);
            }
        }
        
        public static string labelIncludesCsv {
            get {
                return ResourceManager.GetString("labelIncludesCsv", resourceCulture);
            }
        }
        
        public static string labelInitCmd {
            get {
                return ResourceManager.GetString("labelInitCmd", resourceCulture);
            }
        }
        
        public static string labelKeepModbusParam {
            get {
                return ResourceManager.GetString("labelKeepModbusParam", resourceCulture);
            }
        }
        
        public static string labelLanguage {
            get {
                return ResourceManager.GetString("labelLanguage", resourceCulture);
            }
        }
        
        public static string labelLanguageAfterRestart {
            get {
                return ResourceManager.GetString("labelLanguageAfterRestart", resourceCulture);
            }
        }
        
        public static string labelLastName {
            get {
                return ResourceManager.GetString("labelLastName", resourceCulture);
            }
        }
        
        public static string labelMain {
            get {
                return ResourceManager.GetString("labelMain", resourceCulture);
            }
        }
        
        public static string labelModem {
            get {
                return ResourceManager.GetString("labelModem", resourceCulture);
            }
        }
        
        public static string labelParity {
            get {
                return ResourceManager.GetString("labelParity", resourceCulture);
            }
        }
        
        public static string labelPhoneNumber {
            get {
                return ResourceManager.GetString("labelPhoneNumber", resourceCulture);
            }
        }
        
        public static string labelPhoto {
            get {
                return ResourceManager.GetString("labelPhoto", resourceCulture);
            }
        }
        
        public static string labelPhysicalMedium {
            get {
                return ResourceManager.GetString("labelPhysicalMedium", resourceCulture);
            }
        }
        
        public static string labelPIDType {
            get {
                return ResourceManager.GetString("labelPIDType", resourceCulture);
            }
        }
        
        public static string labelPolarization {
            get {
                return ResourceManager.GetString("labelPolarization", resourceCulture);
            }
        }
        
        public static string labelPort {
            get {
                return ResourceManager.GetString("labelPort", resourceCulture);
            }
        }
        
        public static string labelPreferedPlc {
            get {
                return ResourceManager.GetString("labelPreferedPlc", resourceCulture);
            }
        }
        
        public static string labelProductRange {
            get {
                return ResourceManager.GetString("labelProductRange", resourceCulture);
            }
        }
        
        public static string labelProgramCrossRef {
            get {
                return ResourceManager.GetString("labelProgramCrossRef", resourceCulture);
            }
        }
        
        public static string labelProjName {
            get {
                return ResourceManager.GetString("labelProjName", resourceCulture);
            }
        }
        
        public static string labelProtocol {
            get {
                return ResourceManager.GetString("labelProtocol", resourceCulture);
            }
        }
        
        public static string labelReplaceCrossRef {
            get {
                return ResourceManager.GetString("labelReplaceCrossRef", resourceCulture);
            }
        }
        
        public static string labelReplaceOptionsCrossRef {
            get {
                return ResourceManager.GetString("labelReplaceOptionsCrossRef", resourceCulture);
            }
        }
        
        public static string labelRequiredFields {
            get {
                return ResourceManager.GetString("labelRequiredFields", resourceCulture);
            }
        }
        
        public static string labelResponseTime {
            get {
                return ResourceManager.GetString("labelResponseTime", resourceCulture);
            }
        }
        
        public static string labelResultsCrossRef {
            get {
                return ResourceManager.GetString("labelResultsCrossRef", resourceCulture);
            }
        }
        
        public static string labelRunStop {
            get {
                return ResourceManager.GetString("labelRunStop", resourceCulture);
            }
        }
        
        public static string labelSearchOptionsCrossRef {
            get {
                return ResourceManager.GetString("labelSearchOptionsCrossRef", resourceCulture);
            }
        }
        
        public static string labelSecondEndCharacter {
            get {
                return ResourceManager.GetString("labelSecondEndCharacter", resourceCulture);
            }
        }
        
        public static string labelSelected {
            get {
                return ResourceManager.GetString("labelSelected", resourceCulture);
            }
        }
        
        public static string labelSendFrameCharacter {
            get {
                return ResourceManager.GetString("labelSendFrameCharacter", resourceCulture);
            }
        }
        
        public static string labelSeparatorCsv {
            get {
                return ResourceManager.GetString("labelSeparatorCsv", resourceCulture);
            }
        }
        
        public static string labelSettings {
            get {
                return ResourceManager.GetString("labelSettings", resourceCulture);
            }
        }
        
        public static string labelShowSymbolsCrossRef {
            get {
                return ResourceManager.GetString("labelShowSymbolsCrossRef", resourceCulture);
            }
        }
        
        public static string labelSlaveId {
            get {
                return ResourceManager.GetString("labelSlaveId", resourceCulture);
            }
        }
        
        public static string labelSmartCodingSettingsAutoCompletion {
            get {
                return ResourceManager.GetString("labelSmartCodingSettingsAutoCompletion", resourceCulture);
            }
        }
        
        public static string labelSmartCodingSettingsTooltipHelper {
            get {
                return ResourceManager.GetString("labelSmartCodingSettingsTooltipHelper", resourceCulture);
            }
        }
        
        public static string labelStartCharacter {
            get {
                return ResourceManager.GetString("labelStartCharacter", resourceCulture);
            }
        }
        
        public static string labelState {
            get {
                return ResourceManager.GetString("labelState", resourceCulture);
            }
        }
        
        public static string labelStopBits {
            get {
                return ResourceManager.GetString("labelStopBits", resourceCulture);
            }
        }
        
        public static string labelStreet {
            get {
                return ResourceManager.GetString("labelStreet", resourceCulture);
            }
        }
        
        public static string labelTimeBetweenFrames {
            get {
                return ResourceManager.GetString("labelTimeBetweenFrames", resourceCulture);
            }
        }
        
        public static string labelTimeout {
            get {
                return ResourceManager.GetString("labelTimeout", resourceCulture);
            }
        }
        
        public static string labelTransmissionMode {
            get {
                return ResourceManager.GetString("labelTransmissionMode", resourceCulture);
            }
        }
        
        public static string labelType {
            get {
                return ResourceManager.GetString("labelType", resourceCulture);
            }
        }
        
        public static string labelVerifierLevel {
            get {
                return ResourceManager.GetString("labelVerifierLevel", resourceCulture);
            }
        }
        
        public static string labelWebSite {
            get {
                return ResourceManager.GetString("labelWebSite", resourceCulture);
            }
        }
        
        public static string labelZipCode {
            get {
                return ResourceManager.GetString("labelZipCode", resourceCulture);
            }
        }
        
        public static string ladderAddRungShortcut {
            get {
                return ResourceManager.GetString("ladderAddRungShortcut", resourceCulture);
            }
        }
        
        public static string LadderContactValueFalse {
            get {
                return ResourceManager.GetString("LadderContactValueFalse", resourceCulture);
            }
        }
        
        public static string LadderContactValueTrue {
            get {
                return ResourceManager.GetString("LadderContactValueTrue", resourceCulture);
            }
        }

        public static string ladderContextMenuAddFreePou {
            get {
                return ResourceManager.GetString("ladderContextMenuAddFreePou", resourceCulture);
            }
        }
        
        public static string ladderContextMenuAddObjectsToWatchList {
            get {
                return ResourceManager.GetString("ladderContextMenuAddObjectsToWatchList", resourceCulture);
            }
        }
        
        public static string ladderContextMenuAddPou {
            get {
                return ResourceManager.GetString("ladderContextMenuAddPou", resourceCulture);
            }
        }
        
        public static string ladderContextMenuAddRung {
            get {
                return ResourceManager.GetString("ladderContextMenuAddRung", resourceCulture);
            }
        }
        
        public static string ladderContextMenuAddUserFunctionPou {
            get {
                return ResourceManager.GetString("ladderContextMenuAddUserFunctionPou", resourceCulture);
            }
        }
        
        public static string ladderContextMenuCopy {
            get {
                return ResourceManager.GetString("ladderContextMenuCopy", resourceCulture);
            }
        }
        
        public static string ladderContextMenuCopyRung {
            get {
                return ResourceManager.GetString("ladderContextMenuCopyRung", resourceCulture);
            }
        }
        
        public static string ladderContextMenuCopyRungs {
            get {
                return ResourceManager.GetString("ladderContextMenuCopyRungs", resourceCulture);
            }
        }
        
        public static string ladderContextMenuCopyShortcutKey {
            get {
                return ResourceManager.GetString("ladderContextMenuCopyShortcutKey", resourceCulture);
            }
        }
        
        public static string ladderContextMenuCrossRefShortcutKey {
            get {
                return ResourceManager.GetString("ladderContextMenuCrossRefShortcutKey", resourceCulture);
            }
        }
        
        public static string ladderContextMenuCut {
            get {
                return ResourceManager.GetString("ladderContextMenuCut", resourceCulture);
            }
        }
        
        public static string ladderContextMenuCutRung {
            get {
                return ResourceManager.GetString("ladderContextMenuCutRung", resourceCulture);
            }
        }
        
        public static string ladderContextMenuCutRungs {
            get {
                return ResourceManager.GetString("ladderContextMenuCutRungs", resourceCulture);
            }
        }
        
        public static string ladderContextMenuCutShortcutKey {
            get {
                return ResourceManager.GetString("ladderContextMenuCutShortcutKey", resourceCulture);
            }
        }
        
        public static string ladderContextMenuDeleteItems {
            get {
                return ResourceManager.GetString("ladderContextMenuDeleteItems", resourceCulture);
            }
        }
        
        public static string ladderContextMenuDeleteItemsShortcutKey {
            get {
                return ResourceManager.GetString("ladderContextMenuDeleteItemsShortcutKey", resourceCulture);
            }
        }
        
        public static string ladderContextMenuDeleteLadderColumn {
            get {
                return ResourceManager.GetString("ladderContextMenuDeleteLadderColumn", resourceCulture);
            }
        }
        
        public static string ladderContextMenuDeleteLadderLine {
            get {
                return ResourceManager.GetString("ladderContextMenuDeleteLadderLine", resourceCulture);
            }
        }
        
        public static string ladderContextMenuDeleteSelectedRung {
            get {
                return ResourceManager.GetString("ladderContextMenuDeleteSelectedRung", resourceCulture);
            }
        }
        
        public static string ladderContextMenuDeleteSelectedRungs {
            get {
                return ResourceManager.GetString("ladderContextMenuDeleteSelectedRungs", resourceCulture);
            }
        }
        
        public static string ladderContextMenuFullScreen {
            get {
                return ResourceManager.GetString("ladderContextMenuFullScreen", resourceCulture);
            }
        }
        
        public static string ladderContextMenuFullScreenShortcutKey {
            get {
                return ResourceManager.GetString("ladderContextMenuFullScreenShortcutKey", resourceCulture);
            }
        }
        
        public static string ladderContextMenuGoToDefinition {
            get {
                return ResourceManager.GetString("ladderContextMenuGoToDefinition", resourceCulture);
            }
        }
        
        public static string ladderContextMenuHideRungsInfo {
            get {
                return ResourceManager.GetString("ladderContextMenuHideRungsInfo", resourceCulture);
            }
        }
        
        public static string ladderContextMenuHideRungsInfoShortcutKey {
            get {
                return ResourceManager.GetString("ladderContextMenuHideRungsInfoShortcutKey", resourceCulture);
            }
        }
        
        public static string ladderContextMenuInsertLadderColumn {
            get {
                return ResourceManager.GetString("ladderContextMenuInsertLadderColumn", resourceCulture);
            }
        }
        
        public static string ladderContextMenuInsertLadderLine {
            get {
                return ResourceManager.GetString("ladderContextMenuInsertLadderLine", resourceCulture);
            }
        }
        
        public static string ladderContextMenuInsertRung {
            get {
                return ResourceManager.GetString("ladderContextMenuInsertRung", resourceCulture);
            }
        }
        
        public static string ladderContextMenuPaste {
            get {
                return ResourceManager.GetString("ladderContextMenuPaste", resourceCulture);
            }
        }
        
        public static string ladderContextMenuPasteRung {
            get {
                return ResourceManager.GetString("ladderContextMenuPasteRung", resourceCulture);
            }
        }
        
        public static string ladderContextMenuPasteRungs {
            get {
                return ResourceManager.GetString("ladderContextMenuPasteRungs", resourceCulture);
            }
        }
        
        public static string ladderContextMenuPasteShortcutKey {
            get {
                return ResourceManager.GetString("ladderContextMenuPasteShortcutKey", resourceCulture);
            }
        }
        
        public static string ladderContextMenuRenameRung {
            get {
                return ResourceManager.GetString("ladderContextMenuRenameRung", resourceCulture);
            }
        }
        
        public static string ladderContextMenuSearchShortcutKey {
            get {
                return ResourceManager.GetString("ladderContextMenuSearchShortcutKey", resourceCulture);
            }
        }
        
        public static string ladderDeleteColumnShortcut {
            get {
                return ResourceManager.GetString("ladderDeleteColumnShortcut", resourceCulture);
            }
        }
        
        public static string ladderDeleteLineShortcut {
            get {
                return ResourceManager.GetString("ladderDeleteLineShortcut", resourceCulture);
            }
        }
        
        public static string ladderInsertColumnShortcut {
            get {
                return ResourceManager.GetString("ladderInsertColumnShortcut", resourceCulture);
            }
        }
        
        public static string ladderInsertLineShortcut {
            get {
                return ResourceManager.GetString("ladderInsertLineShortcut", resourceCulture);
            }
        }
        
        public static string ladderInsertRungShortcut {
            get {
                return ResourceManager.GetString("ladderInsertRungShortcut", resourceCulture);
            }
        }
        
        public static string LadderInvalidOnlineChange_CannotChangeRungSelection {
            get {
                return ResourceManager.GetString("LadderInvalidOnlineChange_CannotChangeRungSelection", resourceCulture);
            }
        }
        
        public static string ladderItemHintTextComment {
            get {
                return ResourceManager.GetString("ladderItemHintTextComment", resourceCulture);
            }
        }
        
        public static string ladderItemHintTextComparisonExpression {
            get {
                return ResourceManager.GetString("ladderItemHintTextComparisonExpression", resourceCulture);
            }
        }
        
        public static string ladderItemHintTextDescriptor {
            get {
                return ResourceManager.GetString("ladderItemHintTextDescriptor", resourceCulture);
            }
        }
        
        public static string ladderItemHintTextLabelOrSubroutine {
            get {
                return ResourceManager.GetString("ladderItemHintTextLabelOrSubroutine", resourceCulture);
            }
        }
        
        public static string ladderItemHintTextOperationExpression {
            get {
                return ResourceManager.GetString("ladderItemHintTextOperationExpression", resourceCulture);
            }
        }
        
        public static string ladderItemHintTextSymbol {
            get {
                return ResourceManager.GetString("ladderItemHintTextSymbol", resourceCulture);
            }
        }
        
        public static string LadderLanguage {
            get {
                return ResourceManager.GetString("LadderLanguage", resourceCulture);
            }
        }
        
        public static string LadderToolbarTooltip {
            get {
                return ResourceManager.GetString("LadderToolbarTooltip", resourceCulture);
            }
        }
        
        public static string LadderToolbarTooltipAlternative {
            get {
                return ResourceManager.GetString("LadderToolbarTooltipAlternative", resourceCulture);
            }
        }
        
        public static string lbl24VHeader {
            get {
                return ResourceManager.GetString("lbl24VHeader", resourceCulture);
            }
        }
        
        public static string lbl5VHeader {
            get {
                return ResourceManager.GetString("lbl5VHeader", resourceCulture);
            }
        }
        
        public static string lblAbortTriggerPto {
            get {
                return ResourceManager.GetString("lblAbortTriggerPto", resourceCulture);
            }
        }
        
        public static string lblAccessApplication {
            get {
                return ResourceManager.GetString("lblAccessApplication", resourceCulture);
            }
        }
        
        public static string lblAction {
            get {
                return ResourceManager.GetString("lblAction", resourceCulture);
            }
        }
        
        public static string lblActive {
            get {
                return ResourceManager.GetString("lblActive", resourceCulture);
            }
        }
        
        public static string lblAddDate {
            get {
                return ResourceManager.GetString("lblAddDate", resourceCulture);
            }
        }
        
        public static string lblAddress {
            get {
                return ResourceManager.GetString("lblAddress", resourceCulture);
            }
        }
        
        public static string lblAdjustable {
            get {
                return ResourceManager.GetString("lblAdjustable", resourceCulture);
            }
        }
        
        public static string lblAlarmOutput {
            get {
                return ResourceManager.GetString("lblAlarmOutput", resourceCulture);
            }
        }
        
        public static string lblAlarms {
            get {
                return ResourceManager.GetString("lblAlarms", resourceCulture);
            }
        }
        
        public static string lblAll {
            get {
                return ResourceManager.GetString("lblAll", resourceCulture);
            }
        }
        
        public static string lblAnalogInputs {
            get {
                return ResourceManager.GetString("lblAnalogInputs", resourceCulture);
            }
        }
        
        public static string lblAnalogOutputs {
            get {
                return ResourceManager.GetString("lblAnalogOutputs", resourceCulture);
            }
        }
        
        public static string lblApply {
            get {
                return ResourceManager.GetString("lblApply", resourceCulture);
            }
        }
        
        public static string lblAppSuperiorToCatalog {
            get {
                return ResourceManager.GetString("lblAppSuperiorToCatalog", resourceCulture);
            }
        }
        
        public static string lblAssignDefaultSymbols {
            get {
                return ResourceManager.GetString("lblAssignDefaultSymbols", resourceCulture);
            }
        }
        
        public static string lblAtMode {
            get {
                return ResourceManager.GetString("lblAtMode", resourceCulture);
            }
        }
        
        public static string lblAtTrigger {
            get {
                return ResourceManager.GetString("lblAtTrigger", resourceCulture);
            }
        }
        
        public static string lblAuthorize {
            get {
                return ResourceManager.GetString("lblAuthorize", resourceCulture);
            }
        }
        
        public static string lblAuto {
            get {
                return ResourceManager.GetString("lblAuto", resourceCulture);
            }
        }
        
        public static string lblAutoDiscoveryProtocolEnabled {
            get {
                return ResourceManager.GetString("lblAutoDiscoveryProtocolEnabled", resourceCulture);
            }
        }
        
        public static string lblAutomaticManagement {
            get {
                return ResourceManager.GetString("lblAutomaticManagement", resourceCulture);
            }
        }
        
        public static string lblAutoSave {
            get {
                return ResourceManager.GetString("lblAutoSave", resourceCulture);
            }
        }
        
        public static string lblAutoSaveInterval {
            get {
                return ResourceManager.GetString("lblAutoSaveInterval", resourceCulture);
            }
        }
        
        public static string lblAutoSaveProject {
            get {
                return ResourceManager.GetString("lblAutoSaveProject", resourceCulture);
            }
        }
        
        public static string lblAutosaveRAMOnEEPROM {
            get {
                return ResourceManager.GetString("lblAutosaveRAMOnEEPROM", resourceCulture);
            }
        }
        
        public static string lblAutosaveRAMtoFlash {
            get {
                return ResourceManager.GetString("lblAutosaveRAMtoFlash", resourceCulture);
            }
        }
        
        public static string lblBackup {
            get {
                return ResourceManager.GetString("lblBackup", resourceCulture);
            }
        }
        
        public static string lblBackupAvailable {
            get {
                return ResourceManager.GetString("lblBackupAvailable", resourceCulture);
            }
        }
        
        public static string lblBackupCsv {
            get {
                return ResourceManager.GetString("lblBackupCsv", resourceCulture);
            }
        }
        
        public static string lblBit {
            get {
                return ResourceManager.GetString("lblBit", resourceCulture);
            }
        }
        
        public static string lblBootMode {
            get {
                return ResourceManager.GetString("lblBootMode", resourceCulture);
            }
        }
        
        public static string lblBootpIpAllocation {
            get {
                return ResourceManager.GetString("lblBootpIpAllocation", resourceCulture);
            }
        }
        
        public static string lblCancel {
            get {
                return ResourceManager.GetString("lblCancel", resourceCulture);
            }
        }
        
        public static string lblCannotBeModified {
            get {
                return ResourceManager.GetString("lblCannotBeModified", resourceCulture);
            }
        }
        
        public static string lblCannotBeTransferred {
            get {
                return ResourceManager.GetString("lblCannotBeTransferred", resourceCulture);
            }
        }
        
        public static string lblCanObserveApplication {
            get {
                return ResourceManager.GetString("lblCanObserveApplication", resourceCulture);
            }
        }
        
        public static string lblChannelAssistant {
            get {
                return ResourceManager.GetString("lblChannelAssistant", resourceCulture);
            }
        }
        
        public static string lblChannelsAssistant {
            get {
                return ResourceManager.GetString("lblChannelsAssistant", resourceCulture);
            }
        }
        
        public static string lblCompilationErrors {
            get {
                return ResourceManager.GetString("lblCompilationErrors", resourceCulture);
            }
        }
        
        public static string lblConfiguredParameters {
            get {
                return ResourceManager.GetString("lblConfiguredParameters", resourceCulture);
            }
        }
        
        public static string lblConfirmation {
            get {
                return ResourceManager.GetString("lblConfirmation", resourceCulture);
            }
        }
        
        public static string lblConstantwords {
            get {
                return ResourceManager.GetString("lblConstantwords", resourceCulture);
            }
        }
        
        public static string lblConsumptionHeader {
            get {
                return ResourceManager.GetString("lblConsumptionHeader", resourceCulture);
            }
        }
        
        public static string lblConversion {
            get {
                return ResourceManager.GetString("lblConversion", resourceCulture);
            }
        }
        
        public static string lblConversionIlToLadder {
            get {
                return ResourceManager.GetString("lblConversionIlToLadder", resourceCulture);
            }
        }
        
        public static string lblConversionLadderToIl {
            get {
                return ResourceManager.GetString("lblConversionLadderToIl", resourceCulture);
            }
        }
        
        public static string lblCorrectorDynamic {
            get {
                return ResourceManager.GetString("lblCorrectorDynamic", resourceCulture);
            }
        }
        
        public static string lblCorrectorType {
            get {
                return ResourceManager.GetString("lblCorrectorType", resourceCulture);
            }
        }
        
        public static string lblCounters {
            get {
                return ResourceManager.GetString("lblCounters", resourceCulture);
            }
        }
        
        public static string lblCpuUnknown {
            get {
                return ResourceManager.GetString("lblCpuUnknown", resourceCulture);
            }
        }
        
        public static string lblCreateControllerImage {
            get {
                return ResourceManager.GetString("lblCreateControllerImage", resourceCulture);
            }
        }
        
        public static string lblCreateRung {
            get {
                return ResourceManager.GetString("lblCreateRung", resourceCulture);
            }
        }
        
        public static string lblCurrent {
            get {
                return ResourceManager.GetString("lblCurrent", resourceCulture);
            }
        }
        
        public static string lblCurrentController {
            get {
                return ResourceManager.GetString("lblCurrentController", resourceCulture);
            }
        }
        
        public static string lblCurrentControllertime {
            get {
                return ResourceManager.GetString("lblCurrentControllertime", resourceCulture);
            }
        }
        
        public static string lblCurrentPctime {
            get {
                return ResourceManager.GetString("lblCurrentPctime", resourceCulture);
            }
        }
        
        public static string lblCurrentProject {
            get {
                return ResourceManager.GetString("lblCurrentProject", resourceCulture);
            }
        }
        
        public static string lblCyclingTime {
            get {
                return ResourceManager.GetString("lblCyclingTime", resourceCulture);
            }
        }
        
        public static string lblDataLoggingAssistant {
            get {
                return ResourceManager.GetString("lblDataLoggingAssistant", resourceCulture);
            }
        }
        
        public static string lblDatasizeConf {
            get {
                return ResourceManager.GetString("lblDatasizeConf", resourceCulture);
            }
        }
        
        public static string lblDate {
            get {
                return ResourceManager.GetString("lblDate", resourceCulture);
            }
        }
        
        public static string lblDedicatedInput {
            get {
                return ResourceManager.GetString("lblDedicatedInput", resourceCulture);
            }
        }
        
        public static string lblDedicatedInputCatch {
            get {
                return ResourceManager.GetString("lblDedicatedInputCatch", resourceCulture);
            }
        }
        
        public static string lblDedicatedInputCwCcw1 {
            get {
                return ResourceManager.GetString("lblDedicatedInputCwCcw1", resourceCulture);
            }
        }
        
        public static string lblDedicatedInputCwCcw2 {
            get {
                return ResourceManager.GetString("lblDedicatedInputCwCcw2", resourceCulture);
            }
        }
        
        public static string lblDedicatedInputNormal {
            get {
                return ResourceManager.GetString("lblDedicatedInputNormal", resourceCulture);
            }
        }
        
        public static string lblDedicatedInputPreset {
            get {
                return ResourceManager.GetString("lblDedicatedInputPreset", resourceCulture);
            }
        }
        
        public static string lblDedicatedInputPulse {
            get {
                return ResourceManager.GetString("lblDedicatedInputPulse", resourceCulture);
            }
        }
        
        public static string lblDedicatedInputPulsePhaseA {
            get {
                return ResourceManager.GetString("lblDedicatedInputPulsePhaseA", resourceCulture);
            }
        }
        
        public static string lblDedicatedInputPulsePhaseB {
            get {
                return ResourceManager.GetString("lblDedicatedInputPulsePhaseB", resourceCulture);
            }
        }
        
        public static string lblDedicatedInputUpDown {
            get {
                return ResourceManager.GetString("lblDedicatedInputUpDown", resourceCulture);
            }
        }
        
        public static string lblDedicatedOutputNormal {
            get {
                return ResourceManager.GetString("lblDedicatedOutputNormal", resourceCulture);
            }
        }
        
        public static string lblDedicatedOutputPulse {
            get {
                return ResourceManager.GetString("lblDedicatedOutputPulse", resourceCulture);
            }
        }
        
        public static string lblDefaultGateway {
            get {
                return ResourceManager.GetString("lblDefaultGateway", resourceCulture);
            }
        }
        
        public static string lblDeleteDefaultSymbols {
            get {
                return ResourceManager.GetString("lblDeleteDefaultSymbols", resourceCulture);
            }
        }
        
        public static string lblDerivativeCoefficient {
            get {
                return ResourceManager.GetString("lblDerivativeCoefficient", resourceCulture);
            }
        }
        
        public static string lblDestinationFile {
            get {
                return ResourceManager.GetString("lblDestinationFile", resourceCulture);
            }
        }
        
        public static string lblDhcpIpAllocation {
            get {
                return ResourceManager.GetString("lblDhcpIpAllocation", resourceCulture);
            }
        }
        
        public static string lblDifferentApplication {
            get {
                return ResourceManager.GetString("lblDifferentApplication", resourceCulture);
            }
        }
        
        public static string lblDigitalInputIoScannerTree {
            get {
                return ResourceManager.GetString("lblDigitalInputIoScannerTree", resourceCulture);
            }
        }
        
        public static string lblDigitalInputs {
            get {
                return ResourceManager.GetString("lblDigitalInputs", resourceCulture);
            }
        }
        
        public static string lblDigitalOutputIoScannerTree {
            get {
                return ResourceManager.GetString("lblDigitalOutputIoScannerTree", resourceCulture);
            }
        }
        
        public static string lblDigitalOutputs {
            get {
                return ResourceManager.GetString("lblDigitalOutputs", resourceCulture);
            }
        }
        
        public static string lblDIOFunctionalMode {
            get {
                return ResourceManager.GetString("lblDIOFunctionalMode", resourceCulture);
            }
        }
        
        public static string lblDIOHoldupTime {
            get {
                return ResourceManager.GetString("lblDIOHoldupTime", resourceCulture);
            }
        }
        
        public static string lblDiscreteInputLogic {
            get {
                return ResourceManager.GetString("lblDiscreteInputLogic", resourceCulture);
            }
        }
        
        public static string lblDiscreteInputNumber {
            get {
                return ResourceManager.GetString("lblDiscreteInputNumber", resourceCulture);
            }
        }
        
        public static string lblDiscreteInputVoltage {
            get {
                return ResourceManager.GetString("lblDiscreteInputVoltage", resourceCulture);
            }
        }
        
        public static string lblDiscreteIoNumber {
            get {
                return ResourceManager.GetString("lblDiscreteIoNumber", resourceCulture);
            }
        }
        
        public static string lblDiscreteOutputNumber {
            get {
                return ResourceManager.GetString("lblDiscreteOutputNumber", resourceCulture);
            }
        }
        
        public static string lblDisplayPageIndex {
            get {
                return ResourceManager.GetString("lblDisplayPageIndex", resourceCulture);
            }
        }
        
        public static string lblDoubleWord {
            get {
                return ResourceManager.GetString("lblDoubleWord", resourceCulture);
            }
        }
        
        public static string lblDownloadNotAllowed {
            get {
                return ResourceManager.GetString("lblDownloadNotAllowed", resourceCulture);
            }
        }
        
        public static string lblDownloadOnly {
            get {
                return ResourceManager.GetString("lblDownloadOnly", resourceCulture);
            }
        }
        
        public static string lblDownloadPassword {
            get {
                return ResourceManager.GetString("lblDownloadPassword", resourceCulture);
            }
        }
        
        public static string lblDownloadProtection {
            get {
                return ResourceManager.GetString("lblDownloadProtection", resourceCulture);
            }
        }
        
        public static string lblDownloadProtectionBlank {
            get {
                return ResourceManager.GetString("lblDownloadProtectionBlank", resourceCulture);
            }
        }
        
        public static string lblDownloadProtectionBlankFuture {
            get {
                return ResourceManager.GetString("lblDownloadProtectionBlankFuture", resourceCulture);
            }
        }
        
        public static string lblDownloadProtectionDisabled {
            get {
                return ResourceManager.GetString("lblDownloadProtectionDisabled", resourceCulture);
            }
        }
        
        public static string lblDownloadProtectionPassword {
            get {
                return ResourceManager.GetString("lblDownloadProtectionPassword", resourceCulture);
            }
        }
        
        public static string lblDrive {
            get {
                return ResourceManager.GetString("lblDrive", resourceCulture);
            }
        }
        
        public static string lblDrumAssistant {
            get {
                return ResourceManager.GetString("lblDrumAssistant", resourceCulture);
            }
        }
        
        public static string lblDrumRegisters {
            get {
                return ResourceManager.GetString("lblDrumRegisters", resourceCulture);
            }
        }
        
        public static string lblEnabled {
            get {
                return ResourceManager.GetString("lblEnabled", resourceCulture);
            }
        }
        
        public static string lblEncryptBackUp {
            get {
                return ResourceManager.GetString("lblEncryptBackUp", resourceCulture);
            }
        }
        
        public static string lblEncryptionConfirmation {
            get {
                return ResourceManager.GetString("lblEncryptionConfirmation", resourceCulture);
            }
        }
        
        public static string lblEncryptionPassword {
            get {
                return ResourceManager.GetString("lblEncryptionPassword", resourceCulture);
            }
        }
        
        public static string lblEnterPasswordDecryptProjectTitle {
            get {
                return ResourceManager.GetString("lblEnterPasswordDecryptProjectTitle", resourceCulture);
            }
        }
        
        public static string lblEnterPasswordLockedProjectTitle {
            get {
                return ResourceManager.GetString("lblEnterPasswordLockedProjectTitle", resourceCulture);
            }
        }
        
        public static string lblEnterPasswordReadImageTitle {
            get {
                return ResourceManager.GetString("lblEnterPasswordReadImageTitle", resourceCulture);
            }
        }
        
    }
}
