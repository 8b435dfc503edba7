namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    public partial class LocalizationResources {
        
        public static string sendRecvSMSToolTip {
            get {
                return ResourceManager.GetString("sendRecvSMSToolTip", resourceCulture);
            }
        }
        
        public static string SerialLineConfigurationNoDevice {
            get {
                return ResourceManager.GetString("SerialLineConfigurationNoDevice", resourceCulture);
            }
        }

        public static string SetPointButtonText {
            get {
                return ResourceManager.GetString("SetPointButtonText", resourceCulture);
            }
        }
        
        public static string settingsLadderColumnCount {
            get {
                return ResourceManager.GetString("settingsLadderColumnCount", resourceCulture);
            }
        }
        
        public static string settingsLadderEmptyShortcutSet {
            get {
                return ResourceManager.GetString("settingsLadderEmptyShortcutSet", resourceCulture);
            }
        }
        
        public static string settingsLadderGridLineStylesText {
            get {
                return ResourceManager.GetString("settingsLadderGridLineStylesText", resourceCulture);
            }
        }
        
        public static string settingsLadderShortcutSetText {
            get {
                return ResourceManager.GetString("settingsLadderShortcutSetText", resourceCulture);
            }
        }
        
        public static string settingsLadderShortcutSetTooltip {
            get {
                return ResourceManager.GetString("settingsLadderShortcutSetTooltip", resourceCulture);
            }
        }
        
        public static string settingsLadderToolSelection_KeepSelectedTool {
            get {
                return ResourceManager.GetString("settingsLadderToolSelection_KeepSelectedTool", resourceCulture);
            }
        }
        
        public static string settingsLadderToolSelection_KeepSelectedToolTooltip {
            get {
                return ResourceManager.GetString("settingsLadderToolSelection_KeepSelectedToolTooltip", resourceCulture);
            }
        }
        
        public static string settingsLadderToolSelection_ResetPointer {
            get {
                return ResourceManager.GetString("settingsLadderToolSelection_ResetPointer", resourceCulture);
            }
        }
        
        public static string settingsLadderToolSelection_ResetPointerTooltip {
            get {
                return ResourceManager.GetString("settingsLadderToolSelection_ResetPointerTooltip", resourceCulture);
            }
        }
        
        public static string settingsLadderToolSelectionText {
            get {
                return ResourceManager.GetString("settingsLadderToolSelectionText", resourceCulture);
            }
        }
        
        public static string settingsLadderToolSelectionTooltip {
            get {
                return ResourceManager.GetString("settingsLadderToolSelectionTooltip", resourceCulture);
            }
        }
        
        public static string settingsLadderUseOnlySymbolsText {
            get {
                return ResourceManager.GetString("settingsLadderUseOnlySymbolsText", resourceCulture);
            }
        }
        
        public static string SetupApplication {
            get {
                return ResourceManager.GetString("SetupApplication", resourceCulture);
            }
        }
        
        public static string ShiftBitRegisterToolTip {
            get {
                return ResourceManager.GetString("ShiftBitRegisterToolTip", resourceCulture);
            }
        }
        
        public static string ShowHideComPorts {
            get {
                return ResourceManager.GetString("ShowHideComPorts", resourceCulture);
            }
        }
        
        public static string ShowHideNetManage {
            get {
                return ResourceManager.GetString("ShowHideNetManage", resourceCulture);
            }
        }
        
        public static string smartCodingWizardInsertFunction {
            get {
                return ResourceManager.GetString("smartCodingWizardInsertFunction", resourceCulture);
            }
        }
        
        public static string smsConfiguration {
            get {
                return ResourceManager.GetString("smsConfiguration", resourceCulture);
            }
        }
        
        public static string smsInsertLine {
            get {
                return ResourceManager.GetString("smsInsertLine", resourceCulture);
            }
        }
        
        public static string smsRemoveLine {
            get {
                return ResourceManager.GetString("smsRemoveLine", resourceCulture);
            }
        }
        
        public static string smsToolTipNotValid {
            get {
                return ResourceManager.GetString("smsToolTipNotValid", resourceCulture);
            }
        }
        
        public static string SoftwareConfiguration {
            get {
                return ResourceManager.GetString("SoftwareConfiguration", resourceCulture);
            }
        }
        
        public static string SrNumberTemplate {
            get {
                return ResourceManager.GetString("SrNumberTemplate", resourceCulture);
            }
        }
        
        public static string startTracingWatchList {
            get {
                return ResourceManager.GetString("startTracingWatchList", resourceCulture);
            }
        }
        
        public static string StepCounterToolTip {
            get {
                return ResourceManager.GetString("StepCounterToolTip", resourceCulture);
            }
        }
        
        public static string StepWithColon {
            get {
                return ResourceManager.GetString("StepWithColon", resourceCulture);
            }
        }
        
        public static string StringEndChar {
            get {
                return ResourceManager.GetString("StringEndChar", resourceCulture);
            }
        }
        
        public static string StructuredTextLanguage {
            get {
                return ResourceManager.GetString("StructuredTextLanguage", resourceCulture);
            }
        }
        
        public static string SuppliedAmpsHeader {
            get {
                return ResourceManager.GetString("SuppliedAmpsHeader", resourceCulture);
            }
        }
        
        public static string Symbol {
            get {
                return ResourceManager.GetString("Symbol", resourceCulture);
            }
        }
        
        public static string SymbolAlreadyExistingError {
            get {
                return ResourceManager.GetString("SymbolAlreadyExistingError", resourceCulture);
            }
        }
        
        public static string t1NTCAssistant {
            get {
                return ResourceManager.GetString("t1NTCAssistant", resourceCulture);
            }
        }
        
        public static string t2NTCAssistant {
            get {
                return ResourceManager.GetString("t2NTCAssistant", resourceCulture);
            }
        }
        
        public static string tabAt {
            get {
                return ResourceManager.GetString("tabAt", resourceCulture);
            }
        }
        
        public static string tabCommands {
            get {
                return ResourceManager.GetString("tabCommands", resourceCulture);
            }
        }
        
        public static string tabGeneral {
            get {
                return ResourceManager.GetString("tabGeneral", resourceCulture);
            }
        }
        
        public static string tabInput {
            get {
                return ResourceManager.GetString("tabInput", resourceCulture);
            }
        }
        
        public static string tableLineMoveDown {
            get {
                return ResourceManager.GetString("tableLineMoveDown", resourceCulture);
            }
        }
        
        public static string tableLineMoveUp {
            get {
                return ResourceManager.GetString("tableLineMoveUp", resourceCulture);
            }
        }
        
        public static string tabMessages {
            get {
                return ResourceManager.GetString("tabMessages", resourceCulture);
            }
        }
        
        public static string tabOutput {
            get {
                return ResourceManager.GetString("tabOutput", resourceCulture);
            }
        }
        
        public static string tabPhoneNumbers {
            get {
                return ResourceManager.GetString("tabPhoneNumbers", resourceCulture);
            }
        }
        
        public static string tabPid {
            get {
                return ResourceManager.GetString("tabPid", resourceCulture);
            }
        }
        
        public static string tbkNoSuggestion {
            get {
                return ResourceManager.GetString("tbkNoSuggestion", resourceCulture);
            }
        }
        
        public static string templatesContextMenuCopyRung {
            get {
                return ResourceManager.GetString("templatesContextMenuCopyRung", resourceCulture);
            }
        }
        
        public static string TemplateTypeBarGraph {
            get {
                return ResourceManager.GetString("TemplateTypeBarGraph", resourceCulture);
            }
        }
        
        public static string TemplateTypeControlTableMono {
            get {
                return ResourceManager.GetString("TemplateTypeControlTableMono", resourceCulture);
            }
        }
        
        public static string TemplateTypeCtrlTable {
            get {
                return ResourceManager.GetString("TemplateTypeCtrlTable", resourceCulture);
            }
        }
        
        public static string TemplateTypeDoubleBarGraph {
            get {
                return ResourceManager.GetString("TemplateTypeDoubleBarGraph", resourceCulture);
            }
        }
        
        public static string TemplateTypeEmptyPage {
            get {
                return ResourceManager.GetString("TemplateTypeEmptyPage", resourceCulture);
            }
        }
        
        public static string TemplateTypeEmptyTemplate {
            get {
                return ResourceManager.GetString("TemplateTypeEmptyTemplate", resourceCulture);
            }
        }
        
        public static string TemplateTypeMenu {
            get {
                return ResourceManager.GetString("TemplateTypeMenu", resourceCulture);
            }
        }
        
        public static string TemplateTypeMonitor {
            get {
                return ResourceManager.GetString("TemplateTypeMonitor", resourceCulture);
            }
        }
        
        public static string TemplateTypeVuMeter {
            get {
                return ResourceManager.GetString("TemplateTypeVuMeter", resourceCulture);
            }
        }
        
        public static string TempVariableName {
            get {
                return ResourceManager.GetString("TempVariableName", resourceCulture);
            }
        }
        
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        public static string TextOff {
            get {
                return ResourceManager.GetString("TextOff", resourceCulture);
            }
        }
        
        public static string TextOn {
            get {
                return ResourceManager.GetString("TextOn", resourceCulture);
            }
        }
        
        public static string TextOnWithColon {
            get {
                return ResourceManager.GetString("TextOnWithColon", resourceCulture);
            }
        }
        
        public static string Thickness {
            get {
                return ResourceManager.GetString("Thickness", resourceCulture);
            }
        }
        
        public static string thresholdAlreadyUsed {
            get {
                return ResourceManager.GetString("thresholdAlreadyUsed", resourceCulture);
            }
        }
        
        public static string TimeBase10Sec {
            get {
                return ResourceManager.GetString("TimeBase10Sec", resourceCulture);
            }
        }
        
        public static string TimeBase1Sec {
            get {
                return ResourceManager.GetString("TimeBase1Sec", resourceCulture);
            }
        }
        
        public static string TimeBase20Sec {
            get {
                return ResourceManager.GetString("TimeBase20Sec", resourceCulture);
            }
        }
        
        public static string TimeBase5Sec {
            get {
                return ResourceManager.GetString("TimeBase5Sec", resourceCulture);
            }
        }
        
        public static string timeBaseWatchList {
            get {
                return ResourceManager.GetString("timeBaseWatchList", resourceCulture);
            }
        }
        
        public static string TimeFormat {
            get {
                return ResourceManager.GetString("TimeFormat", resourceCulture);
            }
        }
        
        public static string TimeFormat_H12M {
            get {
                return ResourceManager.GetString("TimeFormat_H12M", resourceCulture);
            }
        }
        
        public static string TimeFormat_H12MS {
            get {
                return ResourceManager.GetString("TimeFormat_H12MS", resourceCulture);
            }
        }
        
        public static string TimeFormat_H24M {
            get {
                return ResourceManager.GetString("TimeFormat_H24M", resourceCulture);
            }
        }
        
        public static string TimeFormat_H24MS {
            get {
                return ResourceManager.GetString("TimeFormat_H24MS", resourceCulture);
            }
        }
        
        public static string TimeFormat_N_A {
            get {
                return ResourceManager.GetString("TimeFormat_N_A", resourceCulture);
            }
        }
        
        public static string TimerToolTip {
            get {
                return ResourceManager.GetString("TimerToolTip", resourceCulture);
            }
        }
        
        public static string TitleAppSuperiorToCatalog {
            get {
                return ResourceManager.GetString("TitleAppSuperiorToCatalog", resourceCulture);
            }
        }
        
        public static string TitleBackupAvailable {
            get {
                return ResourceManager.GetString("TitleBackupAvailable", resourceCulture);
            }
        }
        
        public static string titleCompilationFailed {
            get {
                return ResourceManager.GetString("titleCompilationFailed", resourceCulture);
            }
        }
        
        public static string titleConfHwError {
            get {
                return ResourceManager.GetString("titleConfHwError", resourceCulture);
            }
        }
        
        public static string titleDeviceDescription {
            get {
                return ResourceManager.GetString("titleDeviceDescription", resourceCulture);
            }
        }
        
        public static string titleMTGraphicalView {
            get {
                return ResourceManager.GetString("titleMTGraphicalView", resourceCulture);
            }
        }
        
        public static string titleMTStepsDefinition {
            get {
                return ResourceManager.GetString("titleMTStepsDefinition", resourceCulture);
            }
        }
        
        public static string TitlePcIdenticalToPlc {
            get {
                return ResourceManager.GetString("TitlePcIdenticalToPlc", resourceCulture);
            }
        }
        
        public static string TitlePcIdenticalToPlcButFlash {
            get {
                return ResourceManager.GetString("TitlePcIdenticalToPlcButFlash", resourceCulture);
            }
        }
        
        public static string titlePLCApplicationNotFullySynchronized {
            get {
                return ResourceManager.GetString("titlePLCApplicationNotFullySynchronized", resourceCulture);
            }
        }
        
        public static string titlePLCApplicationNotSynchronized {
            get {
                return ResourceManager.GetString("titlePLCApplicationNotSynchronized", resourceCulture);
            }
        }
        
        public static string titlePlcEmpty {
            get {
                return ResourceManager.GetString("titlePlcEmpty", resourceCulture);
            }
        }
        
        public static string titleStringHelper {
            get {
                return ResourceManager.GetString("titleStringHelper", resourceCulture);
            }
        }
        
        public static string titleUploadForbiddenExternalApp {
            get {
                return ResourceManager.GetString("titleUploadForbiddenExternalApp", resourceCulture);
            }
        }
        
        public static string tlpBackupCsv {
            get {
                return ResourceManager.GetString("tlpBackupCsv", resourceCulture);
            }
        }
        
        public static string tlpDeltaModeCsv {
            get {
                return ResourceManager.GetString("tlpDeltaModeCsv", resourceCulture);
            }
        }
        
        public static string tlpExportDirectoryCsv {
            get {
                return ResourceManager.GetString("tlpExportDirectoryCsv", resourceCulture);
            }
        }
        
        public static string tlpExportFileCsv {
            get {
                return ResourceManager.GetString("tlpExportFileCsv", resourceCulture);
            }
        }
        
        public static string tlpFullModeCsv {
            get {
                return ResourceManager.GetString("tlpFullModeCsv", resourceCulture);
            }
        }
        
        public static string tlpImportFilePathCsv {
            get {
                return ResourceManager.GetString("tlpImportFilePathCsv", resourceCulture);
            }
        }
        
        public static string tltCurrentProjectNotSavedCsv {
            get {
                return ResourceManager.GetString("tltCurrentProjectNotSavedCsv", resourceCulture);
            }
        }
        
        public static string tMaxNTCAssistant {
            get {
                return ResourceManager.GetString("tMaxNTCAssistant", resourceCulture);
            }
        }
        
        public static string TMH2GDBmissingTitleInf3 {
            get {
                return ResourceManager.GetString("TMH2GDBmissingTitleInf3", resourceCulture);
            }
        }
        
        public static string tMinNTCAssistant {
            get {
                return ResourceManager.GetString("tMinNTCAssistant", resourceCulture);
            }
        }
        
        public static string tooltipAbortTriggerPto {
            get {
                return ResourceManager.GetString("tooltipAbortTriggerPto", resourceCulture);
            }
        }
        
        public static string ToolTipAcc {
            get {
                return ResourceManager.GetString("ToolTipAcc", resourceCulture);
            }
        }
        
        public static string tooltipAddRung {
            get {
                return ResourceManager.GetString("tooltipAddRung", resourceCulture);
            }
        }
        
        public static string tooltipAmerican_DirectCoil {
            get {
                return ResourceManager.GetString("tooltipAmerican_DirectCoil", resourceCulture);
            }
        }
        
        public static string tooltipAmerican_FallingEdgeContact {
            get {
                return ResourceManager.GetString("tooltipAmerican_FallingEdgeContact", resourceCulture);
            }
        }
        
        public static string tooltipAmerican_Jump {
            get {
                return ResourceManager.GetString("tooltipAmerican_Jump", resourceCulture);
            }
        }
        
        public static string tooltipAmerican_NormallyCloseContact {
            get {
                return ResourceManager.GetString("tooltipAmerican_NormallyCloseContact", resourceCulture);
            }
        }
        
        public static string tooltipAmerican_NormallyOpenContact {
            get {
                return ResourceManager.GetString("tooltipAmerican_NormallyOpenContact", resourceCulture);
            }
        }
        
        public static string tooltipAmerican_Return {
            get {
                return ResourceManager.GetString("tooltipAmerican_Return", resourceCulture);
            }
        }
        
        public static string tooltipAmerican_RisingEdgeContact {
            get {
                return ResourceManager.GetString("tooltipAmerican_RisingEdgeContact", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_ApplicationInstruction {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_ApplicationInstruction", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_CloseBranch {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_CloseBranch", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_CloseContact {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_CloseContact", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_DeleteFreeDrawing {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_DeleteFreeDrawing", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_DeleteHorizontalLine {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_DeleteHorizontalLine", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_DeleteVerticalLine {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_DeleteVerticalLine", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_DrawHorizontalLine {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_DrawHorizontalLine", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_DrawVerticalLine {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_DrawVerticalLine", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_FallingPulseOpenBranch {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_FallingPulseOpenBranch", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_FallingPulseOpenContact {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_FallingPulseOpenContact", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_FreeDrawing {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_FreeDrawing", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_OpenBranch {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_OpenBranch", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_OpenContact {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_OpenContact", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_ReverseOperationResult {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_ReverseOperationResult", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_RisingPulseOpenBranch {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_RisingPulseOpenBranch", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet1_RisingPulseOpenContact {
            get {
                return ResourceManager.GetString("tooltipAsianSet1_RisingPulseOpenContact", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_ConnectionLineMode {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_ConnectionLineMode", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_DeleteLineMode {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_DeleteLineMode", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewCloseCoil {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewCloseCoil", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewCloseContact {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewCloseContact", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewCloseContactOr {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewCloseContactOr", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewCoil {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewCoil", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewContact {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewContact", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewContactOr {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewContactOr", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewFunctionBlock {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewFunctionBlock", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewHorizontalLine {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewHorizontalLine", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewInstruction {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewInstruction", resourceCulture);
            }
        }
        
        public static string tooltipAsianSet2_NewVerticalLine {
            get {
                return ResourceManager.GetString("tooltipAsianSet2_NewVerticalLine", resourceCulture);
            }
        }
        
        public static string tooltipBranchingModeOff {
            get {
                return ResourceManager.GetString("tooltipBranchingModeOff", resourceCulture);
            }
        }
        
        public static string tooltipBranchingModeOn {
            get {
                return ResourceManager.GetString("tooltipBranchingModeOn", resourceCulture);
            }
        }
        
        public static string tooltipCannotEditGrafcet {
            get {
                return ResourceManager.GetString("tooltipCannotEditGrafcet", resourceCulture);
            }
        }
        
        public static string tooltipCoil {
            get {
                return ResourceManager.GetString("tooltipCoil", resourceCulture);
            }
        }
        
        public static string tooltipCollapseRung {
            get {
                return ResourceManager.GetString("tooltipCollapseRung", resourceCulture);
            }
        }
        
        public static string tooltipCom {
            get {
                return ResourceManager.GetString("tooltipCom", resourceCulture);
            }
        }
        
        public static string ToolTipComment {
            get {
                return ResourceManager.GetString("ToolTipComment", resourceCulture);
            }
        }
        
        public static string tooltipComparison {
            get {
                return ResourceManager.GetString("tooltipComparison", resourceCulture);
            }
        }
        
        public static string ToolTipConfiguration {
            get {
                return ResourceManager.GetString("ToolTipConfiguration", resourceCulture);
            }
        }
        
        public static string ToolTipConfigured {
            get {
                return ResourceManager.GetString("ToolTipConfigured", resourceCulture);
            }
        }
        
        public static string ToolTipConfPreset {
            get {
                return ResourceManager.GetString("ToolTipConfPreset", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenActivation {
            get {
                return ResourceManager.GetString("ToolTipConfScreenActivation", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenAddress {
            get {
                return ResourceManager.GetString("ToolTipConfScreenAddress", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenB {
            get {
                return ResourceManager.GetString("ToolTipConfScreenB", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenBUnits {
            get {
                return ResourceManager.GetString("ToolTipConfScreenBUnits", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenConfiguration {
            get {
                return ResourceManager.GetString("ToolTipConfScreenConfiguration", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenDeactivation {
            get {
                return ResourceManager.GetString("ToolTipConfScreenDeactivation", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenFallBackValue {
            get {
                return ResourceManager.GetString("ToolTipConfScreenFallBackValue", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenFilter {
            get {
                return ResourceManager.GetString("ToolTipConfScreenFilter", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenFiltering {
            get {
                return ResourceManager.GetString("ToolTipConfScreenFiltering", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenFilterUnits {
            get {
                return ResourceManager.GetString("ToolTipConfScreenFilterUnits", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenLatch {
            get {
                return ResourceManager.GetString("ToolTipConfScreenLatch", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenMax {
            get {
                return ResourceManager.GetString("ToolTipConfScreenMax", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenMin {
            get {
                return ResourceManager.GetString("ToolTipConfScreenMin", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenNetworkAddress {
            get {
                return ResourceManager.GetString("ToolTipConfScreenNetworkAddress", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenPriority {
            get {
                return ResourceManager.GetString("ToolTipConfScreenPriority", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenR {
            get {
                return ResourceManager.GetString("ToolTipConfScreenR", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenReactivation {
            get {
                return ResourceManager.GetString("ToolTipConfScreenReactivation", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenRUnits {
            get {
                return ResourceManager.GetString("ToolTipConfScreenRUnits", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenRunStop {
            get {
                return ResourceManager.GetString("ToolTipConfScreenRunStop", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenSampling {
            get {
                return ResourceManager.GetString("ToolTipConfScreenSampling", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenScope {
            get {
                return ResourceManager.GetString("ToolTipConfScreenScope", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenSelectedType {
            get {
                return ResourceManager.GetString("ToolTipConfScreenSelectedType", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenSrNumber {
            get {
                return ResourceManager.GetString("ToolTipConfScreenSrNumber", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenStatus {
            get {
                return ResourceManager.GetString("ToolTipConfScreenStatus", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenT {
            get {
                return ResourceManager.GetString("ToolTipConfScreenT", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenTUnits {
            get {
                return ResourceManager.GetString("ToolTipConfScreenTUnits", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenType {
            get {
                return ResourceManager.GetString("ToolTipConfScreenType", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenUnits {
            get {
                return ResourceManager.GetString("ToolTipConfScreenUnits", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenUsed {
            get {
                return ResourceManager.GetString("ToolTipConfScreenUsed", resourceCulture);
            }
        }
        
        public static string ToolTipConfScreenUsedBy {
            get {
                return ResourceManager.GetString("ToolTipConfScreenUsedBy", resourceCulture);
            }
        }
        
        public static string ToolTipConfUsed {
            get {
                return ResourceManager.GetString("ToolTipConfUsed", resourceCulture);
            }
        }
        
        public static string tooltipContact {
            get {
                return ResourceManager.GetString("tooltipContact", resourceCulture);
            }
        }
        
        public static string tooltipConversionIlToLadder {
            get {
                return ResourceManager.GetString("tooltipConversionIlToLadder", resourceCulture);
            }
        }
        
        public static string tooltipConversionLadderToIl {
            get {
                return ResourceManager.GetString("tooltipConversionLadderToIl", resourceCulture);
            }
        }
        
        public static string tooltipCounter {
            get {
                return ResourceManager.GetString("tooltipCounter", resourceCulture);
            }
        }
        
        public static string tooltipCreateRung {
            get {
                return ResourceManager.GetString("tooltipCreateRung", resourceCulture);
            }
        }
        
        public static string ToolTipCurrent {
            get {
                return ResourceManager.GetString("ToolTipCurrent", resourceCulture);
            }
        }
        
        public static string TooltipCutUdfbInstanceRestriction {
            get {
                return ResourceManager.GetString("TooltipCutUdfbInstanceRestriction", resourceCulture);
            }
        }
        
        public static string tooltipDataLogging {
            get {
                return ResourceManager.GetString("tooltipDataLogging", resourceCulture);
            }
        }
        
        public static string ToolTipDec {
            get {
                return ResourceManager.GetString("ToolTipDec", resourceCulture);
            }
        }
        
        public static string ToolTipDelay {
            get {
                return ResourceManager.GetString("ToolTipDelay", resourceCulture);
            }
        }
        
        public static string tooltipDeleteRung {
            get {
                return ResourceManager.GetString("tooltipDeleteRung", resourceCulture);
            }
        }
        
        public static string TooltipDeleteUdfbInstanceRestriction {
            get {
                return ResourceManager.GetString("TooltipDeleteUdfbInstanceRestriction", resourceCulture);
            }
        }
        
        public static string ToolTipDistance {
            get {
                return ResourceManager.GetString("ToolTipDistance", resourceCulture);
            }
        }
        
        public static string ToolTipDone {
            get {
                return ResourceManager.GetString("ToolTipDone", resourceCulture);
            }
        }
        
        public static string ToolTipDoubleWord {
            get {
                return ResourceManager.GetString("ToolTipDoubleWord", resourceCulture);
            }
        }
        
        public static string tooltipDrawWire {
            get {
                return ResourceManager.GetString("tooltipDrawWire", resourceCulture);
            }
        }
        
        public static string tooltipDrive {
            get {
                return ResourceManager.GetString("tooltipDrive", resourceCulture);
            }
        }
        
        public static string tooltipDrum {
            get {
                return ResourceManager.GetString("tooltipDrum", resourceCulture);
            }
        }
        
        public static string ToolTipDutyCycle {
            get {
                return ResourceManager.GetString("ToolTipDutyCycle", resourceCulture);
            }
        }
        
        public static string tooltipEnd {
            get {
                return ResourceManager.GetString("tooltipEnd", resourceCulture);
            }
        }
        
        public static string tooltipEndCn {
            get {
                return ResourceManager.GetString("tooltipEndCn", resourceCulture);
            }
        }
        
        public static string ToolTipEquUsed {
            get {
                return ResourceManager.GetString("ToolTipEquUsed", resourceCulture);
            }
        }
        
        public static string tooltipEraseWire {
            get {
                return ResourceManager.GetString("tooltipEraseWire", resourceCulture);
            }
        }
        
        public static string tooltipEthernetIpAvailableFL32AndHigher {
            get {
                return ResourceManager.GetString("tooltipEthernetIpAvailableFL32AndHigher", resourceCulture);
            }
        }
        
        public static string tooltipEuropeanSet_Assignment {
            get {
                return ResourceManager.GetString("tooltipEuropeanSet_Assignment", resourceCulture);
            }
        }
        
        public static string tooltipEuropeanSet_CloseBranch {
            get {
                return ResourceManager.GetString("tooltipEuropeanSet_CloseBranch", resourceCulture);
            }
        }
        
        public static string tooltipEuropeanSet_NormallyCloseContact {
            get {
                return ResourceManager.GetString("tooltipEuropeanSet_NormallyCloseContact", resourceCulture);
            }
        }
        
        public static string tooltipEuropeanSet_NormallyOpenContact {
            get {
                return ResourceManager.GetString("tooltipEuropeanSet_NormallyOpenContact", resourceCulture);
            }
        }
    }
}
