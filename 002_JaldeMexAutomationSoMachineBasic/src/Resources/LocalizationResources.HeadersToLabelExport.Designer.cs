namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    public partial class LocalizationResources {
        
        public static string headerJerkRatio {
            get {
                return ResourceManager.GetString("headerJerkRatio", resourceCulture);
            }
        }
        
        public static string headerLatch {
            get {
                return ResourceManager.GetString("headerLatch", resourceCulture);
            }
        }
        
        public static string headerLength {
            get {
                return ResourceManager.GetString("headerLength", resourceCulture);
            }
        }
        
        public static string headerLengthR {
            get {
                return ResourceManager.GetString("headerLengthR", resourceCulture);
            }
        }
        
        public static string headerLengthRead {
            get {
                return ResourceManager.GetString("headerLengthRead", resourceCulture);
            }
        }
        
        public static string headerLengthW {
            get {
                return ResourceManager.GetString("headerLengthW", resourceCulture);
            }
        }
        
        public static string headerLengthWrite {
            get {
                return ResourceManager.GetString("headerLengthWrite", resourceCulture);
            }
        }
        
        public static string headerLineImportReport {
            get {
                return ResourceManager.GetString("headerLineImportReport", resourceCulture);
            }
        }
        
        public static string headerLocationCrossRef {
            get {
                return ResourceManager.GetString("headerLocationCrossRef", resourceCulture);
            }
        }
        
        public static string headerMaintainValue {
            get {
                return ResourceManager.GetString("headerMaintainValue", resourceCulture);
            }
        }
        
        public static string headerMax {
            get {
                return ResourceManager.GetString("headerMax", resourceCulture);
            }
        }
        
        public static string headerMemoryManagement {
            get {
                return ResourceManager.GetString("headerMemoryManagement", resourceCulture);
            }
        }
        
        public static string headerMenuCheckPlc {
            get {
                return ResourceManager.GetString("headerMenuCheckPlc", resourceCulture);
            }
        }
        
        public static string headerMenuMemoryManagement {
            get {
                return ResourceManager.GetString("headerMenuMemoryManagement", resourceCulture);
            }
        }
        
        public static string headerMenuRtcTime {
            get {
                return ResourceManager.GetString("headerMenuRtcTime", resourceCulture);
            }
        }
        
        public static string headerMessageImportReport {
            get {
                return ResourceManager.GetString("headerMessageImportReport", resourceCulture);
            }
        }
        
        public static string headerMin {
            get {
                return ResourceManager.GetString("headerMin", resourceCulture);
            }
        }
        
        public static string headerModemConfiguration {
            get {
                return ResourceManager.GetString("headerModemConfiguration", resourceCulture);
            }
        }
        
        public static string headerMonday {
            get {
                return ResourceManager.GetString("headerMonday", resourceCulture);
            }
        }
        
        public static string headerName {
            get {
                return ResourceManager.GetString("headerName", resourceCulture);
            }
        }
        
        public static string headerNetworkAddress {
            get {
                return ResourceManager.GetString("headerNetworkAddress", resourceCulture);
            }
        }
        
        public static string headerNetworkObjectFallBack {
            get {
                return ResourceManager.GetString("headerNetworkObjectFallBack", resourceCulture);
            }
        }
        
        public static string headerNextStep {
            get {
                return ResourceManager.GetString("headerNextStep", resourceCulture);
            }
        }
        
        public static string headerObjectCrossRef {
            get {
                return ResourceManager.GetString("headerObjectCrossRef", resourceCulture);
            }
        }
        
        public static string headerOffset {
            get {
                return ResourceManager.GetString("headerOffset", resourceCulture);
            }
        }
        
        public static string headerOffsetR {
            get {
                return ResourceManager.GetString("headerOffsetR", resourceCulture);
            }
        }
        
        public static string headerOffsetRead {
            get {
                return ResourceManager.GetString("headerOffsetRead", resourceCulture);
            }
        }
        
        public static string headerOffsetW {
            get {
                return ResourceManager.GetString("headerOffsetW", resourceCulture);
            }
        }
        
        public static string headerOffsetWrite {
            get {
                return ResourceManager.GetString("headerOffsetWrite", resourceCulture);
            }
        }
        
        public static string headerOnlineModification {
            get {
                return ResourceManager.GetString("headerOnlineModification", resourceCulture);
            }
        }
        
        public static string headerOutputBit {
            get {
                return ResourceManager.GetString("headerOutputBit", resourceCulture);
            }
        }
        
        public static string headerOutputs {
            get {
                return ResourceManager.GetString("headerOutputs", resourceCulture);
            }
        }
        
        public static string headerOverflow {
            get {
                return ResourceManager.GetString("headerOverflow", resourceCulture);
            }
        }
        
        public static string headerPid {
            get {
                return ResourceManager.GetString("headerPid", resourceCulture);
            }
        }
        
        public static string headerPlsConfigurationBehavior {
            get {
                return ResourceManager.GetString("headerPlsConfigurationBehavior", resourceCulture);
            }
        }
        
        public static string headerPlsPwmConfigurationSignalPeriod {
            get {
                return ResourceManager.GetString("headerPlsPwmConfigurationSignalPeriod", resourceCulture);
            }
        }
        
        public static string headerPos {
            get {
                return ResourceManager.GetString("headerPos", resourceCulture);
            }
        }
        
        public static string headerPostConfInformationEth {
            get {
                return ResourceManager.GetString("headerPostConfInformationEth", resourceCulture);
            }
        }
        
        public static string headerPostConfInformationSL1 {
            get {
                return ResourceManager.GetString("headerPostConfInformationSL1", resourceCulture);
            }
        }
        
        public static string headerPostConfInformationSL2 {
            get {
                return ResourceManager.GetString("headerPostConfInformationSL2", resourceCulture);
            }
        }
        
        public static string headerPreConfigurationHsc {
            get {
                return ResourceManager.GetString("headerPreConfigurationHsc", resourceCulture);
            }
        }
        
        public static string headerPreset {
            get {
                return ResourceManager.GetString("headerPreset", resourceCulture);
            }
        }
        
        public static string headerPriority {
            get {
                return ResourceManager.GetString("headerPriority", resourceCulture);
            }
        }
        
        public static string headerProjectFile {
            get {
                return ResourceManager.GetString("headerProjectFile", resourceCulture);
            }
        }
        
        public static string headerPropertiesTreeApplicationProtection {
            get {
                return ResourceManager.GetString("headerPropertiesTreeApplicationProtection", resourceCulture);
            }
        }
        
        public static string headerPropertiesTreeCompany {
            get {
                return ResourceManager.GetString("headerPropertiesTreeCompany", resourceCulture);
            }
        }
        
        public static string headerPropertiesTreeFrontPage {
            get {
                return ResourceManager.GetString("headerPropertiesTreeFrontPage", resourceCulture);
            }
        }
        
        public static string headerPropertiesTreeMain {
            get {
                return ResourceManager.GetString("headerPropertiesTreeMain", resourceCulture);
            }
        }
        
        public static string headerPropertiesTreeProjectInformation {
            get {
                return ResourceManager.GetString("headerPropertiesTreeProjectInformation", resourceCulture);
            }
        }
        
        public static string headerPropertiesTreeProjectProtection {
            get {
                return ResourceManager.GetString("headerPropertiesTreeProjectProtection", resourceCulture);
            }
        }
        
        public static string headerPtoConfigurationGeneral {
            get {
                return ResourceManager.GetString("headerPtoConfigurationGeneral", resourceCulture);
            }
        }
        
        public static string headerPtoConfigurationHoming {
            get {
                return ResourceManager.GetString("headerPtoConfigurationHoming", resourceCulture);
            }
        }
        
        public static string headerPtoConfigurationMechanics {
            get {
                return ResourceManager.GetString("headerPtoConfigurationMechanics", resourceCulture);
            }
        }
        
        public static string headerPtoConfigurationMotion {
            get {
                return ResourceManager.GetString("headerPtoConfigurationMotion", resourceCulture);
            }
        }
        
        public static string headerPtoConfigurationPositionLimits {
            get {
                return ResourceManager.GetString("headerPtoConfigurationPositionLimits", resourceCulture);
            }
        }
        
        public static string headerPtoConfigurationProbe {
            get {
                return ResourceManager.GetString("headerPtoConfigurationProbe", resourceCulture);
            }
        }
        
        public static string headerPtoType {
            get {
                return ResourceManager.GetString("headerPtoType", resourceCulture);
            }
        }
        
        public static string headerPulseNumber {
            get {
                return ResourceManager.GetString("headerPulseNumber", resourceCulture);
            }
        }
        
        public static string headerPulseTimeBase {
            get {
                return ResourceManager.GetString("headerPulseTimeBase", resourceCulture);
            }
        }
        
        public static string headerR {
            get {
                return ResourceManager.GetString("headerR", resourceCulture);
            }
        }
        
        public static string headerReactivation {
            get {
                return ResourceManager.GetString("headerReactivation", resourceCulture);
            }
        }
        
        public static string headerReadRegister {
            get {
                return ResourceManager.GetString("headerReadRegister", resourceCulture);
            }
        }
        
        public static string headerReflex0 {
            get {
                return ResourceManager.GetString("headerReflex0", resourceCulture);
            }
        }
        
        public static string headerReflex1 {
            get {
                return ResourceManager.GetString("headerReflex1", resourceCulture);
            }
        }
        
        public static string headerReflexOutputsConfigurationHsc {
            get {
                return ResourceManager.GetString("headerReflexOutputsConfigurationHsc", resourceCulture);
            }
        }
        
        public static string headerRequestId {
            get {
                return ResourceManager.GetString("headerRequestId", resourceCulture);
            }
        }
        
        public static string headerResetVariable {
            get {
                return ResourceManager.GetString("headerResetVariable", resourceCulture);
            }
        }
        
        public static string HeaderRtcTimeManagement {
            get {
                return ResourceManager.GetString("HeaderRtcTimeManagement", resourceCulture);
            }
        }
        
        public static string headerRunStop {
            get {
                return ResourceManager.GetString("headerRunStop", resourceCulture);
            }
        }
        
        public static string headerS0 {
            get {
                return ResourceManager.GetString("headerS0", resourceCulture);
            }
        }
        
        public static string headerS1 {
            get {
                return ResourceManager.GetString("headerS1", resourceCulture);
            }
        }
        
        public static string headerSampling {
            get {
                return ResourceManager.GetString("headerSampling", resourceCulture);
            }
        }
        
        public static string headerSaturday {
            get {
                return ResourceManager.GetString("headerSaturday", resourceCulture);
            }
        }
        
        public static string headerScanTime {
            get {
                return ResourceManager.GetString("headerScanTime", resourceCulture);
            }
        }
        
        public static string headerScope {
            get {
                return ResourceManager.GetString("headerScope", resourceCulture);
            }
        }
        
        public static string headerSectionCrossRef {
            get {
                return ResourceManager.GetString("headerSectionCrossRef", resourceCulture);
            }
        }
        
        public static string headerSerialLineDeviceSettings {
            get {
                return ResourceManager.GetString("headerSerialLineDeviceSettings", resourceCulture);
            }
        }
        
        public static string headerSerialLineProtocolSettings {
            get {
                return ResourceManager.GetString("headerSerialLineProtocolSettings", resourceCulture);
            }
        }
        
        public static string headerSerialLineSettings {
            get {
                return ResourceManager.GetString("headerSerialLineSettings", resourceCulture);
            }
        }
        
        public static string headerSettingsActivation {
            get {
                return ResourceManager.GetString("headerSettingsActivation", resourceCulture);
            }
        }
        
        public static string headerSettingsConfiguration {
            get {
                return ResourceManager.GetString("headerSettingsConfiguration", resourceCulture);
            }
        }
        
        public static string headerSettingsGeneral {
            get {
                return ResourceManager.GetString("headerSettingsGeneral", resourceCulture);
            }
        }
        
        public static string headerSettingsLadderEditor {
            get {
                return ResourceManager.GetString("headerSettingsLadderEditor", resourceCulture);
            }
        }
        
        public static string headerSettingsSmartCoding {
            get {
                return ResourceManager.GetString("headerSettingsSmartCoding", resourceCulture);
            }
        }
        
        public static string headerSettingsSystem {
            get {
                return ResourceManager.GetString("headerSettingsSystem", resourceCulture);
            }
        }
        
        public static string headerSeverityLevel {
            get {
                return ResourceManager.GetString("headerSeverityLevel", resourceCulture);
            }
        }
        
        public static string headerSignalFrequency {
            get {
                return ResourceManager.GetString("headerSignalFrequency", resourceCulture);
            }
        }
        
        public static string headerSlaveAddress {
            get {
                return ResourceManager.GetString("headerSlaveAddress", resourceCulture);
            }
        }
        
        public static string headerSMSIndex {
            get {
                return ResourceManager.GetString("headerSMSIndex", resourceCulture);
            }
        }
        
        public static string headerSMSMaskPhone {
            get {
                return ResourceManager.GetString("headerSMSMaskPhone", resourceCulture);
            }
        }
        
        public static string headerSMSVAD {
            get {
                return ResourceManager.GetString("headerSMSVAD", resourceCulture);
            }
        }
        
        public static string headerSMSVBD {
            get {
                return ResourceManager.GetString("headerSMSVBD", resourceCulture);
            }
        }
        
        public static string headerSoftwareObject {
            get {
                return ResourceManager.GetString("headerSoftwareObject", resourceCulture);
            }
        }
        
        public static string headerSrNumber {
            get {
                return ResourceManager.GetString("headerSrNumber", resourceCulture);
            }
        }
        
        public static string headerStartDay {
            get {
                return ResourceManager.GetString("headerStartDay", resourceCulture);
            }
        }
        
        public static string headerStartMonth {
            get {
                return ResourceManager.GetString("headerStartMonth", resourceCulture);
            }
        }
        
        public static string headerStartTime {
            get {
                return ResourceManager.GetString("headerStartTime", resourceCulture);
            }
        }
        
        public static string headerStatus {
            get {
                return ResourceManager.GetString("headerStatus", resourceCulture);
            }
        }
        
        public static string headerStepNumber {
            get {
                return ResourceManager.GetString("headerStepNumber", resourceCulture);
            }
        }
        
        public static string headerStopCondition {
            get {
                return ResourceManager.GetString("headerStopCondition", resourceCulture);
            }
        }
        
        public static string headerSunday {
            get {
                return ResourceManager.GetString("headerSunday", resourceCulture);
            }
        }
        
        public static string headerSymbol {
            get {
                return ResourceManager.GetString("headerSymbol", resourceCulture);
            }
        }
        
        public static string headerT {
            get {
                return ResourceManager.GetString("headerT", resourceCulture);
            }
        }
        
        public static string headerTH0 {
            get {
                return ResourceManager.GetString("headerTH0", resourceCulture);
            }
        }
        
        public static string headerTH1 {
            get {
                return ResourceManager.GetString("headerTH1", resourceCulture);
            }
        }
        
        public static string headerThursday {
            get {
                return ResourceManager.GetString("headerThursday", resourceCulture);
            }
        }
        
        public static string headerTimeout {
            get {
                return ResourceManager.GetString("headerTimeout", resourceCulture);
            }
        }
        
        public static string headerTooltipSMSIndex {
            get {
                return ResourceManager.GetString("headerTooltipSMSIndex", resourceCulture);
            }
        }
        
        public static string headerTooltipSMSMaskPhone {
            get {
                return ResourceManager.GetString("headerTooltipSMSMaskPhone", resourceCulture);
            }
        }
        
        public static string headerTooltipSMSVAD {
            get {
                return ResourceManager.GetString("headerTooltipSMSVAD", resourceCulture);
            }
        }
        
        public static string headerTooltipSMSVBD {
            get {
                return ResourceManager.GetString("headerTooltipSMSVBD", resourceCulture);
            }
        }
        
        public static string headerTrace {
            get {
                return ResourceManager.GetString("headerTrace", resourceCulture);
            }
        }
        
        public static string headerTuesday {
            get {
                return ResourceManager.GetString("headerTuesday", resourceCulture);
            }
        }
        
        public static string headerType {
            get {
                return ResourceManager.GetString("headerType", resourceCulture);
            }
        }
        
        public static string headerTypeImportReport {
            get {
                return ResourceManager.GetString("headerTypeImportReport", resourceCulture);
            }
        }
        
        public static string headerUnitId {
            get {
                return ResourceManager.GetString("headerUnitId", resourceCulture);
            }
        }
        
        public static string headerUnits {
            get {
                return ResourceManager.GetString("headerUnits", resourceCulture);
            }
        }
        
        public static string headerUsed {
            get {
                return ResourceManager.GetString("headerUsed", resourceCulture);
            }
        }
        
        public static string headerUsedBy {
            get {
                return ResourceManager.GetString("headerUsedBy", resourceCulture);
            }
        }
        
        public static string headerUseDoubleWord {
            get {
                return ResourceManager.GetString("headerUseDoubleWord", resourceCulture);
            }
        }
        
        public static string headerValue {
            get {
                return ResourceManager.GetString("headerValue", resourceCulture);
            }
        }
        
        public static string headerVel {
            get {
                return ResourceManager.GetString("headerVel", resourceCulture);
            }
        }
        
        public static string headerWednesday {
            get {
                return ResourceManager.GetString("headerWednesday", resourceCulture);
            }
        }
        
        public static string headerWriteRegister {
            get {
                return ResourceManager.GetString("headerWriteRegister", resourceCulture);
            }
        }
        
        public static string headerX {
            get {
                return ResourceManager.GetString("headerX", resourceCulture);
            }
        }
        
        public static string headerY {
            get {
                return ResourceManager.GetString("headerY", resourceCulture);
            }
        }
        
        public static string Height {
            get {
                return ResourceManager.GetString("Height", resourceCulture);
            }
        }
        
        public static string HelpF1 {
            get {
                return ResourceManager.GetString("HelpF1", resourceCulture);
            }
        }
        
        public static string HelpShitF1 {
            get {
                return ResourceManager.GetString("HelpShitF1", resourceCulture);
            }
        }
        
        public static string HelpText {
            get {
                return ResourceManager.GetString("HelpText", resourceCulture);
            }
        }
        
        public static string HexaDecimalValueHeader {
            get {
                return ResourceManager.GetString("HexaDecimalValueHeader", resourceCulture);
            }
        }
        
        public static string HexaDecimalValueHeaderTooltip {
            get {
                return ResourceManager.GetString("HexaDecimalValueHeaderTooltip", resourceCulture);
            }
        }
        
        public static string HexFlag {
            get {
                return ResourceManager.GetString("HexFlag", resourceCulture);
            }
        }
        
        public static string HighSpeedCounter {
            get {
                return ResourceManager.GetString("HighSpeedCounter", resourceCulture);
            }
        }
        
        public static string HighSpeedCounterToolTip {
            get {
                return ResourceManager.GetString("HighSpeedCounterToolTip", resourceCulture);
            }
        }
        
        public static string hintTextRungLabel {
            get {
                return ResourceManager.GetString("hintTextRungLabel", resourceCulture);
            }
        }
        
        public static string HomePage {
            get {
                return ResourceManager.GetString("HomePage", resourceCulture);
            }
        }
        
        public static string HomePageL5 {
            get {
                return ResourceManager.GetString("HomePageL5", resourceCulture);
            }
        }
        
        public static string HoursHeaderToolTip {
            get {
                return ResourceManager.GetString("HoursHeaderToolTip", resourceCulture);
            }
        }
        
        public static string HscFrequencyMeterNotAvailableBecausePto3IsConfigured {
            get {
                return ResourceManager.GetString("HscFrequencyMeterNotAvailableBecausePto3IsConfigured", resourceCulture);
            }
        }
        
        public static string ifMenu {
            get {
                return ResourceManager.GetString("ifMenu", resourceCulture);
            }
        }
        
        public static string ifTooltip {
            get {
                return ResourceManager.GetString("ifTooltip", resourceCulture);
            }
        }
        
        public static string IlCode {
            get {
                return ResourceManager.GetString("IlCode", resourceCulture);
            }
        }
        
        public static string ilEditorBigFontTooltip {
            get {
                return ResourceManager.GetString("ilEditorBigFontTooltip", resourceCulture);
            }
        }
        
        public static string ilEditorDisplayCommentsTooltip {
            get {
                return ResourceManager.GetString("ilEditorDisplayCommentsTooltip", resourceCulture);
            }
        }
        
        public static string ilEditorDisplayDecimal {
            get {
                return ResourceManager.GetString("ilEditorDisplayDecimal", resourceCulture);
            }
        }
        
        public static string ilEditorDisplayDecimalTooltip {
            get {
                return ResourceManager.GetString("ilEditorDisplayDecimalTooltip", resourceCulture);
            }
        }
        
        public static string ilEditorDisplayHexadecimal {
            get {
                return ResourceManager.GetString("ilEditorDisplayHexadecimal", resourceCulture);
            }
        }
        
        public static string ilEditorDisplayHexadecimalTooltip {
            get {
                return ResourceManager.GetString("ilEditorDisplayHexadecimalTooltip", resourceCulture);
            }
        }
        
        public static string ilEditorDisplaySymbols {
            get {
                return ResourceManager.GetString("ilEditorDisplaySymbols", resourceCulture);
            }
        }
        
        public static string ilEditorDisplaySymbolsTooltip {
            get {
                return ResourceManager.GetString("ilEditorDisplaySymbolsTooltip", resourceCulture);
            }
        }
        
        public static string ilEditorSmallFontTooltip {
            get {
                return ResourceManager.GetString("ilEditorSmallFontTooltip", resourceCulture);
            }
        }
        
        public static string IlLanguage {
            get {
                return ResourceManager.GetString("IlLanguage", resourceCulture);
            }
        }
        
        public static string IlLinesCopyAdornerMessage {
            get {
                return ResourceManager.GetString("IlLinesCopyAdornerMessage", resourceCulture);
            }
        }
        
        public static string IlLinesCutAdornerMessage {
            get {
                return ResourceManager.GetString("IlLinesCutAdornerMessage", resourceCulture);
            }
        }
        
        public static string IlLinesPasteAdornerMessage {
            get {
                return ResourceManager.GetString("IlLinesPasteAdornerMessage", resourceCulture);
            }
        }
        
        public static string Image {
            get {
                return ResourceManager.GetString("Image", resourceCulture);
            }
        }
        
        public static string ImageName {
            get {
                return ResourceManager.GetString("ImageName", resourceCulture);
            }
        }
        
        public static string ImportAnimationTablesTreeItem {
            get {
                return ResourceManager.GetString("ImportAnimationTablesTreeItem", resourceCulture);
            }
        }
        
        public static string ImportAnimationTableTreeItem {
            get {
                return ResourceManager.GetString("ImportAnimationTableTreeItem", resourceCulture);
            }
        }
        
        public static string importConstantListHeader {
            get {
                return ResourceManager.GetString("importConstantListHeader", resourceCulture);
            }
        }
        
        public static string importOptionsCsvHeader {
            get {
                return ResourceManager.GetString("importOptionsCsvHeader", resourceCulture);
            }
        }
        
        public static string ImportPousTreeItem {
            get {
                return ResourceManager.GetString("ImportPousTreeItem", resourceCulture);
            }
        }
        
        public static string ImportPouTreeItem {
            get {
                return ResourceManager.GetString("ImportPouTreeItem", resourceCulture);
            }
        }
        
        public static string importSymbolListHeader {
            get {
                return ResourceManager.GetString("importSymbolListHeader", resourceCulture);
            }
        }
        
        public static string ImportUserFunctionBlocksTreeItem {
            get {
                return ResourceManager.GetString("ImportUserFunctionBlocksTreeItem", resourceCulture);
            }
        }
        
        public static string ImportUserFunctionBlockTreeItem {
            get {
                return ResourceManager.GetString("ImportUserFunctionBlockTreeItem", resourceCulture);
            }
        }
        
        public static string ImportUserFunctionPousTreeItem {
            get {
                return ResourceManager.GetString("ImportUserFunctionPousTreeItem", resourceCulture);
            }
        }
        
        public static string ImportUserFunctionPouTreeItem {
            get {
                return ResourceManager.GetString("ImportUserFunctionPouTreeItem", resourceCulture);
            }
        }
        
        public static string Increment {
            get {
                return ResourceManager.GetString("Increment", resourceCulture);
            }
        }
        
        public static string InformApplicationProtectionNotActiveDesc {
            get {
                return ResourceManager.GetString("InformApplicationProtectionNotActiveDesc", resourceCulture);
            }
        }
        
        public static string InformApplicationProtectionNotActiveTitle {
            get {
                return ResourceManager.GetString("InformApplicationProtectionNotActiveTitle", resourceCulture);
            }
        }
        
        public static string Information {
            get {
                return ResourceManager.GetString("Information", resourceCulture);
            }
        }
        
        public static string InformProjectProtectionNoPassword {
            get {
                return ResourceManager.GetString("InformProjectProtectionNoPassword", resourceCulture);
            }
        }
        
        public static string InitRequestUnitID {
            get {
                return ResourceManager.GetString("InitRequestUnitID", resourceCulture);
            }
        }
        
        public static string InputAlreadyUsed {
            get {
                return ResourceManager.GetString("InputAlreadyUsed", resourceCulture);
            }
        }
        
        public static string InsertIlLine {
            get {
                return ResourceManager.GetString("InsertIlLine", resourceCulture);
            }
        }
        
        public static string insertInWatchListButtonText {
            get {
                return ResourceManager.GetString("insertInWatchListButtonText", resourceCulture);
            }
        }
        
        public static string insertInWatchListButtonTooltip {
            get {
                return ResourceManager.GetString("insertInWatchListButtonTooltip", resourceCulture);
            }
        }
        
        public static string InsertStepAboveContextMenu {
            get {
                return ResourceManager.GetString("InsertStepAboveContextMenu", resourceCulture);
            }
        }
        
        public static string InsertStepBellowContextMenu {
            get {
                return ResourceManager.GetString("InsertStepBellowContextMenu", resourceCulture);
            }
        }
        
        public static string InsertUserFunctionBlockTreeItem {
            get {
                return ResourceManager.GetString("InsertUserFunctionBlockTreeItem", resourceCulture);
            }
        }
        
        public static string integerRangeErrorMsg {
            get {
                return ResourceManager.GetString("integerRangeErrorMsg", resourceCulture);
            }
        }
        
        public static string InvalidOnlineModifTitle {
            get {
                return ResourceManager.GetString("InvalidOnlineModifTitle", resourceCulture);
            }
        }
        
        public static string IO_Bit {
            get {
                return ResourceManager.GetString("IO_Bit", resourceCulture);
            }
        }
        
        public static string IOBitVariable {
            get {
                return ResourceManager.GetString("IOBitVariable", resourceCulture);
            }
        }
        
        public static string IoScannerMaxDevice {
            get {
                return ResourceManager.GetString("IoScannerMaxDevice", resourceCulture);
            }
        }
        
        public static string IOType {
            get {
                return ResourceManager.GetString("IOType", resourceCulture);
            }
        }
        
        public static string IOType_AO_IO_I {
            get {
                return ResourceManager.GetString("IOType_AO_IO_I", resourceCulture);
            }
        }
        
        public static string IOType_AO_IO_IW {
            get {
                return ResourceManager.GetString("IOType_AO_IO_IW", resourceCulture);
            }
        }
        
        public static string IOType_AO_IO_IWS {
            get {
                return ResourceManager.GetString("IOType_AO_IO_IWS", resourceCulture);
            }
        }
        
        public static string IOType_AO_IO_Q {
            get {
                return ResourceManager.GetString("IOType_AO_IO_Q", resourceCulture);
            }
        }
        
        public static string IOType_AO_IO_QW {
            get {
                return ResourceManager.GetString("IOType_AO_IO_QW", resourceCulture);
            }
        }
        
        public static string IOType_AO_IO_QWS {
            get {
                return ResourceManager.GetString("IOType_AO_IO_QWS", resourceCulture);
            }
        }
        
        public static string IsConfiguredIp {
            get {
                return ResourceManager.GetString("IsConfiguredIp", resourceCulture);
            }
        }
        
        public static string IsHexaPropertyName {
            get {
                return ResourceManager.GetString("IsHexaPropertyName", resourceCulture);
            }
        }
        
        public static string IsPasswordProtected {
            get {
                return ResourceManager.GetString("IsPasswordProtected", resourceCulture);
            }
        }
        
        public static string IsProtectedPassword {
            get {
                return ResourceManager.GetString("IsProtectedPassword", resourceCulture);
            }
        }
        
        public static string IsReadOnly {
            get {
                return ResourceManager.GetString("IsReadOnly", resourceCulture);
            }
        }
        
        public static string IsTracingToolTip {
            get {
                return ResourceManager.GetString("IsTracingToolTip", resourceCulture);
            }
        }
        
        public static string KeepConfigurationCheckboxMessage {
            get {
                return ResourceManager.GetString("KeepConfigurationCheckboxMessage", resourceCulture);
            }
        }
        
        public static string KeepSymbolAndCommentCheckboxMessage {
            get {
                return ResourceManager.GetString("KeepSymbolAndCommentCheckboxMessage", resourceCulture);
            }
        }
        
        public static string kelvinNTCAssistant {
            get {
                return ResourceManager.GetString("kelvinNTCAssistant", resourceCulture);
            }
        }
        
        public static string Key {
            get {
                return ResourceManager.GetString("Key", resourceCulture);
            }
        }
        
        public static string Label {
            get {
                return ResourceManager.GetString("Label", resourceCulture);
            }
        }
        
        public static string labelActivationChangeWarning {
            get {
                return ResourceManager.GetString("labelActivationChangeWarning", resourceCulture);
            }
        }
        
        public static string labelActualLanguage {
            get {
                return ResourceManager.GetString("labelActualLanguage", resourceCulture);
            }
        }
        
        public static string labelAddressing {
            get {
                return ResourceManager.GetString("labelAddressing", resourceCulture);
            }
        }
        
        public static string labelAll {
            get {
                return ResourceManager.GetString("labelAll", resourceCulture);
            }
        }
        
        public static string labelAnalogModule {
            get {
                return ResourceManager.GetString("labelAnalogModule", resourceCulture);
            }
        }
        
        public static string labelAtCommand {
            get {
                return ResourceManager.GetString("labelAtCommand", resourceCulture);
            }
        }
        
        public static string labelAutomaticTimeBetweenFrames {
            get {
                return ResourceManager.GetString("labelAutomaticTimeBetweenFrames", resourceCulture);
            }
        }
        
        public static string labelBaud {
            get {
                return ResourceManager.GetString("labelBaud", resourceCulture);
            }
        }
        
        public static string labelBreakTimeout {
            get {
                return ResourceManager.GetString("labelBreakTimeout", resourceCulture);
            }
        }
        
        public static string labelCellNumber {
            get {
                return ResourceManager.GetString("labelCellNumber", resourceCulture);
            }
        }
        
        public static string labelChangeLanguageWarning {
            get {
                return ResourceManager.GetString("labelChangeLanguageWarning", resourceCulture);
            }
        }
        
        public static string labelCity {
            get {
                return ResourceManager.GetString("labelCity", resourceCulture);
            }
        }
        
        public static string labelCodepageCsv {
            get {
                return ResourceManager.GetString("labelCodepageCsv", resourceCulture);
            }
        }
        
        public static string labelCommentsCrossRef {
            get {
                return ResourceManager.GetString("labelCommentsCrossRef", resourceCulture);
            }
        }
        
        public static string labelCompanyLogo {
            get {
                return ResourceManager.GetString("labelCompanyLogo", resourceCulture);
            }
        }
        
        public static string labelCompanyName {
            get {
                return ResourceManager.GetString("labelCompanyName", resourceCulture);
            }
        }
        
        public static string labelComplementary {
            get {
                return ResourceManager.GetString("labelComplementary", resourceCulture);
            }
        }
        
        public static string labelContextualHelpShortcut {
            get {
                return ResourceManager.GetString("labelContextualHelpShortcut", resourceCulture);
            }
        }
        
        public static string labelCountry {
            get {
                return ResourceManager.GetString("labelCountry", resourceCulture);
            }
        }
        
        public static string labelDataBits {
            get {
                return ResourceManager.GetString("labelDataBits", resourceCulture);
            }
        }
        
        public static string labelDescription {
            get {
                return ResourceManager.GetString("labelDescription", resourceCulture);
            }
        }
        
        public static string labelDllNotTrusted {
            get {
                return ResourceManager.GetString("labelDllNotTrusted", resourceCulture);
            }
        }
        
        public static string labelDllVerifierLevel {
            get {
                return ResourceManager.GetString("labelDllVerifierLevel", resourceCulture);
            }
        }
        
        public static string labelEmail {
            get {
                return ResourceManager.GetString("labelEmail", resourceCulture);
            }
        }
        
        public static string labelEscapeChars {
            get {
                return ResourceManager.GetString("labelEscapeChars", resourceCulture);
            }
        }
        
        public static string labelExportDirectoryCsv {
            get {
                return ResourceManager.GetString("labelExportDirectoryCsv", resourceCulture);
            }
        }
        
        public static string labelExportExtensionFileCsv {
            get {
                return ResourceManager.GetString("labelExportExtensionFileCsv", resourceCulture);
            }
        }
    }
}
