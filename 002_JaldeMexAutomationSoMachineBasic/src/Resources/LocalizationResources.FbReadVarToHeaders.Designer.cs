namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    public partial class LocalizationResources {

        public static string FbReadVarObjectTypeIW {
            get {
                return ResourceManager.GetString("FbReadVarObjectTypeIW", resourceCulture);
            }
        }

        public static string FbReadVarObjectTypeMW {
            get {
                return ResourceManager.GetString("FbReadVarObjectTypeMW", resourceCulture);
            }
        }

        public static string FbReadVarObjectTypeQ {
            get {
                return ResourceManager.GetString("FbReadVarObjectTypeQ", resourceCulture);
            }
        }

        public static string FbWriteReadVarObjectTypeMW {
            get {
                return ResourceManager.GetString("FbWriteReadVarObjectTypeMW", resourceCulture);
            }
        }

        public static string FbWriteVarObjectTypeMW {
            get {
                return ResourceManager.GetString("FbWriteVarObjectTypeMW", resourceCulture);
            }
        }

        public static string FbWriteVarObjectTypeQ {
            get {
                return ResourceManager.GetString("FbWriteVarObjectTypeQ", resourceCulture);
            }
        }

        public static string FbWriteVarObjectTypeSingleCoil {
            get {
                return ResourceManager.GetString("FbWriteVarObjectTypeSingleCoil", resourceCulture);
            }
        }

        public static string FbWriteVarObjectTypeSingleHoldingReg {
            get {
                return ResourceManager.GetString("FbWriteVarObjectTypeSingleHoldingReg", resourceCulture);
            }
        }

        public static string FileAlreadyExistsReplaceQuestion {
            get {
                return ResourceManager.GetString("FileAlreadyExistsReplaceQuestion", resourceCulture);
            }
        }

        public static string FileAlreadyExistsReplaceQuestionParameter {
            get {
                return ResourceManager.GetString("FileAlreadyExistsReplaceQuestionParameter", resourceCulture);
            }
        }

        public static string FileConfigurationPropertyValue {
            get {
                return ResourceManager.GetString("FileConfigurationPropertyValue", resourceCulture);
            }
        }

        public static string FileIlCode {
            get {
                return ResourceManager.GetString("FileIlCode", resourceCulture);
            }
        }

        public static string FileNotFound {
            get {
                return ResourceManager.GetString("FileNotFound", resourceCulture);
            }
        }

        public static string FileOnlyElement {
            get {
                return ResourceManager.GetString("FileOnlyElement", resourceCulture);
            }
        }

        public static string FilterCsvFile {
            get {
                return ResourceManager.GetString("FilterCsvFile", resourceCulture);
            }
        }

        public static string FilterFirmwareFile {
            get {
                return ResourceManager.GetString("FilterFirmwareFile", resourceCulture);
            }
        }

        public static string FilteringValueUnit {
            get {
                return ResourceManager.GetString("FilteringValueUnit", resourceCulture);
            }
        }

        public static string FilterTxtFile {
            get {
                return ResourceManager.GetString("FilterTxtFile", resourceCulture);
            }
        }

        public static string FirmwareLabel {
            get {
                return ResourceManager.GetString("FirmwareLabel", resourceCulture);
            }
        }

        public static string FloatConstants {
            get {
                return ResourceManager.GetString("FloatConstants", resourceCulture);
            }
        }

        public static string FloatValueHeader {
            get {
                return ResourceManager.GetString("FloatValueHeader", resourceCulture);
            }
        }

        public static string FloatValueHeaderTooltip {
            get {
                return ResourceManager.GetString("FloatValueHeaderTooltip", resourceCulture);
            }
        }

        public static string ForAssistantEndValue {
            get {
                return ResourceManager.GetString("ForAssistantEndValue", resourceCulture);
            }
        }

        public static string ForAssistantIncrementation {
            get {
                return ResourceManager.GetString("ForAssistantIncrementation", resourceCulture);
            }
        }

        public static string ForAssistantLoopCounter {
            get {
                return ResourceManager.GetString("ForAssistantLoopCounter", resourceCulture);
            }
        }

        public static string ForAssistantSign {
            get {
                return ResourceManager.GetString("ForAssistantSign", resourceCulture);
            }
        }

        public static string ForAssistantStartValue {
            get {
                return ResourceManager.GetString("ForAssistantStartValue", resourceCulture);
            }
        }

        public static string ForAssistantTitle {
            get {
                return ResourceManager.GetString("ForAssistantTitle", resourceCulture);
            }
        }

        public static string Force0Tooltip {
            get {
                return ResourceManager.GetString("Force0Tooltip", resourceCulture);
            }
        }

        public static string Force1Tooltip {
            get {
                return ResourceManager.GetString("Force1Tooltip", resourceCulture);
            }
        }

        public static string ForceLabelInProgram {
            get {
                return ResourceManager.GetString("ForceLabelInProgram", resourceCulture);
            }
        }

        public static string FormatDate {
            get {
                return ResourceManager.GetString("FormatDate", resourceCulture);
            }
        }

        public static string FormatTime {
            get {
                return ResourceManager.GetString("FormatTime", resourceCulture);
            }
        }

        public static string forMenu {
            get {
                return ResourceManager.GetString("forMenu", resourceCulture);
            }
        }

        public static string formulaNTCAssistant {
            get {
                return ResourceManager.GetString("formulaNTCAssistant", resourceCulture);
            }
        }

        public static string forTooltip {
            get {
                return ResourceManager.GetString("forTooltip", resourceCulture);
            }
        }

        public static string FoundApplicationFunctionalLevel {
            get {
                return ResourceManager.GetString("FoundApplicationFunctionalLevel", resourceCulture);
            }
        }

        public static string FoundCompilatorMaxFunctionalLevel {
            get {
                return ResourceManager.GetString("FoundCompilatorMaxFunctionalLevel", resourceCulture);
            }
        }

        public static string FoundFirmwareFunctionalLevel {
            get {
                return ResourceManager.GetString("FoundFirmwareFunctionalLevel", resourceCulture);
            }
        }

        public static string FoundFunctionalLevelPart2 {
            get {
                return ResourceManager.GetString("FoundFunctionalLevelPart2", resourceCulture);
            }
        }

        public static string FoundFunctionalLevelPart21 {
            get {
                return ResourceManager.GetString("FoundFunctionalLevelPart21", resourceCulture);
            }
        }

        public static string FoundFunctionalLevelPart22 {
            get {
                return ResourceManager.GetString("FoundFunctionalLevelPart22", resourceCulture);
            }
        }

        public static string FoundLabel {
            get {
                return ResourceManager.GetString("FoundLabel", resourceCulture);
            }
        }

        public static string FoundPlcApplicationFunctionalLevel {
            get {
                return ResourceManager.GetString("FoundPlcApplicationFunctionalLevel", resourceCulture);
            }
        }

        public static string FrequencyGeneratorToolTip {
            get {
                return ResourceManager.GetString("FrequencyGeneratorToolTip", resourceCulture);
            }
        }

        public static string Function {
            get {
                return ResourceManager.GetString("Function", resourceCulture);
            }
        }

        public static string functionBlockDynamicPreset {
            get {
                return ResourceManager.GetString("functionBlockDynamicPreset", resourceCulture);
            }
        }

        public static string FunctionBlockHeader {
            get {
                return ResourceManager.GetString("FunctionBlockHeader", resourceCulture);
            }
        }

        public static string FunctionBlockHeaderTooltip {
            get {
                return ResourceManager.GetString("FunctionBlockHeaderTooltip", resourceCulture);
            }
        }

        public static string functionBlockPropertyAdjustable {
            get {
                return ResourceManager.GetString("functionBlockPropertyAdjustable", resourceCulture);
            }
        }

        public static string functionBlockPropertyDrumCurrentStep {
            get {
                return ResourceManager.GetString("functionBlockPropertyDrumCurrentStep", resourceCulture);
            }
        }

        public static string functionBlockPropertyDrumSteps {
            get {
                return ResourceManager.GetString("functionBlockPropertyDrumSteps", resourceCulture);
            }
        }

        public static string functionBlockPropertyFalseValue {
            get {
                return ResourceManager.GetString("functionBlockPropertyFalseValue", resourceCulture);
            }
        }

        public static string functionBlockPropertyFreqGenErrorId {
            get {
                return ResourceManager.GetString("functionBlockPropertyFreqGenErrorId", resourceCulture);
            }
        }

        public static string functionBlockPropertyFreqGenFrequency {
            get {
                return ResourceManager.GetString("functionBlockPropertyFreqGenFrequency", resourceCulture);
            }
        }

        public static string functionBlockPropertyHighSpeedCounterTH0 {
            get {
                return ResourceManager.GetString("functionBlockPropertyHighSpeedCounterTH0", resourceCulture);
            }
        }

        public static string functionBlockPropertyHighSpeedCounterTH1 {
            get {
                return ResourceManager.GetString("functionBlockPropertyHighSpeedCounterTH1", resourceCulture);
            }
        }

        public static string functionBlockPropertyMessagePortEthernet {
            get {
                return ResourceManager.GetString("functionBlockPropertyMessagePortEthernet", resourceCulture);
            }
        }

        public static string functionBlockPropertyMessagePortSerial1 {
            get {
                return ResourceManager.GetString("functionBlockPropertyMessagePortSerial1", resourceCulture);
            }
        }

        public static string functionBlockPropertyMessagePortSerial2 {
            get {
                return ResourceManager.GetString("functionBlockPropertyMessagePortSerial2", resourceCulture);
            }
        }

        public static string functionBlockPropertyPreset {
            get {
                return ResourceManager.GetString("functionBlockPropertyPreset", resourceCulture);
            }
        }

        public static string functionBlockPropertyPresetDoubleWord {
            get {
                return ResourceManager.GetString("functionBlockPropertyPresetDoubleWord", resourceCulture);
            }
        }

        public static string functionBlockPropertyPresetSingleWord {
            get {
                return ResourceManager.GetString("functionBlockPropertyPresetSingleWord", resourceCulture);
            }
        }

        public static string functionBlockPropertyStepCounterCurrentStep {
            get {
                return ResourceManager.GetString("functionBlockPropertyStepCounterCurrentStep", resourceCulture);
            }
        }

        public static string functionBlockPropertyTimeBase {
            get {
                return ResourceManager.GetString("functionBlockPropertyTimeBase", resourceCulture);
            }
        }

        public static string functionBlockPropertyTrueValue {
            get {
                return ResourceManager.GetString("functionBlockPropertyTrueValue", resourceCulture);
            }
        }

        public static string functionBlockPropertyType {
            get {
                return ResourceManager.GetString("functionBlockPropertyType", resourceCulture);
            }
        }

        public static string functionBlockRetentive {
            get {
                return ResourceManager.GetString("functionBlockRetentive", resourceCulture);
            }
        }

        public static string functionBlockRetentiveDynamicPreset {
            get {
                return ResourceManager.GetString("functionBlockRetentiveDynamicPreset", resourceCulture);
            }
        }

        public static string FunctionSelectionPropertyName {
            get {
                return ResourceManager.GetString("FunctionSelectionPropertyName", resourceCulture);
            }
        }

        public static string GotoAssistantTitle {
            get {
                return ResourceManager.GetString("GotoAssistantTitle", resourceCulture);
            }
        }

        public static string grafcetAddStep {
            get {
                return ResourceManager.GetString("grafcetAddStep", resourceCulture);
            }
        }

        public static string GrafcetEditorCannotDeleteColumnTooltip {
            get {
                return ResourceManager.GetString("GrafcetEditorCannotDeleteColumnTooltip", resourceCulture);
            }
        }

        public static string GrafcetEditorCannotDeleteRowTooltip {
            get {
                return ResourceManager.GetString("GrafcetEditorCannotDeleteRowTooltip", resourceCulture);
            }
        }

        public static string GrafcetEditorDeleteColumn {
            get {
                return ResourceManager.GetString("GrafcetEditorDeleteColumn", resourceCulture);
            }
        }

        public static string GrafcetEditorDeleteRow {
            get {
                return ResourceManager.GetString("GrafcetEditorDeleteRow", resourceCulture);
            }
        }

        public static string GrafcetEditorInsertColumn {
            get {
                return ResourceManager.GetString("GrafcetEditorInsertColumn", resourceCulture);
            }
        }

        public static string GrafcetEditorInsertRow {
            get {
                return ResourceManager.GetString("GrafcetEditorInsertRow", resourceCulture);
            }
        }

        public static string GrafcetEditorNoItemSelectedLbl {
            get {
                return ResourceManager.GetString("GrafcetEditorNoItemSelectedLbl", resourceCulture);
            }
        }

        public static string GrafcetLanguage {
            get {
                return ResourceManager.GetString("GrafcetLanguage", resourceCulture);
            }
        }

        public static string grafcetSetOrUnsetInitStep {
            get {
                return ResourceManager.GetString("grafcetSetOrUnsetInitStep", resourceCulture);
            }
        }

        public static string grafcetStepHintText {
            get {
                return ResourceManager.GetString("grafcetStepHintText", resourceCulture);
            }
        }

        public static string grafcetToolZoom {
            get {
                return ResourceManager.GetString("grafcetToolZoom", resourceCulture);
            }
        }

        public static string grafcetTransitionHintText {
            get {
                return ResourceManager.GetString("grafcetTransitionHintText", resourceCulture);
            }
        }

        public static string GrafcetWarningOperatorOverlaping {
            get {
                return ResourceManager.GetString("GrafcetWarningOperatorOverlaping", resourceCulture);
            }
        }

        public static string HardwareConfiguration {
            get {
                return ResourceManager.GetString("HardwareConfiguration", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeader {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeader", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderAnalogInputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderAnalogInputs", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderAnalogOutputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderAnalogOutputs", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderCpuBehavior {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderCpuBehavior", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderDevice {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderDevice", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderDiscretCpuInputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderDiscretCpuInputs", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderDiscretCpuOutputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderDiscretCpuOutputs", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderDiscretInputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderDiscretInputs", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderDiscretOutputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderDiscretOutputs", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderEthernetBase {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderEthernetBase", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderEthernetIp {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderEthernetIp", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderHighSpeedCounter {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderHighSpeedCounter", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderIoBus {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderIoBus", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderModbus {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderModbus", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderPulseGenerator {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderPulseGenerator", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderSerialLine {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderSerialLine", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderSerialLineProtocolAscii {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderSerialLineProtocolAscii", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderSerialLineProtocolDisplay {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderSerialLineProtocolDisplay", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderSerialLineProtocolIoScanner {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderSerialLineProtocolIoScanner", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderSerialLineProtocolModbus {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderSerialLineProtocolModbus", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderTM2ARI8HTAnalogInputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderTM2ARI8HTAnalogInputs", resourceCulture);
            }
        }

        public static string hardwareConfigurationHeaderTM3TI8TAnalogInputs {
            get {
                return ResourceManager.GetString("hardwareConfigurationHeaderTM3TI8TAnalogInputs", resourceCulture);
            }
        }

        public static string hdrGlobalHelp {
            get {
                return ResourceManager.GetString("hdrGlobalHelp", resourceCulture);
            }
        }

        public static string headerAcc {
            get {
                return ResourceManager.GetString("headerAcc", resourceCulture);
            }
        }

        public static string headerAccessType {
            get {
                return ResourceManager.GetString("headerAccessType", resourceCulture);
            }
        }

        public static string headerActivation {
            get {
                return ResourceManager.GetString("headerActivation", resourceCulture);
            }
        }

        public static string headerAddress {
            get {
                return ResourceManager.GetString("headerAddress", resourceCulture);
            }
        }

        public static string headerAdjustable {
            get {
                return ResourceManager.GetString("headerAdjustable", resourceCulture);
            }
        }

        public static string headerAscii {
            get {
                return ResourceManager.GetString("headerAscii", resourceCulture);
            }
        }

        public static string headerAssignDefaultSymbols {
            get {
                return ResourceManager.GetString("headerAssignDefaultSymbols", resourceCulture);
            }
        }

        public static string headerB {
            get {
                return ResourceManager.GetString("headerB", resourceCulture);
            }
        }

        public static string headerBase {
            get {
                return ResourceManager.GetString("headerBase", resourceCulture);
            }
        }

        public static string headerBinary {
            get {
                return ResourceManager.GetString("headerBinary", resourceCulture);
            }
        }

        public static string headerBoolDoubleWord {
            get {
                return ResourceManager.GetString("headerBoolDoubleWord", resourceCulture);
            }
        }

        public static string headerCapture {
            get {
                return ResourceManager.GetString("headerCapture", resourceCulture);
            }
        }

        public static string headerChannel {
            get {
                return ResourceManager.GetString("headerChannel", resourceCulture);
            }
        }

        public static string headerChannelId {
            get {
                return ResourceManager.GetString("headerChannelId", resourceCulture);
            }
        }

        public static string headerChannels {
            get {
                return ResourceManager.GetString("headerChannels", resourceCulture);
            }
        }

        public static string headerCodeCrossRef {
            get {
                return ResourceManager.GetString("headerCodeCrossRef", resourceCulture);
            }
        }

        public static string headerCodeWithSymbolCrossRef {
            get {
                return ResourceManager.GetString("headerCodeWithSymbolCrossRef", resourceCulture);
            }
        }

        public static string headerColumnImportReport {
            get {
                return ResourceManager.GetString("headerColumnImportReport", resourceCulture);
            }
        }

        public static string headerComment {
            get {
                return ResourceManager.GetString("headerComment", resourceCulture);
            }
        }

        public static string headerCommissioning {
            get {
                return ResourceManager.GetString("headerCommissioning", resourceCulture);
            }
        }

        public static string headerCommunicationParameter {
            get {
                return ResourceManager.GetString("headerCommunicationParameter", resourceCulture);
            }
        }

        public static string headerConfiguration {
            get {
                return ResourceManager.GetString("headerConfiguration", resourceCulture);
            }
        }

        public static string headerConfigured {
            get {
                return ResourceManager.GetString("headerConfigured", resourceCulture);
            }
        }

        public static string headerConnectedModem {
            get {
                return ResourceManager.GetString("headerConnectedModem", resourceCulture);
            }
        }

        public static string headerConnection {
            get {
                return ResourceManager.GetString("headerConnection", resourceCulture);
            }
        }

        public static string headerControllerState {
            get {
                return ResourceManager.GetString("headerControllerState", resourceCulture);
            }
        }

        public static string headerControllerTime {
            get {
                return ResourceManager.GetString("headerControllerTime", resourceCulture);
            }
        }

        public static string headerCrossRef {
            get {
                return ResourceManager.GetString("headerCrossRef", resourceCulture);
            }
        }

        public static string headerCurrent {
            get {
                return ResourceManager.GetString("headerCurrent", resourceCulture);
            }
        }

        public static string headerCustomAddress {
            get {
                return ResourceManager.GetString("headerCustomAddress", resourceCulture);
            }
        }

        public static string headerCustomComment {
            get {
                return ResourceManager.GetString("headerCustomComment", resourceCulture);
            }
        }

        public static string headerCustomSymbol {
            get {
                return ResourceManager.GetString("headerCustomSymbol", resourceCulture);
            }
        }

        public static string headerDeactivation {
            get {
                return ResourceManager.GetString("headerDeactivation", resourceCulture);
            }
        }

        public static string headerDec {
            get {
                return ResourceManager.GetString("headerDec", resourceCulture);
            }
        }

        public static string headerDecimal {
            get {
                return ResourceManager.GetString("headerDecimal", resourceCulture);
            }
        }

        public static string headerDedicatedOutput {
            get {
                return ResourceManager.GetString("headerDedicatedOutput", resourceCulture);
            }
        }

        public static string headerDelay {
            get {
                return ResourceManager.GetString("headerDelay", resourceCulture);
            }
        }

        public static string headerDeleteDefaultSymbols {
            get {
                return ResourceManager.GetString("headerDeleteDefaultSymbols", resourceCulture);
            }
        }

        public static string headerDeviceId {
            get {
                return ResourceManager.GetString("headerDeviceId", resourceCulture);
            }
        }

        public static string headerDeviceIndexToolTip {
            get {
                return ResourceManager.GetString("headerDeviceIndexToolTip", resourceCulture);
            }
        }

        public static string headerDeviceName {
            get {
                return ResourceManager.GetString("headerDeviceName", resourceCulture);
            }
        }

        public static string headerDeviceType {
            get {
                return ResourceManager.GetString("headerDeviceType", resourceCulture);
            }
        }

        public static string headerDIOFilter {
            get {
                return ResourceManager.GetString("headerDIOFilter", resourceCulture);
            }
        }

        public static string headerDIOLatch {
            get {
                return ResourceManager.GetString("headerDIOLatch", resourceCulture);
            }
        }

        public static string headerDisplayErrorScreen {
            get {
                return ResourceManager.GetString("headerDisplayErrorScreen", resourceCulture);
            }
        }

        public static string headerDisplayEventsProperties {
            get {
                return ResourceManager.GetString("headerDisplayEventsProperties", resourceCulture);
            }
        }

        public static string headerDisplayGeneralProperties {
            get {
                return ResourceManager.GetString("headerDisplayGeneralProperties", resourceCulture);
            }
        }

        public static string headerDisplayItemsProperties {
            get {
                return ResourceManager.GetString("headerDisplayItemsProperties", resourceCulture);
            }
        }

        public static string headerDisplayPageProperties {
            get {
                return ResourceManager.GetString("headerDisplayPageProperties", resourceCulture);
            }
        }

        public static string headerDissociateSymbol {
            get {
                return ResourceManager.GetString("headerDissociateSymbol", resourceCulture);
            }
        }

        public static string headerDistance {
            get {
                return ResourceManager.GetString("headerDistance", resourceCulture);
            }
        }

        public static string headerDone {
            get {
                return ResourceManager.GetString("headerDone", resourceCulture);
            }
        }

        public static string headerDutyCycle {
            get {
                return ResourceManager.GetString("headerDutyCycle", resourceCulture);
            }
        }

        public static string headerEndDay {
            get {
                return ResourceManager.GetString("headerEndDay", resourceCulture);
            }
        }

        public static string headerEndMonth {
            get {
                return ResourceManager.GetString("headerEndMonth", resourceCulture);
            }
        }

        public static string headerEndTime {
            get {
                return ResourceManager.GetString("headerEndTime", resourceCulture);
            }
        }

        public static string headerEquUsed {
            get {
                return ResourceManager.GetString("headerEquUsed", resourceCulture);
            }
        }

        public static string headerErrorHandling {
            get {
                return ResourceManager.GetString("headerErrorHandling", resourceCulture);
            }
        }

        public static string headerErrors {
            get {
                return ResourceManager.GetString("headerErrors", resourceCulture);
            }
        }

        public static string headerErrorScreen {
            get {
                return ResourceManager.GetString("headerErrorScreen", resourceCulture);
            }
        }

        public static string headerEthernetInformation {
            get {
                return ResourceManager.GetString("headerEthernetInformation", resourceCulture);
            }
        }

        public static string headerEvent {
            get {
                return ResourceManager.GetString("headerEvent", resourceCulture);
            }
        }

        public static string headerExportConstants {
            get {
                return ResourceManager.GetString("headerExportConstants", resourceCulture);
            }
        }

        public static string headerExportSymbols {
            get {
                return ResourceManager.GetString("headerExportSymbols", resourceCulture);
            }
        }

        public static string headerFallBackValue {
            get {
                return ResourceManager.GetString("headerFallBackValue", resourceCulture);
            }
        }

        public static string headerFBComBufferToRecv {
            get {
                return ResourceManager.GetString("headerFBComBufferToRecv", resourceCulture);
            }
        }

        public static string headerFBComBufferToSend {
            get {
                return ResourceManager.GetString("headerFBComBufferToSend", resourceCulture);
            }
        }

        public static string headerFBComFirstObj {
            get {
                return ResourceManager.GetString("headerFBComFirstObj", resourceCulture);
            }
        }

        public static string headerFBComFirstReadObj {
            get {
                return ResourceManager.GetString("headerFBComFirstReadObj", resourceCulture);
            }
        }

        public static string headerFBComFirstWriteObj {
            get {
                return ResourceManager.GetString("headerFBComFirstWriteObj", resourceCulture);
            }
        }

        public static string headerFBComId {
            get {
                return ResourceManager.GetString("headerFBComId", resourceCulture);
            }
        }

        public static string headerFBComIndex_Data {
            get {
                return ResourceManager.GetString("headerFBComIndex_Data", resourceCulture);
            }
        }

        public static string headerFBComIndex_Data_IN {
            get {
                return ResourceManager.GetString("headerFBComIndex_Data_IN", resourceCulture);
            }
        }

        public static string headerFBComIndex_Data_OUT {
            get {
                return ResourceManager.GetString("headerFBComIndex_Data_OUT", resourceCulture);
            }
        }

        public static string headerFBComLink {
            get {
                return ResourceManager.GetString("headerFBComLink", resourceCulture);
            }
        }

        public static string headerFBComObjType {
            get {
                return ResourceManager.GetString("headerFBComObjType", resourceCulture);
            }
        }

        public static string headerFBComQuantity {
            get {
                return ResourceManager.GetString("headerFBComQuantity", resourceCulture);
            }
        }

        public static string headerFBComQuantityToSend {
            get {
                return ResourceManager.GetString("headerFBComQuantityToSend", resourceCulture);
            }
        }

        public static string headerFBComReadQuantity {
            get {
                return ResourceManager.GetString("headerFBComReadQuantity", resourceCulture);
            }
        }

        public static string headerFBComSizeRecvBuffer {
            get {
                return ResourceManager.GetString("headerFBComSizeRecvBuffer", resourceCulture);
            }
        }

        public static string headerFBComTimeout {
            get {
                return ResourceManager.GetString("headerFBComTimeout", resourceCulture);
            }
        }

        public static string headerFBComWriteQuantity {
            get {
                return ResourceManager.GetString("headerFBComWriteQuantity", resourceCulture);
            }
        }

        public static string headerFilter {
            get {
                return ResourceManager.GetString("headerFilter", resourceCulture);
            }
        }

        public static string headerFiltering {
            get {
                return ResourceManager.GetString("headerFiltering", resourceCulture);
            }
        }

        public static string headerFilterLevel {
            get {
                return ResourceManager.GetString("headerFilterLevel", resourceCulture);
            }
        }

        public static string headerFilterUnits {
            get {
                return ResourceManager.GetString("headerFilterUnits", resourceCulture);
            }
        }

        public static string headerFirmwareUpdate {
            get {
                return ResourceManager.GetString("headerFirmwareUpdate", resourceCulture);
            }
        }

        public static string headerFloat {
            get {
                return ResourceManager.GetString("headerFloat", resourceCulture);
            }
        }

        public static string headerFrameStructure {
            get {
                return ResourceManager.GetString("headerFrameStructure", resourceCulture);
            }
        }

        public static string headerFreqGenConfigurationSignalFrequency {
            get {
                return ResourceManager.GetString("headerFreqGenConfigurationSignalFrequency", resourceCulture);
            }
        }

        public static string headerFriday {
            get {
                return ResourceManager.GetString("headerFriday", resourceCulture);
            }
        }

        public static string headerFunctionBlockLinks {
            get {
                return ResourceManager.GetString("headerFunctionBlockLinks", resourceCulture);
            }
        }

        public static string headerHexadecimal {
            get {
                return ResourceManager.GetString("headerHexadecimal", resourceCulture);
            }
        }

        public static string headerImportConstants {
            get {
                return ResourceManager.GetString("headerImportConstants", resourceCulture);
            }
        }

        public static string headerImportSymbols {
            get {
                return ResourceManager.GetString("headerImportSymbols", resourceCulture);
            }
        }

        public static string headerIndex {
            get {
                return ResourceManager.GetString("headerIndex", resourceCulture);
            }
        }

        public static string headerInformations {
            get {
                return ResourceManager.GetString("headerInformations", resourceCulture);
            }
        }

        public static string headerInitializationValue {
            get {
                return ResourceManager.GetString("headerInitializationValue", resourceCulture);
            }
        }

        public static string headerInitRequests {
            get {
                return ResourceManager.GetString("headerInitRequests", resourceCulture);
            }
        }

        public static string headerInputs {
            get {
                return ResourceManager.GetString("headerInputs", resourceCulture);
            }
        }

        public static string headerInputsConfigurationHsc {
            get {
                return ResourceManager.GetString("headerInputsConfigurationHsc", resourceCulture);
            }
        }

        public static string headerIoConfiguration {
            get {
                return ResourceManager.GetString("headerIoConfiguration", resourceCulture);
            }
        }

        public static string headerIoDiagnosis {
            get {
                return ResourceManager.GetString("headerIoDiagnosis", resourceCulture);
            }
        }

        public static string headerIsDynamicPreset {
            get {
                return ResourceManager.GetString("headerIsDynamicPreset", resourceCulture);
            }
        }

        public static string headerIsRetentive {
            get {
                return ResourceManager.GetString("headerIsRetentive", resourceCulture);
            }
        }

        public static string headerIsScanned {
            get {
                return ResourceManager.GetString("headerIsScanned", resourceCulture);
            }
        }
    }
}
