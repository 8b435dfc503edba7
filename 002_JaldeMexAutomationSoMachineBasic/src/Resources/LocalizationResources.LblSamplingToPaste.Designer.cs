namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    
    
    public partial class LocalizationResources {
        
        public static string lblSamplingPeriodUnit {
            get {
                return ResourceManager.GetString("lblSamplingPeriodUnit", resourceCulture);
            }
        }
        
        public static string lblSaveSettingsPermanently {
            get {
                return ResourceManager.GetString("lblSaveSettingsPermanently", resourceCulture);
            }
        }
        
        public static string lblScanMode {
            get {
                return ResourceManager.GetString("lblScanMode", resourceCulture);
            }
        }
        
        public static string lblScanModePeriod {
            get {
                return ResourceManager.GetString("lblScanModePeriod", resourceCulture);
            }
        }
        
        public static string lblScheduleBlocks {
            get {
                return ResourceManager.GetString("lblScheduleBlocks", resourceCulture);
            }
        }
        
        public static string lblSelectFirmwareFile {
            get {
                return ResourceManager.GetString("lblSelectFirmwareFile", resourceCulture);
            }
        }
        
        public static string lblSendRecvMsgBasic {
            get {
                return ResourceManager.GetString("lblSendRecvMsgBasic", resourceCulture);
            }
        }
        
        public static string lblSendRecvMsgSMS {
            get {
                return ResourceManager.GetString("lblSendRecvMsgSMS", resourceCulture);
            }
        }
        
        public static string lblSerialLine {
            get {
                return ResourceManager.GetString("lblSerialLine", resourceCulture);
            }
        }
        
        public static string lblSetpoint {
            get {
                return ResourceManager.GetString("lblSetpoint", resourceCulture);
            }
        }
        
        public static string lblSetPositionPto {
            get {
                return ResourceManager.GetString("lblSetPositionPto", resourceCulture);
            }
        }
        
        public static string lblShiftBitRegisters {
            get {
                return ResourceManager.GetString("lblShiftBitRegisters", resourceCulture);
            }
        }
        
        public static string lblSimulator {
            get {
                return ResourceManager.GetString("lblSimulator", resourceCulture);
            }
        }
        
        public static string lblSize {
            get {
                return ResourceManager.GetString("lblSize", resourceCulture);
            }
        }
        
        public static string lblSMSAssistant {
            get {
                return ResourceManager.GetString("lblSMSAssistant", resourceCulture);
            }
        }
        
        public static string lblSourceFile {
            get {
                return ResourceManager.GetString("lblSourceFile", resourceCulture);
            }
        }
        
        public static string lblSRNumber {
            get {
                return ResourceManager.GetString("lblSRNumber", resourceCulture);
            }
        }
        
        public static string lblStartController {
            get {
                return ResourceManager.GetString("lblStartController", resourceCulture);
            }
        }
        
        public static string lblStartingMode {
            get {
                return ResourceManager.GetString("lblStartingMode", resourceCulture);
            }
        }
        
        public static string lblStartup {
            get {
                return ResourceManager.GetString("lblStartup", resourceCulture);
            }
        }
        
        public static string lblStatus {
            get {
                return ResourceManager.GetString("lblStatus", resourceCulture);
            }
        }
        
        public static string lblStatusAlarm {
            get {
                return ResourceManager.GetString("lblStatusAlarm", resourceCulture);
            }
        }
        
        public static string lblStep {
            get {
                return ResourceManager.GetString("lblStep", resourceCulture);
            }
        }
        
        public static string lblStepCounters {
            get {
                return ResourceManager.GetString("lblStepCounters", resourceCulture);
            }
        }
        
        public static string lblStepNumber {
            get {
                return ResourceManager.GetString("lblStepNumber", resourceCulture);
            }
        }
        
        public static string lblStopController {
            get {
                return ResourceManager.GetString("lblStopController", resourceCulture);
            }
        }
        
        public static string lblStopPto {
            get {
                return ResourceManager.GetString("lblStopPto", resourceCulture);
            }
        }
        
        public static string lblStringHelperRangeFrom {
            get {
                return ResourceManager.GetString("lblStringHelperRangeFrom", resourceCulture);
            }
        }
        
        public static string lblStringHelperRangeTo {
            get {
                return ResourceManager.GetString("lblStringHelperRangeTo", resourceCulture);
            }
        }
        
        public static string lblStringHelperReplaceUsed {
            get {
                return ResourceManager.GetString("lblStringHelperReplaceUsed", resourceCulture);
            }
        }
        
        public static string lblStringHelperWrite {
            get {
                return ResourceManager.GetString("lblStringHelperWrite", resourceCulture);
            }
        }
        
        public static string lblSubnetMask {
            get {
                return ResourceManager.GetString("lblSubnetMask", resourceCulture);
            }
        }
        
        public static string lblSubroutine {
            get {
                return ResourceManager.GetString("lblSubroutine", resourceCulture);
            }
        }
        
        public static string lblSupervisor {
            get {
                return ResourceManager.GetString("lblSupervisor", resourceCulture);
            }
        }
        
        public static string lblSystemBits {
            get {
                return ResourceManager.GetString("lblSystemBits", resourceCulture);
            }
        }
        
        public static string lblSystemWords {
            get {
                return ResourceManager.GetString("lblSystemWords", resourceCulture);
            }
        }
        
        public static string lblTableView {
            get {
                return ResourceManager.GetString("lblTableView", resourceCulture);
            }
        }
        
        public static string lblTH {
            get {
                return ResourceManager.GetString("lblTH", resourceCulture);
            }
        }
        
        public static string lblTH0 {
            get {
                return ResourceManager.GetString("lblTH0", resourceCulture);
            }
        }
        
        public static string lblTH1 {
            get {
                return ResourceManager.GetString("lblTH1", resourceCulture);
            }
        }
        
        public static string lblThresholdS0 {
            get {
                return ResourceManager.GetString("lblThresholdS0", resourceCulture);
            }
        }
        
        public static string lblThresholdS1 {
            get {
                return ResourceManager.GetString("lblThresholdS1", resourceCulture);
            }
        }
        
        public static string lblTime {
            get {
                return ResourceManager.GetString("lblTime", resourceCulture);
            }
        }
        
        public static string lblTimeBase {
            get {
                return ResourceManager.GetString("lblTimeBase", resourceCulture);
            }
        }
        
        public static string lblTimers {
            get {
                return ResourceManager.GetString("lblTimers", resourceCulture);
            }
        }
        
        public static string lblTimeWindow {
            get {
                return ResourceManager.GetString("lblTimeWindow", resourceCulture);
            }
        }
        
        public static string lblToPc {
            get {
                return ResourceManager.GetString("lblToPc", resourceCulture);
            }
        }
        
        public static string lblToSdCard {
            get {
                return ResourceManager.GetString("lblToSdCard", resourceCulture);
            }
        }
        
        public static string lblToStep {
            get {
                return ResourceManager.GetString("lblToStep", resourceCulture);
            }
        }
        
        public static string lblTouchProbePto {
            get {
                return ResourceManager.GetString("lblTouchProbePto", resourceCulture);
            }
        }
        
        public static string lblTransferFromController {
            get {
                return ResourceManager.GetString("lblTransferFromController", resourceCulture);
            }
        }
        
        public static string lblTransfertRate {
            get {
                return ResourceManager.GetString("lblTransfertRate", resourceCulture);
            }
        }
        
        public static string lblTrigger {
            get {
                return ResourceManager.GetString("lblTrigger", resourceCulture);
            }
        }
        
        public static string lblTriggerEvent {
            get {
                return ResourceManager.GetString("lblTriggerEvent", resourceCulture);
            }
        }
        
        public static string lblTypeOfHSC {
            get {
                return ResourceManager.GetString("lblTypeOfHSC", resourceCulture);
            }
        }
        
        public static string lblTypeOfPulseGenerator {
            get {
                return ResourceManager.GetString("lblTypeOfPulseGenerator", resourceCulture);
            }
        }
        
        public static string lblUnitId {
            get {
                return ResourceManager.GetString("lblUnitId", resourceCulture);
            }
        }
        
        public static string lblUnlockUdf {
            get {
                return ResourceManager.GetString("lblUnlockUdf", resourceCulture);
            }
        }
        
        public static string lblUpdate {
            get {
                return ResourceManager.GetString("lblUpdate", resourceCulture);
            }
        }
        
        public static string lblUploadAllowed {
            get {
                return ResourceManager.GetString("lblUploadAllowed", resourceCulture);
            }
        }
        
        public static string lblUploadMntLevelIssue2 {
            get {
                return ResourceManager.GetString("lblUploadMntLevelIssue2", resourceCulture);
            }
        }
        
        public static string lblUploadNotAllowed {
            get {
                return ResourceManager.GetString("lblUploadNotAllowed", resourceCulture);
            }
        }
        
        public static string lblUploadProtection {
            get {
                return ResourceManager.GetString("lblUploadProtection", resourceCulture);
            }
        }
        
        public static string lblUploadProtectionBlank {
            get {
                return ResourceManager.GetString("lblUploadProtectionBlank", resourceCulture);
            }
        }
        
        public static string lblUploadProtectionBlankFuture {
            get {
                return ResourceManager.GetString("lblUploadProtectionBlankFuture", resourceCulture);
            }
        }
        
        public static string lblUploadProtectionDisabled {
            get {
                return ResourceManager.GetString("lblUploadProtectionDisabled", resourceCulture);
            }
        }
        
        public static string lblUploadProtectionPassword {
            get {
                return ResourceManager.GetString("lblUploadProtectionPassword", resourceCulture);
            }
        }
        
        public static string lblUseAs {
            get {
                return ResourceManager.GetString("lblUseAs", resourceCulture);
            }
        }
        
        public static string lblUsed {
            get {
                return ResourceManager.GetString("lblUsed", resourceCulture);
            }
        }
        
        public static string lblValue {
            get {
                return ResourceManager.GetString("lblValue", resourceCulture);
            }
        }
        
        public static string lblViewAndDownload {
            get {
                return ResourceManager.GetString("lblViewAndDownload", resourceCulture);
            }
        }
        
        public static string lblViewLayout {
            get {
                return ResourceManager.GetString("lblViewLayout", resourceCulture);
            }
        }
        
        public static string lblWarningParametersLost {
            get {
                return ResourceManager.GetString("lblWarningParametersLost", resourceCulture);
            }
        }
        
        public static string lblWatchdog {
            get {
                return ResourceManager.GetString("lblWatchdog", resourceCulture);
            }
        }
        
        public static string lblWatchdogPeriod {
            get {
                return ResourceManager.GetString("lblWatchdogPeriod", resourceCulture);
            }
        }
        
        public static string lblWordAddress {
            get {
                return ResourceManager.GetString("lblWordAddress", resourceCulture);
            }
        }
        
        public static string lblWriteParameterPto {
            get {
                return ResourceManager.GetString("lblWriteParameterPto", resourceCulture);
            }
        }
        
        public static string lblWriteReadVarBasic {
            get {
                return ResourceManager.GetString("lblWriteReadVarBasic", resourceCulture);
            }
        }
        
        public static string lblWriteVarBasic {
            get {
                return ResourceManager.GetString("lblWriteVarBasic", resourceCulture);
            }
        }
        
        public static string lblWrongPassword {
            get {
                return ResourceManager.GetString("lblWrongPassword", resourceCulture);
            }
        }
        
        public static string lblYes {
            get {
                return ResourceManager.GetString("lblYes", resourceCulture);
            }
        }
        
        public static string lblZoomIn {
            get {
                return ResourceManager.GetString("lblZoomIn", resourceCulture);
            }
        }
        
        public static string lblZoomOut {
            get {
                return ResourceManager.GetString("lblZoomOut", resourceCulture);
            }
        }
        
        public static string Left {
            get {
                return ResourceManager.GetString("Left", resourceCulture);
            }
        }
        
        public static string libraryHeader {
            get {
                return ResourceManager.GetString("libraryHeader", resourceCulture);
            }
        }
        
        public static string LocalDevicesTitle {
            get {
                return ResourceManager.GetString("LocalDevicesTitle", resourceCulture);
            }
        }
        
        public static string LogicSyncState {
            get {
                return ResourceManager.GetString("LogicSyncState", resourceCulture);
            }
        }
        
        public static string LoopCondInTransitionRung {
            get {
                return ResourceManager.GetString("LoopCondInTransitionRung", resourceCulture);
            }
        }
        
        public static string loopsTooltip {
            get {
                return ResourceManager.GetString("loopsTooltip", resourceCulture);
            }
        }
        
        public static string LowCostRungLoading {
            get {
                return ResourceManager.GetString("LowCostRungLoading", resourceCulture);
            }
        }
        
        public static string MainControllerHeader {
            get {
                return ResourceManager.GetString("MainControllerHeader", resourceCulture);
            }
        }
        
        public static string Max {
            get {
                return ResourceManager.GetString("Max", resourceCulture);
            }
        }
        
        public static string MaxNumberGrafcetStepsReached {
            get {
                return ResourceManager.GetString("MaxNumberGrafcetStepsReached", resourceCulture);
            }
        }
        
        public static string MaxWithColon {
            get {
                return ResourceManager.GetString("MaxWithColon", resourceCulture);
            }
        }
        
        public static string MbsEnabled {
            get {
                return ResourceManager.GetString("MbsEnabled", resourceCulture);
            }
        }
        
        public static string MbsProtocolDisabled {
            get {
                return ResourceManager.GetString("MbsProtocolDisabled", resourceCulture);
            }
        }
        
        public static string McAbortTriggerPtoTooltip {
            get {
                return ResourceManager.GetString("McAbortTriggerPtoTooltip", resourceCulture);
            }
        }
        
        public static string McHaltPtoTooltip {
            get {
                return ResourceManager.GetString("McHaltPtoTooltip", resourceCulture);
            }
        }
        
        public static string McHomePtoTooltip {
            get {
                return ResourceManager.GetString("McHomePtoTooltip", resourceCulture);
            }
        }
        
        public static string mcJogAtvToolTip {
            get {
                return ResourceManager.GetString("mcJogAtvToolTip", resourceCulture);
            }
        }
        
        public static string McMotionTaskPtoTooltip {
            get {
                return ResourceManager.GetString("McMotionTaskPtoTooltip", resourceCulture);
            }
        }
        
        public static string McMoveAbsolutePtoTooltip {
            get {
                return ResourceManager.GetString("McMoveAbsolutePtoTooltip", resourceCulture);
            }
        }
        
        public static string McMoveRelativePtoTooltip {
            get {
                return ResourceManager.GetString("McMoveRelativePtoTooltip", resourceCulture);
            }
        }
        
        public static string mcMoveVelAtvToolTip {
            get {
                return ResourceManager.GetString("mcMoveVelAtvToolTip", resourceCulture);
            }
        }
        
        public static string McMoveVelocityPtoTooltip {
            get {
                return ResourceManager.GetString("McMoveVelocityPtoTooltip", resourceCulture);
            }
        }
        
        public static string mcPowerAtvToolTip {
            get {
                return ResourceManager.GetString("mcPowerAtvToolTip", resourceCulture);
            }
        }
        
        public static string McPowerPtoTooltip {
            get {
                return ResourceManager.GetString("McPowerPtoTooltip", resourceCulture);
            }
        }
        
        public static string McReadActualPositionPtoTooltip {
            get {
                return ResourceManager.GetString("McReadActualPositionPtoTooltip", resourceCulture);
            }
        }
        
        public static string McReadActualVelocityPtoTooltip {
            get {
                return ResourceManager.GetString("McReadActualVelocityPtoTooltip", resourceCulture);
            }
        }
        
        public static string McReadAxisErrorPtoTooltip {
            get {
                return ResourceManager.GetString("McReadAxisErrorPtoTooltip", resourceCulture);
            }
        }
        
        public static string mcReadMotionStateAtvToolTip {
            get {
                return ResourceManager.GetString("mcReadMotionStateAtvToolTip", resourceCulture);
            }
        }
        
        public static string McReadMotionStatePtoTooltip {
            get {
                return ResourceManager.GetString("McReadMotionStatePtoTooltip", resourceCulture);
            }
        }
        
        public static string McReadParameterPtoTooltip {
            get {
                return ResourceManager.GetString("McReadParameterPtoTooltip", resourceCulture);
            }
        }
        
        public static string mcReadStatusAtvToolTip {
            get {
                return ResourceManager.GetString("mcReadStatusAtvToolTip", resourceCulture);
            }
        }
        
        public static string McReadStsPtoTooltip {
            get {
                return ResourceManager.GetString("McReadStsPtoTooltip", resourceCulture);
            }
        }
        
        public static string mcResetAtvToolTip {
            get {
                return ResourceManager.GetString("mcResetAtvToolTip", resourceCulture);
            }
        }
        
        public static string McResetPtoTooltip {
            get {
                return ResourceManager.GetString("McResetPtoTooltip", resourceCulture);
            }
        }
        
        public static string McSetPositionPtoTooltip {
            get {
                return ResourceManager.GetString("McSetPositionPtoTooltip", resourceCulture);
            }
        }
        
        public static string mcStopAtvToolTip {
            get {
                return ResourceManager.GetString("mcStopAtvToolTip", resourceCulture);
            }
        }
        
        public static string McStopPtoTooltip {
            get {
                return ResourceManager.GetString("McStopPtoTooltip", resourceCulture);
            }
        }
        
        public static string McTouchProbePtoTooltip {
            get {
                return ResourceManager.GetString("McTouchProbePtoTooltip", resourceCulture);
            }
        }
        
        public static string McWriteParameterPtoTooltip {
            get {
                return ResourceManager.GetString("McWriteParameterPtoTooltip", resourceCulture);
            }
        }
        
        public static string MemoryBitVariable {
            get {
                return ResourceManager.GetString("MemoryBitVariable", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionDataMemAvail {
            get {
                return ResourceManager.GetString("MemoryConsumptionDataMemAvail", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionDisplay {
            get {
                return ResourceManager.GetString("MemoryConsumptionDisplay", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionErrorsOrNeedCompilation {
            get {
                return ResourceManager.GetString("MemoryConsumptionErrorsOrNeedCompilation", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionFastMemory {
            get {
                return ResourceManager.GetString("MemoryConsumptionFastMemory", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionFastProgramData {
            get {
                return ResourceManager.GetString("MemoryConsumptionFastProgramData", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionFastSystemData {
            get {
                return ResourceManager.GetString("MemoryConsumptionFastSystemData", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionLines {
            get {
                return ResourceManager.GetString("MemoryConsumptionLines", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionMainMemory {
            get {
                return ResourceManager.GetString("MemoryConsumptionMainMemory", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionMetadata {
            get {
                return ResourceManager.GetString("MemoryConsumptionMetadata", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionMetadataAvailable {
            get {
                return ResourceManager.GetString("MemoryConsumptionMetadataAvailable", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionMetadataToolTip {
            get {
                return ResourceManager.GetString("MemoryConsumptionMetadataToolTip", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionMetadataUsed {
            get {
                return ResourceManager.GetString("MemoryConsumptionMetadataUsed", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionNotUpToDate {
            get {
                return ResourceManager.GetString("MemoryConsumptionNotUpToDate", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionNumberLines {
            get {
                return ResourceManager.GetString("MemoryConsumptionNumberLines", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionNumberLinesAvailable {
            get {
                return ResourceManager.GetString("MemoryConsumptionNumberLinesAvailable", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionNumberLinesUsed {
            get {
                return ResourceManager.GetString("MemoryConsumptionNumberLinesUsed", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionObjectsConfiguration {
            get {
                return ResourceManager.GetString("MemoryConsumptionObjectsConfiguration", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionProgramData {
            get {
                return ResourceManager.GetString("MemoryConsumptionProgramData", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionSimpleObjects {
            get {
                return ResourceManager.GetString("MemoryConsumptionSimpleObjects", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionSimpleObjectsToolTip {
            get {
                return ResourceManager.GetString("MemoryConsumptionSimpleObjectsToolTip", resourceCulture);
            }
        }
        
        public static string MemoryConsumptionUnit {
            get {
                return ResourceManager.GetString("MemoryConsumptionUnit", resourceCulture);
            }
        }
        
        public static string MemoryType {
            get {
                return ResourceManager.GetString("MemoryType", resourceCulture);
            }
        }
        
        public static string MemoryType_AO_STD_KW {
            get {
                return ResourceManager.GetString("MemoryType_AO_STD_KW", resourceCulture);
            }
        }
        
        public static string MemoryType_AO_STD_M {
            get {
                return ResourceManager.GetString("MemoryType_AO_STD_M", resourceCulture);
            }
        }
        
        public static string MemoryType_AO_STD_MD {
            get {
                return ResourceManager.GetString("MemoryType_AO_STD_MD", resourceCulture);
            }
        }
        
        public static string MemoryType_AO_STD_MW {
            get {
                return ResourceManager.GetString("MemoryType_AO_STD_MW", resourceCulture);
            }
        }
        
        public static string MemoryType_AO_STD_S {
            get {
                return ResourceManager.GetString("MemoryType_AO_STD_S", resourceCulture);
            }
        }
        
        public static string MemoryType_AO_STD_SW {
            get {
                return ResourceManager.GetString("MemoryType_AO_STD_SW", resourceCulture);
            }
        }
        
        public static string MemoryVariable {
            get {
                return ResourceManager.GetString("MemoryVariable", resourceCulture);
            }
        }
        
        public static string menuFREQGEN {
            get {
                return ResourceManager.GetString("menuFREQGEN", resourceCulture);
            }
        }
        
        public static string menuItemCrossRef {
            get {
                return ResourceManager.GetString("menuItemCrossRef", resourceCulture);
            }
        }
        
        public static string menuItemNumeric {
            get {
                return ResourceManager.GetString("menuItemNumeric", resourceCulture);
            }
        }
        
        public static string menuItemTextual {
            get {
                return ResourceManager.GetString("menuItemTextual", resourceCulture);
            }
        }
        
        public static string menuPLS {
            get {
                return ResourceManager.GetString("menuPLS", resourceCulture);
            }
        }
        
        public static string MessageMaintainModeNotApplied {
            get {
                return ResourceManager.GetString("MessageMaintainModeNotApplied", resourceCulture);
            }
        }
        
        public static string MessageToolTip {
            get {
                return ResourceManager.GetString("MessageToolTip", resourceCulture);
            }
        }
        
        public static string Min {
            get {
                return ResourceManager.GetString("Min", resourceCulture);
            }
        }
        
        public static string MinutesHeaderToolTip {
            get {
                return ResourceManager.GetString("MinutesHeaderToolTip", resourceCulture);
            }
        }
        
        public static string MinWithColon {
            get {
                return ResourceManager.GetString("MinWithColon", resourceCulture);
            }
        }
        
        public static string mnuExport {
            get {
                return ResourceManager.GetString("mnuExport", resourceCulture);
            }
        }
        
        public static string mnuExportToXls {
            get {
                return ResourceManager.GetString("mnuExportToXls", resourceCulture);
            }
        }
        
        public static string mnuExportToXml {
            get {
                return ResourceManager.GetString("mnuExportToXml", resourceCulture);
            }
        }
        
        public static string mnuImport {
            get {
                return ResourceManager.GetString("mnuImport", resourceCulture);
            }
        }
        
        public static string mnuImportFromXls {
            get {
                return ResourceManager.GetString("mnuImportFromXls", resourceCulture);
            }
        }
        
        public static string mnuImportFromXml {
            get {
                return ResourceManager.GetString("mnuImportFromXml", resourceCulture);
            }
        }
        
        public static string modbusConfigurationPredefined {
            get {
                return ResourceManager.GetString("modbusConfigurationPredefined", resourceCulture);
            }
        }
        
        public static string ModifyModemConfigurationTooltip {
            get {
                return ResourceManager.GetString("ModifyModemConfigurationTooltip", resourceCulture);
            }
        }
        
        public static string ModulationPulseToolTip {
            get {
                return ResourceManager.GetString("ModulationPulseToolTip", resourceCulture);
            }
        }
        
        public static string Module {
            get {
                return ResourceManager.GetString("Module", resourceCulture);
            }
        }
        
        public static string ModuleReferenced {
            get {
                return ResourceManager.GetString("ModuleReferenced", resourceCulture);
            }
        }
        
        public static string ModulesTabItemHeader {
            get {
                return ResourceManager.GetString("ModulesTabItemHeader", resourceCulture);
            }
        }
        
        public static string MonitoredVariableWithColon {
            get {
                return ResourceManager.GetString("MonitoredVariableWithColon", resourceCulture);
            }
        }
        
        public static string MonitorVariable {
            get {
                return ResourceManager.GetString("MonitorVariable", resourceCulture);
            }
        }
        
        public static string MonthHeaderToolTip {
            get {
                return ResourceManager.GetString("MonthHeaderToolTip", resourceCulture);
            }
        }
        
        public static string MotionStepNext_BlendingPrevious {
            get {
                return ResourceManager.GetString("MotionStepNext_BlendingPrevious", resourceCulture);
            }
        }
        
        public static string MotionStepNext_Delay {
            get {
                return ResourceManager.GetString("MotionStepNext_Delay", resourceCulture);
            }
        }
        
        public static string MotionStepNext_Done {
            get {
                return ResourceManager.GetString("MotionStepNext_Done", resourceCulture);
            }
        }
        
        public static string MotionStepNext_Done_2 {
            get {
                return ResourceManager.GetString("MotionStepNext_Done_2", resourceCulture);
            }
        }
        
        public static string MotionStepNext_ProbeInputEvent {
            get {
                return ResourceManager.GetString("MotionStepNext_ProbeInputEvent", resourceCulture);
            }
        }
        
        public static string MotionStepNext_SwEvent {
            get {
                return ResourceManager.GetString("MotionStepNext_SwEvent", resourceCulture);
            }
        }
        
        public static string MotionStepType_Halt {
            get {
                return ResourceManager.GetString("MotionStepType_Halt", resourceCulture);
            }
        }
        
        public static string MotionStepType_MoveAbsolute {
            get {
                return ResourceManager.GetString("MotionStepType_MoveAbsolute", resourceCulture);
            }
        }
        
        public static string MotionStepType_MoveRelative {
            get {
                return ResourceManager.GetString("MotionStepType_MoveRelative", resourceCulture);
            }
        }
        
        public static string MotionStepType_MoveVelocity {
            get {
                return ResourceManager.GetString("MotionStepType_MoveVelocity", resourceCulture);
            }
        }
        
        public static string MotionStepType_None {
            get {
                return ResourceManager.GetString("MotionStepType_None", resourceCulture);
            }
        }
        
        public static string MotionStepType_SetPosition {
            get {
                return ResourceManager.GetString("MotionStepType_SetPosition", resourceCulture);
            }
        }
        
        public static string motionTaskTableAxisXTitle {
            get {
                return ResourceManager.GetString("motionTaskTableAxisXTitle", resourceCulture);
            }
        }
        
        public static string motionTaskTableAxisYTitle {
            get {
                return ResourceManager.GetString("motionTaskTableAxisYTitle", resourceCulture);
            }
        }
        
        public static string No {
            get {
                return ResourceManager.GetString("No", resourceCulture);
            }
        }
        
        public static string None {
            get {
                return ResourceManager.GetString("None", resourceCulture);
            }
        }
        
        public static string NoProtocolEnabled {
            get {
                return ResourceManager.GetString("NoProtocolEnabled", resourceCulture);
            }
        }
        
        public static string NoSelectedDevice {
            get {
                return ResourceManager.GetString("NoSelectedDevice", resourceCulture);
            }
        }
        
        public static string NotAllowedOnline {
            get {
                return ResourceManager.GetString("NotAllowedOnline", resourceCulture);
            }
        }
        
        public static string NotifyUpgradeApplicationToDownloadApplicationProtectedMsg {
            get {
                return ResourceManager.GetString("NotifyUpgradeApplicationToDownloadApplicationProtectedMsg", resourceCulture);
            }
        }
        
        public static string NotifyUpgradeFirmwareToDownloadApplicationProtectedMessage {
            get {
                return ResourceManager.GetString("NotifyUpgradeFirmwareToDownloadApplicationProtectedMessage", resourceCulture);
            }
        }
        
        public static string NotPresentLabel {
            get {
                return ResourceManager.GetString("NotPresentLabel", resourceCulture);
            }
        }
        
        public static string numberOfAllocatedGrafcetSteps {
            get {
                return ResourceManager.GetString("numberOfAllocatedGrafcetSteps", resourceCulture);
            }
        }
        
        public static string numberOfAvailableGrafcetSteps {
            get {
                return ResourceManager.GetString("numberOfAvailableGrafcetSteps", resourceCulture);
            }
        }
        
        public static string numberOfUsedGrafcetSteps {
            get {
                return ResourceManager.GetString("numberOfUsedGrafcetSteps", resourceCulture);
            }
        }
        
        public static string Object {
            get {
                return ResourceManager.GetString("Object", resourceCulture);
            }
        }
        
        public static string objectCountLbl {
            get {
                return ResourceManager.GetString("objectCountLbl", resourceCulture);
            }
        }
        
        public static string ObsoleteConfAssistantTitle {
            get {
                return ResourceManager.GetString("ObsoleteConfAssistantTitle", resourceCulture);
            }
        }
        
        public static string ohmNTCAssistant {
            get {
                return ResourceManager.GetString("ohmNTCAssistant", resourceCulture);
            }
        }
        
        public static string OnlineModifErrorDefaultMessage {
            get {
                return ResourceManager.GetString("OnlineModifErrorDefaultMessage", resourceCulture);
            }
        }
        
        public static string OnlineModifErrorMessage {
            get {
                return ResourceManager.GetString("OnlineModifErrorMessage", resourceCulture);
            }
        }
        
        public static string OnlineModifErrorTitle {
            get {
                return ResourceManager.GetString("OnlineModifErrorTitle", resourceCulture);
            }
        }
        
        public static string OperatingApplication {
            get {
                return ResourceManager.GetString("OperatingApplication", resourceCulture);
            }
        }
        
        public static string OptionsTitle {
            get {
                return ResourceManager.GetString("OptionsTitle", resourceCulture);
            }
        }
        
        public static string OSControllerTitle {
            get {
                return ResourceManager.GetString("OSControllerTitle", resourceCulture);
            }
        }
        
        public static string OtherLadderItemsHeader {
            get {
                return ResourceManager.GetString("OtherLadderItemsHeader", resourceCulture);
            }
        }
        
        public static string OutOfBoundsWatchlistErrorTooltip {
            get {
                return ResourceManager.GetString("OutOfBoundsWatchlistErrorTooltip", resourceCulture);
            }
        }
        
        public static string OutputAlreadyUsed {
            get {
                return ResourceManager.GetString("OutputAlreadyUsed", resourceCulture);
            }
        }
        
        public static string PageParameter {
            get {
                return ResourceManager.GetString("PageParameter", resourceCulture);
            }
        }
        
        public static string PageTitle {
            get {
                return ResourceManager.GetString("PageTitle", resourceCulture);
            }
        }
        
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        public static string Paste {
            get {
                return ResourceManager.GetString("Paste", resourceCulture);
            }
        }
        
        public static string PasteAsNewDevice {
            get {
                return ResourceManager.GetString("PasteAsNewDevice", resourceCulture);
            }
        }
        
        public static string PasteFunctionBlockConfiguration {
            get {
                return ResourceManager.GetString("PasteFunctionBlockConfiguration", resourceCulture);
            }
        }
        
        public static string PasteHardwareConfigurationMenuItem {
            get {
                return ResourceManager.GetString("PasteHardwareConfigurationMenuItem", resourceCulture);
            }
        }
        
        public static string PasteImpossibleTooMuchRisingFalling {
            get {
                return ResourceManager.GetString("PasteImpossibleTooMuchRisingFalling", resourceCulture);
            }
        }
    }
}
