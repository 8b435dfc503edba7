namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    public partial class LocalizationResources {

        public static string DriveAxisErrorIdGroundShortCircuit {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdGroundShortCircuit", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdHighFlowError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdHighFlowError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdHighLevelError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdHighLevelError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdHMIComInterruption {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdHMIComInterruption", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdIGBTdesaturation {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdIGBTdesaturation", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdIGBTOverheating {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdIGBTOverheating", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdIGBTShortCircuit {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdIGBTShortCircuit", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdImpedantShortCircuit {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdImpedantShortCircuit", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdIncorrectConfiguration {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdIncorrectConfiguration", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInletPressureError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInletPressureError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInputContactor {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInputContactor", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInputOverheating {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInputOverheating", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInputPhaseLoss {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInputPhaseLoss", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError0 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError0", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError1 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError1", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError10 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError10", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError11 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError11", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError12 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError12", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError13 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError13", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError14 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError14", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError15 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError15", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError16 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError16", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError17 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError17", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError19 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError19", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError2 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError2", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError20 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError20", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError21 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError21", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError22 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError22", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError23 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError23", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError25 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError25", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError27 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError27", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError28 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError28", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError29 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError29", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError3 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError3", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError30 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError30", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError31 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError31", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError32 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError32", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError4 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError4", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError6 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError6", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError7 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError7", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError8 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError8", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalError9 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalError9", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInternalLinkError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInternalLinkError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdInvalidConfiguration {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdInvalidConfiguration", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdLeadPumpError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdLeadPumpError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdLI6eqPTCprobe {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdLI6eqPTCprobe", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdLoadSlipping {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdLoadSlipping", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdLowLevelError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdLowLevelError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMainsFreqOutOfRange {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMainsFreqOutOfRange", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdModbusComInterruption {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdModbusComInterruption", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMonitorCircuitAError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMonitorCircuitAError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMonitorCircuitBError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMonitorCircuitBError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMonitorCircuitCError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMonitorCircuitCError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMonitorCircuitDError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMonitorCircuitDError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMotorBearingAError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMotorBearingAError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMotorBearingBError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMotorBearingBError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMotorOverload {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMotorOverload", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMotorOverspeed {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMotorOverspeed", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMotorShortCircuit {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMotorShortCircuit", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMotorShortCircuit2 {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMotorShortCircuit2", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMotorStallError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMotorStallError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMotorWindingAError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMotorWindingAError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMotorWindingBError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMotorWindingBError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMSDeviceError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMSDeviceError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdMultiDriveLinkError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdMultiDriveLinkError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdNoError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdNoError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdOutPressureHigh {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdOutPressureHigh", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdOutPressureLow {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdOutPressureLow", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdOutputContactorOpened {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdOutputContactorOpened", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdOutputContactorStuck {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdOutputContactorStuck", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdOutputPhaseLoss {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdOutputPhaseLoss", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdOvercurrent {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdOvercurrent", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdPCComInterruption {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdPCComInterruption", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdPIDFeedbackError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdPIDFeedbackError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdPowerRemoval {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdPowerRemoval", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdPrechargeCapacitor {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdPrechargeCapacitor", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdPresettingsTransferError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdPresettingsTransferError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdProcessOverload {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdProcessOverload", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdProcessUnderload {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdProcessUnderload", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdProgramLoadingError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdProgramLoadingError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdProgramRunningError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdProgramRunningError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdPTC1Probe {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdPTC1Probe", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdPTC2Overheat {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdPTC2Overheat", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdPTC2Probe {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdPTC2Probe", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdPTCFault {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdPTCFault", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdPumpCycleStartError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdPumpCycleStartError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdPumpLowFlowError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdPumpLowFlowError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdSafetyFunctionError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdSafetyFunctionError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdSingleOutputPhaseLoss {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdSingleOutputPhaseLoss", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdSupplyMainsOvervoltage {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdSupplyMainsOvervoltage", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdSupplyMainsUnderV {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdSupplyMainsUnderV", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdThyrSoftCharge {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdThyrSoftCharge", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdTorqueLimitationError {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdTorqueLimitationError", resourceCulture);
            }
        }
        public static string DriveAxisErrorIdTorquetimeout {
            get {
                return ResourceManager.GetString("DriveAxisErrorIdTorquetimeout", resourceCulture);
            }
        }
        public static string DriveAxisNone {
            get {
                return ResourceManager.GetString("DriveAxisNone", resourceCulture);
            }
        }
        public static string DriveErrorIdAtvNotRunError {
            get {
                return ResourceManager.GetString("DriveErrorIdAtvNotRunError", resourceCulture);
            }
        }
        public static string DriveErrorIdAtvOnFaultState {
            get {
                return ResourceManager.GetString("DriveErrorIdAtvOnFaultState", resourceCulture);
            }
        }
        public static string DriveErrorIdInternalError {
            get {
                return ResourceManager.GetString("DriveErrorIdInternalError", resourceCulture);
            }
        }
        public static string DriveErrorIdInvalidAtvStateError {
            get {
                return ResourceManager.GetString("DriveErrorIdInvalidAtvStateError", resourceCulture);
            }
        }
        public static string DriveErrorIdInvalidAxisRefError {
            get {
                return ResourceManager.GetString("DriveErrorIdInvalidAxisRefError", resourceCulture);
            }
        }
        public static string DriveErrorIdIoScannerError {
            get {
                return ResourceManager.GetString("DriveErrorIdIoScannerError", resourceCulture);
            }
        }
        public static string DriveErrorIdNoError {
            get {
                return ResourceManager.GetString("DriveErrorIdNoError", resourceCulture);
            }
        }
        public static string DriveErrorIdResetError {
            get {
                return ResourceManager.GetString("DriveErrorIdResetError", resourceCulture);
            }
        }
        public static string DriveErrorIdStopActiveError {
            get {
                return ResourceManager.GetString("DriveErrorIdStopActiveError", resourceCulture);
            }
        }
        public static string DriveErrorIdTimeoutError {
            get {
                return ResourceManager.GetString("DriveErrorIdTimeoutError", resourceCulture);
            }
        }
        public static string DrumToolTip {
            get {
                return ResourceManager.GetString("DrumToolTip", resourceCulture);
            }
        }
        public static string DuplicateSlaveAddress {
            get {
                return ResourceManager.GetString("DuplicateSlaveAddress", resourceCulture);
            }
        }
        public static string EipEnabled {
            get {
                return ResourceManager.GetString("EipEnabled", resourceCulture);
            }
        }
        public static string EipProtocolDisabled {
            get {
                return ResourceManager.GetString("EipProtocolDisabled", resourceCulture);
            }
        }
        public static string elseMenu {
            get {
                return ResourceManager.GetString("elseMenu", resourceCulture);
            }
        }
        public static string elseTooltip {
            get {
                return ResourceManager.GetString("elseTooltip", resourceCulture);
            }
        }
        public static string enableTcpIoScanner {
            get {
                return ResourceManager.GetString("enableTcpIoScanner", resourceCulture);
            }
        }
        public static string endForMenu {
            get {
                return ResourceManager.GetString("endForMenu", resourceCulture);
            }
        }
        public static string endForTooltip {
            get {
                return ResourceManager.GetString("endForTooltip", resourceCulture);
            }
        }
        public static string endIfMenu {
            get {
                return ResourceManager.GetString("endIfMenu", resourceCulture);
            }
        }
        public static string endIfTooltip {
            get {
                return ResourceManager.GetString("endIfTooltip", resourceCulture);
            }
        }
        public static string enumCartridge1 {
            get {
                return ResourceManager.GetString("enumCartridge1", resourceCulture);
            }
        }
        public static string enumCartridge2 {
            get {
                return ResourceManager.GetString("enumCartridge2", resourceCulture);
            }
        }
        public static string enumFrequencyMeter {
            get {
                return ResourceManager.GetString("enumFrequencyMeter", resourceCulture);
            }
        }
        public static string enumHscTimeWindow100ms {
            get {
                return ResourceManager.GetString("enumHscTimeWindow100ms", resourceCulture);
            }
        }
        public static string enumHscTimeWindow1s {
            get {
                return ResourceManager.GetString("enumHscTimeWindow1s", resourceCulture);
            }
        }
        public static string enumIoScannerDrive {
            get {
                return ResourceManager.GetString("enumIoScannerDrive", resourceCulture);
            }
        }
        public static string enumIoScannerNoIoScanner {
            get {
                return ResourceManager.GetString("enumIoScannerNoIoScanner", resourceCulture);
            }
        }
        public static string enumIoScannerOther {
            get {
                return ResourceManager.GetString("enumIoScannerOther", resourceCulture);
            }
        }
        public static string enumMasterAddressing {
            get {
                return ResourceManager.GetString("enumMasterAddressing", resourceCulture);
            }
        }
        public static string enumPhysicalMediumRs232 {
            get {
                return ResourceManager.GetString("enumPhysicalMediumRs232", resourceCulture);
            }
        }
        public static string enumPhysicalMediumRs485 {
            get {
                return ResourceManager.GetString("enumPhysicalMediumRs485", resourceCulture);
            }
        }
        public static string enumPtoTypePTO {
            get {
                return ResourceManager.GetString("enumPtoTypePTO", resourceCulture);
            }
        }
        public static string enumSlaveAddressing {
            get {
                return ResourceManager.GetString("enumSlaveAddressing", resourceCulture);
            }
        }
        public static string enumTransmissionModeAscii {
            get {
                return ResourceManager.GetString("enumTransmissionModeAscii", resourceCulture);
            }
        }
        public static string enumTransmissionModeRtu {
            get {
                return ResourceManager.GetString("enumTransmissionModeRtu", resourceCulture);
            }
        }
        public static string EraseLine {
            get {
                return ResourceManager.GetString("EraseLine", resourceCulture);
            }
        }
        public static string EraseMetadataCheckBoxContent {
            get {
                return ResourceManager.GetString("EraseMetadataCheckBoxContent", resourceCulture);
            }
        }
        public static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        public static string errorBinaryValue {
            get {
                return ResourceManager.GetString("errorBinaryValue", resourceCulture);
            }
        }
        public static string errorHexaValue {
            get {
                return ResourceManager.GetString("errorHexaValue", resourceCulture);
            }
        }
        public static string errorValueOutOfrange {
            get {
                return ResourceManager.GetString("errorValueOutOfrange", resourceCulture);
            }
        }
        public static string EthernetConfiguration {
            get {
                return ResourceManager.GetString("EthernetConfiguration", resourceCulture);
            }
        }
        public static string EthernetDevicesTitle {
            get {
                return ResourceManager.GetString("EthernetDevicesTitle", resourceCulture);
            }
        }
        public static string Event {
            get {
                return ResourceManager.GetString("Event", resourceCulture);
            }
        }
        public static string Event_F1_Button {
            get {
                return ResourceManager.GetString("Event_F1_Button", resourceCulture);
            }
        }
        public static string Event_F2_Button {
            get {
                return ResourceManager.GetString("Event_F2_Button", resourceCulture);
            }
        }
        public static string Event_R1_Button {
            get {
                return ResourceManager.GetString("Event_R1_Button", resourceCulture);
            }
        }
        public static string Event_R2_Button {
            get {
                return ResourceManager.GetString("Event_R2_Button", resourceCulture);
            }
        }
        public static string Event_R3_Button {
            get {
                return ResourceManager.GetString("Event_R3_Button", resourceCulture);
            }
        }
        public static string Event_R4_Button {
            get {
                return ResourceManager.GetString("Event_R4_Button", resourceCulture);
            }
        }
        public static string EventType {
            get {
                return ResourceManager.GetString("EventType", resourceCulture);
            }
        }
        public static string EventTypeWithColon {
            get {
                return ResourceManager.GetString("EventTypeWithColon", resourceCulture);
            }
        }
        public static string ExcelExport {
            get {
                return ResourceManager.GetString("ExcelExport", resourceCulture);
            }
        }
        public static string ExcelFilesFilter {
            get {
                return ResourceManager.GetString("ExcelFilesFilter", resourceCulture);
            }
        }
        public static string ExcelNotInstalled {
            get {
                return ResourceManager.GetString("ExcelNotInstalled", resourceCulture);
            }
        }
        public static string ExportAnimationTablesTreeItem {
            get {
                return ResourceManager.GetString("ExportAnimationTablesTreeItem", resourceCulture);
            }
        }
        public static string ExportAnimationTableTreeItem {
            get {
                return ResourceManager.GetString("ExportAnimationTableTreeItem", resourceCulture);
            }
        }
        public static string exportConstantListHeader {
            get {
                return ResourceManager.GetString("exportConstantListHeader", resourceCulture);
            }
        }
        public static string ExportEventPousTreeItem {
            get {
                return ResourceManager.GetString("ExportEventPousTreeItem", resourceCulture);
            }
        }
        public static string ExportEventPouTreeItem {
            get {
                return ResourceManager.GetString("ExportEventPouTreeItem", resourceCulture);
            }
        }
        public static string ExportFastPouTreeItem {
            get {
                return ResourceManager.GetString("ExportFastPouTreeItem", resourceCulture);
            }
        }
        public static string ExportFreePousTreeItem {
            get {
                return ResourceManager.GetString("ExportFreePousTreeItem", resourceCulture);
            }
        }
        public static string ExportGrafcetPousTreeItem {
            get {
                return ResourceManager.GetString("ExportGrafcetPousTreeItem", resourceCulture);
            }
        }
        public static string ExportGrafcetPouTreeItem {
            get {
                return ResourceManager.GetString("ExportGrafcetPouTreeItem", resourceCulture);
            }
        }
        public static string exportOptionsCsvHeader {
            get {
                return ResourceManager.GetString("exportOptionsCsvHeader", resourceCulture);
            }
        }
        public static string ExportPousTreeItem {
            get {
                return ResourceManager.GetString("ExportPousTreeItem", resourceCulture);
            }
        }
        public static string ExportPouTreeItem {
            get {
                return ResourceManager.GetString("ExportPouTreeItem", resourceCulture);
            }
        }
        public static string exportSymbolListHeader {
            get {
                return ResourceManager.GetString("exportSymbolListHeader", resourceCulture);
            }
        }
        public static string ExportUserFunctionBlocksTreeItem {
            get {
                return ResourceManager.GetString("ExportUserFunctionBlocksTreeItem", resourceCulture);
            }
        }
        public static string ExportUserFunctionBlockTreeItem {
            get {
                return ResourceManager.GetString("ExportUserFunctionBlockTreeItem", resourceCulture);
            }
        }
        public static string ExportUserFunctionPousTreeItem {
            get {
                return ResourceManager.GetString("ExportUserFunctionPousTreeItem", resourceCulture);
            }
        }
        public static string ExportUserFunctionPouTreeItem {
            get {
                return ResourceManager.GetString("ExportUserFunctionPouTreeItem", resourceCulture);
            }
        }
        public static string ExtenderHeader {
            get {
                return ResourceManager.GetString("ExtenderHeader", resourceCulture);
            }
        }
        public static string FastCounter {
            get {
                return ResourceManager.GetString("FastCounter", resourceCulture);
            }
        }
        public static string FastCounterToolTip {
            get {
                return ResourceManager.GetString("FastCounterToolTip", resourceCulture);
            }
        }
        public static string FbComBufferToReceiveHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComBufferToReceiveHeaderToolTip", resourceCulture);
            }
        }
        public static string FBComBufferToSendHeaderToolTip {
            get {
                return ResourceManager.GetString("FBComBufferToSendHeaderToolTip", resourceCulture);
            }
        }
        public static string FbComFirstObjectHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComFirstObjectHeaderToolTip", resourceCulture);
            }
        }
        public static string FbComFirstReadObjectHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComFirstReadObjectHeaderToolTip", resourceCulture);
            }
        }
        public static string FbComFirstWriteObjectHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComFirstWriteObjectHeaderToolTip", resourceCulture);
            }
        }
        public static string FbComIndexDataHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComIndexDataHeaderToolTip", resourceCulture);
            }
        }
        public static string FbComIndexDataInHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComIndexDataInHeaderToolTip", resourceCulture);
            }
        }
        public static string FbComIndexDataOutHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComIndexDataOutHeaderToolTip", resourceCulture);
            }
        }
        public static string FBComLinkEthernetLink {
            get {
                return ResourceManager.GetString("FBComLinkEthernetLink", resourceCulture);
            }
        }
        public static string FbComLinkHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComLinkHeaderToolTip", resourceCulture);
            }
        }
        public static string FBComLinkSerialLine1 {
            get {
                return ResourceManager.GetString("FBComLinkSerialLine1", resourceCulture);
            }
        }
        public static string FBComLinkSerialLine2 {
            get {
                return ResourceManager.GetString("FBComLinkSerialLine2", resourceCulture);
            }
        }
        public static string FbComObjectTypeHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComObjectTypeHeaderToolTip", resourceCulture);
            }
        }
        public static string FbComObjectTypeHeaderToolTip2 {
            get {
                return ResourceManager.GetString("FbComObjectTypeHeaderToolTip2", resourceCulture);
            }
        }
        public static string FbComQuantityHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComQuantityHeaderToolTip", resourceCulture);
            }
        }
        public static string FBComQuantityToSendHeaderToolTip {
            get {
                return ResourceManager.GetString("FBComQuantityToSendHeaderToolTip", resourceCulture);
            }
        }
        public static string FbComReadQuantityHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComReadQuantityHeaderToolTip", resourceCulture);
            }
        }
        public static string FbComRemoteDeviceIdHeaderTool {
            get {
                return ResourceManager.GetString("FbComRemoteDeviceIdHeaderTool", resourceCulture);
            }
        }
        public static string FbComSizeReceiveBufferHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComSizeReceiveBufferHeaderToolTip", resourceCulture);
            }
        }
        public static string FbComTimeoutHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComTimeoutHeaderToolTip", resourceCulture);
            }
        }
        public static string FbComWriteQuantityHeaderToolTip {
            get {
                return ResourceManager.GetString("FbComWriteQuantityHeaderToolTip", resourceCulture);
            }
        }
        public static string FbReadVarObjectTypeI {
            get {
                return ResourceManager.GetString("FbReadVarObjectTypeI", resourceCulture);
            }
        }
    }
}
