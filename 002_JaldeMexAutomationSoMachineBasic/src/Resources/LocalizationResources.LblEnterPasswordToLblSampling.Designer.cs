namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    using System;
    
    
    public partial class LocalizationResources {
        
        /// <summary>
        ///   Looks up a localized string similar to Enter Password.
        /// </summary>
        public static string lblEnterPasswordTitle {
            get {
                return ResourceManager.GetString("lblEnterPasswordTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password required. Enter PLC project password to get access..
        /// </summary>
        public static string lblEnterPasswordUdfLockedTitle {
            get {
                return ResourceManager.GetString("lblEnterPasswordUdfLockedTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Erase.
        /// </summary>
        public static string lblEraseOnController {
            get {
                return ResourceManager.GetString("lblEraseOnController", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enabled.
        /// </summary>
        public static string lblEthernetIpAdapterEnabled {
            get {
                return ResourceManager.GetString("lblEthernetIpAdapterEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Status.
        /// </summary>
        public static string lblEthernetStatus {
            get {
                return ResourceManager.GetString("lblEthernetStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event.
        /// </summary>
        public static string lblEvent {
            get {
                return ResourceManager.GetString("lblEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Executable RAM.
        /// </summary>
        public static string lblExecutableRAM {
            get {
                return ResourceManager.GetString("lblExecutableRAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export.
        /// </summary>
        public static string lblExport {
            get {
                return ResourceManager.GetString("lblExport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Export File (CSV).
        /// </summary>
        public static string lblExportCsv {
            get {
                return ResourceManager.GetString("lblExportCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fallback.
        /// </summary>
        public static string lblFallbackFallback {
            get {
                return ResourceManager.GetString("lblFallbackFallback", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output word or analog: fallback value on communication interruption:.
        /// </summary>
        public static string lblFallbackHeader {
            get {
                return ResourceManager.GetString("lblFallbackHeader", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maintain.
        /// </summary>
        public static string lblFallbackMaintain {
            get {
                return ResourceManager.GetString("lblFallbackMaintain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fast counters.
        /// </summary>
        public static string lblFastCounters {
            get {
                return ResourceManager.GetString("lblFastCounters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fast subroutine.
        /// </summary>
        public static string lblFastSubroutine {
            get {
                return ResourceManager.GetString("lblFastSubroutine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Fast Task Period.
        /// </summary>
        public static string lblFastTaskPeriod {
            get {
                return ResourceManager.GetString("lblFastTaskPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter.
        /// </summary>
        public static string lblFilter {
            get {
                return ResourceManager.GetString("lblFilter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter COM port.
        /// </summary>
        public static string lblFilterCOM {
            get {
                return ResourceManager.GetString("lblFilterCOM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Filter detected products.
        /// </summary>
        public static string lblFilterDetected {
            get {
                return ResourceManager.GetString("lblFilterDetected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First bit:.
        /// </summary>
        public static string lblFirstMemoryBit {
            get {
                return ResourceManager.GetString("lblFirstMemoryBit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First word:.
        /// </summary>
        public static string lblFirstMemoryWord {
            get {
                return ResourceManager.GetString("lblFirstMemoryWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to First position.
        /// </summary>
        public static string lblFirstPosition {
            get {
                return ResourceManager.GetString("lblFirstPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to BootP and NVRAM are disabled, IP is the address defined in source code.
        /// </summary>
        public static string lblFixedIpAllocation {
            get {
                return ResourceManager.GetString("lblFixedIpAllocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Forcing of Inputs/Outputs.
        /// </summary>
        public static string lblForcedIO {
            get {
                return ResourceManager.GetString("lblForcedIO", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Free wheeling.
        /// </summary>
        public static string lblFreeWheeling {
            get {
                return ResourceManager.GetString("lblFreeWheeling", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Frequency.
        /// </summary>
        public static string lblFrequency {
            get {
                return ResourceManager.GetString("lblFrequency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From PC.
        /// </summary>
        public static string lblFromPc {
            get {
                return ResourceManager.GetString("lblFromPc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From SD Card.
        /// </summary>
        public static string lblFromSdCard {
            get {
                return ResourceManager.GetString("lblFromSdCard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to From step:.
        /// </summary>
        public static string lblFromStep {
            get {
                return ResourceManager.GetString("lblFromStep", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Functional level.
        /// </summary>
        public static string lblFunctionalLevel {
            get {
                return ResourceManager.GetString("lblFunctionalLevel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Gateway.
        /// </summary>
        public static string lblGatewayAddress {
            get {
                return ResourceManager.GetString("lblGatewayAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to General password:.
        /// </summary>
        public static string lblGeneralPassword {
            get {
                return ResourceManager.GetString("lblGeneralPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Confirm general password:.
        /// </summary>
        public static string lblGeneralPasswordConfirmation {
            get {
                return ResourceManager.GetString("lblGeneralPasswordConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Step number during grafcet execution.
        /// </summary>
        public static string lblGrafcetSteps {
            get {
                return ResourceManager.GetString("lblGrafcetSteps", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Greater or equal to S0.
        /// </summary>
        public static string lblGreaterOrEqualThanS0 {
            get {
                return ResourceManager.GetString("lblGreaterOrEqualThanS0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Greater or equal to S0 and lower than S1.
        /// </summary>
        public static string lblGreaterOrEqualThanS0LowerThanS1 {
            get {
                return ResourceManager.GetString("lblGreaterOrEqualThanS0LowerThanS1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Greater or equal to S1.
        /// </summary>
        public static string lblGreaterOrEqualThanS1 {
            get {
                return ResourceManager.GetString("lblGreaterOrEqualThanS1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HaltPTO.
        /// </summary>
        public static string lblHaltPto {
            get {
                return ResourceManager.GetString("lblHaltPto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hardware configuration.
        /// </summary>
        public static string lblHardwareConf {
            get {
                return ResourceManager.GetString("lblHardwareConf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Hardware configuration is compatible.
        /// </summary>
        public static string lblHardwareConfCompatible {
            get {
                return ResourceManager.GetString("lblHardwareConfCompatible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Product not compatible with controller.
        /// </summary>
        public static string lblHardwareConfNotCompatible {
            get {
                return ResourceManager.GetString("lblHardwareConfNotCompatible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ethernet port.
        /// </summary>
        public static string lblHasEthernetPort {
            get {
                return ResourceManager.GetString("lblHasEthernetPort", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High.
        /// </summary>
        public static string lblHigh {
            get {
                return ResourceManager.GetString("lblHigh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Highest possible.
        /// </summary>
        public static string lblHighestPossible {
            get {
                return ResourceManager.GetString("lblHighestPossible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to High-speed counters.
        /// </summary>
        public static string lblHighSpeedCounters {
            get {
                return ResourceManager.GetString("lblHighSpeedCounters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Holding register.
        /// </summary>
        public static string lblHoldingRegister {
            get {
                return ResourceManager.GetString("lblHoldingRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HoldingRegister.
        /// </summary>
        public static string lblHoldingRegisterTree {
            get {
                return ResourceManager.GetString("lblHoldingRegisterTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Home.
        /// </summary>
        public static string lblHomePto {
            get {
                return ResourceManager.GetString("lblHomePto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to HSC Assistant.
        /// </summary>
        public static string lblHscAssistant {
            get {
                return ResourceManager.GetString("lblHscAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to DUAL.
        /// </summary>
        public static string lblHscDualType {
            get {
                return ResourceManager.GetString("lblHscDualType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select Condition.
        /// </summary>
        public static string lblHscMode {
            get {
                return ResourceManager.GetString("lblHscMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import.
        /// </summary>
        public static string lblImport {
            get {
                return ResourceManager.GetString("lblImport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import File (CSV).
        /// </summary>
        public static string lblImportCsv {
            get {
                return ResourceManager.GetString("lblImportCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to File path to Import:.
        /// </summary>
        public static string lblImportFilePathCsv {
            get {
                return ResourceManager.GetString("lblImportFilePathCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Import mode:.
        /// </summary>
        public static string lblImportModeCsv {
            get {
                return ResourceManager.GetString("lblImportModeCsv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Inactive.
        /// </summary>
        public static string lblInactive {
            get {
                return ResourceManager.GetString("lblInactive", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Include original program restore script.
        /// </summary>
        public static string lblIncludeRestoreScript {
            get {
                return ResourceManager.GetString("lblIncludeRestoreScript", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Information View.
        /// </summary>
        public static string lblInfoWindow {
            get {
                return ResourceManager.GetString("lblInfoWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Initialize to default power up value.
        /// </summary>
        public static string lblInitializeController {
            get {
                return ResourceManager.GetString("lblInitializeController", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Init Requests Assistant.
        /// </summary>
        public static string lblInitRequestsAssistant {
            get {
                return ResourceManager.GetString("lblInitRequestsAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Input.
        /// </summary>
        public static string lblInput {
            get {
                return ResourceManager.GetString("lblInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Input Assembly.
        /// </summary>
        public static string lblInputAssembly {
            get {
                return ResourceManager.GetString("lblInputAssembly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to InputWord.
        /// </summary>
        public static string lblInputAssemblyTree {
            get {
                return ResourceManager.GetString("lblInputAssemblyTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Input register.
        /// </summary>
        public static string lblInputRegister {
            get {
                return ResourceManager.GetString("lblInputRegister", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Input.
        /// </summary>
        public static string lblInputRegisterTree {
            get {
                return ResourceManager.GetString("lblInputRegisterTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Input Status.
        /// </summary>
        public static string lblInputStatus {
            get {
                return ResourceManager.GetString("lblInputStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Instance.
        /// </summary>
        public static string lblInstance {
            get {
                return ResourceManager.GetString("lblInstance", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Integral coef. (Ki).
        /// </summary>
        public static string lblIntegralCoefficient {
            get {
                return ResourceManager.GetString("lblIntegralCoefficient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Interface.
        /// </summary>
        public static string lblInterfaceName {
            get {
                return ResourceManager.GetString("lblInterfaceName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to I/O Scanner.
        /// </summary>
        public static string lblIoScannerStatus {
            get {
                return ResourceManager.GetString("lblIoScannerStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IP address.
        /// </summary>
        public static string lblIpAddress {
            get {
                return ResourceManager.GetString("lblIpAddress", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to IP mode.
        /// </summary>
        public static string lblIpMode {
            get {
                return ResourceManager.GetString("lblIpMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is event logger.
        /// </summary>
        public static string lblIsEventLogger {
            get {
                return ResourceManager.GetString("lblIsEventLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Is historical data logger .
        /// </summary>
        public static string lblIsHistoricalLogger {
            get {
                return ResourceManager.GetString("lblIsHistoricalLogger", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to kilobyte(s).
        /// </summary>
        public static string lblkiloBytes {
            get {
                return ResourceManager.GetString("lblkiloBytes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last bit:.
        /// </summary>
        public static string lblLastMemoryBit {
            get {
                return ResourceManager.GetString("lblLastMemoryBit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last word:.
        /// </summary>
        public static string lblLastMemoryWord {
            get {
                return ResourceManager.GetString("lblLastMemoryWord", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last position.
        /// </summary>
        public static string lblLastPosition {
            get {
                return ResourceManager.GetString("lblLastPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last Save.
        /// </summary>
        public static string lblLastSave {
            get {
                return ResourceManager.GetString("lblLastSave", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last stopped on.
        /// </summary>
        public static string lblLastStoppedOn {
            get {
                return ResourceManager.GetString("lblLastStoppedOn", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Last stop reason.
        /// </summary>
        public static string lblLastStoppedReason {
            get {
                return ResourceManager.GetString("lblLastStoppedReason", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Less than S0.
        /// </summary>
        public static string lblLessThanS0 {
            get {
                return ResourceManager.GetString("lblLessThanS0", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement limitation:.
        /// </summary>
        public static string lblLimits {
            get {
                return ResourceManager.GetString("lblLimits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Low.
        /// </summary>
        public static string lblLow {
            get {
                return ResourceManager.GetString("lblLow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Lowest possible.
        /// </summary>
        public static string lblLowestPossible {
            get {
                return ResourceManager.GetString("lblLowestPossible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual IP address management.
        /// </summary>
        public static string lblManualManagement {
            get {
                return ResourceManager.GetString("lblManualManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual.
        /// </summary>
        public static string lblManualMode {
            get {
                return ResourceManager.GetString("lblManualMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Max.
        /// </summary>
        public static string lblMax {
            get {
                return ResourceManager.GetString("lblMax", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum file size:.
        /// </summary>
        public static string lblMaxFileSize {
            get {
                return ResourceManager.GetString("lblMaxFileSize", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Maximum.
        /// </summary>
        public static string lblMaximum {
            get {
                return ResourceManager.GetString("lblMaximum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MCJogAtv.
        /// </summary>
        public static string lblMcJogAtv {
            get {
                return ResourceManager.GetString("lblMcJogAtv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MCMoveVelAtv.
        /// </summary>
        public static string lblMcMoveVelAtv {
            get {
                return ResourceManager.GetString("lblMcMoveVelAtv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MCPowerAtv.
        /// </summary>
        public static string lblMcPowerAtv {
            get {
                return ResourceManager.GetString("lblMcPowerAtv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MCReadMotionStateAtv.
        /// </summary>
        public static string lblMcReadMotionStateAtv {
            get {
                return ResourceManager.GetString("lblMcReadMotionStateAtv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MCReadStatusAtv.
        /// </summary>
        public static string lblMcReadStatusAtv {
            get {
                return ResourceManager.GetString("lblMcReadStatusAtv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MCResetAtv.
        /// </summary>
        public static string lblMcResetAtv {
            get {
                return ResourceManager.GetString("lblMcResetAtv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MCStopAtv.
        /// </summary>
        public static string lblMcStopAtv {
            get {
                return ResourceManager.GetString("lblMcStopAtv", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement.
        /// </summary>
        public static string lblMeasure {
            get {
                return ResourceManager.GetString("lblMeasure", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement limitation.
        /// </summary>
        public static string lblMeasurementLimit {
            get {
                return ResourceManager.GetString("lblMeasurementLimit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Measurement range.
        /// </summary>
        public static string lblMeasureRange {
            get {
                return ResourceManager.GetString("lblMeasureRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Select an action to perform and wait for process to be completed..
        /// </summary>
        public static string lblMemMgtUIActionSelect {
            get {
                return ResourceManager.GetString("lblMemMgtUIActionSelect", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will back-up current application to PC and create a back-up file that can be used to restore the application on any compatible controller. Back-up operation can take a few seconds..
        /// </summary>
        public static string lblMemMgtUIBackup {
            get {
                return ResourceManager.GetString("lblMemMgtUIBackup", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will create a binary file that can be executed directly by controller to restore the application, user memories and retain files without power supply. Creation of controller image can take up to 10 seconds..
        /// </summary>
        public static string lblMemMgtUICreateControllerImage {
            get {
                return ResourceManager.GetString("lblMemMgtUICreateControllerImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to .
        /// </summary>
        public static string lblMemMgtUIEraseOnController {
            get {
                return ResourceManager.GetString("lblMemMgtUIEraseOnController", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware version is .
        /// </summary>
        public static string lblMemMgtUIFirmware {
            get {
                return ResourceManager.GetString("lblMemMgtUIFirmware", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to All events detected by the controller, are recorded in the log file, except those which have been blocked or masked. Operation can take a few seconds..
        /// </summary>
        public static string lblMemMgtUILogFile {
            get {
                return ResourceManager.GetString("lblMemMgtUILogFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will erase current application, user memories and retain files on controller. Controller memory will be reset as new. Erase operation can take a few seconds..
        /// </summary>
        public static string lblMemMgtUIMemories {
            get {
                return ResourceManager.GetString("lblMemMgtUIMemories", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to If you want to create a post-configuration file right after back-up or program transfer, just keep transfer option. . Select the file to be created, a file name template has been created automatically. Anyway, you can change this path and filename..
        /// </summary>
        public static string lblMemMgtUIPostConf {
            get {
                return ResourceManager.GetString("lblMemMgtUIPostConf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will transfer the application to the controller. Make sure that target controller is the same (type and firmware version) or compatible with the controller used to back-up this application. Application transfer can take some time according to application size..
        /// </summary>
        public static string lblMemMgtUIProgram {
            get {
                return ResourceManager.GetString("lblMemMgtUIProgram", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will create a binary file that can be executed directly by controller to restore the application, user memories and retain files without power supply. Creation of controller image can take up to 10 seconds..
        /// </summary>
        public static string lblMemMgtUIReadImage {
            get {
                return ResourceManager.GetString("lblMemMgtUIReadImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to This will restore the previously back-up application on controller. Make sure that target controller is (type and firmware version) or compatible with the controller used to back-up this application. Restoring on the controller memory doesn&apos;t erase user memories and retain files. Restore operation can take some time according to application size..
        /// </summary>
        public static string lblMemMgtUIRestore {
            get {
                return ResourceManager.GetString("lblMemMgtUIRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memory bit:.
        /// </summary>
        public static string lblMemoryBit {
            get {
                return ResourceManager.GetString("lblMemoryBit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memory bit(s).
        /// </summary>
        public static string lblMemorybits {
            get {
                return ResourceManager.GetString("lblMemorybits", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Memory word(s)..
        /// </summary>
        public static string lblMemoryWords {
            get {
                return ResourceManager.GetString("lblMemoryWords", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Min.
        /// </summary>
        public static string lblMin {
            get {
                return ResourceManager.GetString("lblMin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Minimum.
        /// </summary>
        public static string lblMinimum {
            get {
                return ResourceManager.GetString("lblMinimum", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modbus addresses configuration.
        /// </summary>
        public static string lblModbusAddressConf {
            get {
                return ResourceManager.GetString("lblModbusAddressConf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modbus mapping.
        /// </summary>
        public static string lblModbusMapping {
            get {
                return ResourceManager.GetString("lblModbusMapping", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modbus server enabled.
        /// </summary>
        public static string lblModbusServerEnabled {
            get {
                return ResourceManager.GetString("lblModbusServerEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modem Command.
        /// </summary>
        public static string lblModemCommand {
            get {
                return ResourceManager.GetString("lblModemCommand", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modem Name.
        /// </summary>
        public static string lblModemName {
            get {
                return ResourceManager.GetString("lblModemName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Modulo.
        /// </summary>
        public static string lblModulo {
            get {
                return ResourceManager.GetString("lblModulo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Motion Tables Assistant.
        /// </summary>
        public static string lblMotionTablesAssistant {
            get {
                return ResourceManager.GetString("lblMotionTablesAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Motion Task and PTOs.
        /// </summary>
        public static string lblMotionTaskPto {
            get {
                return ResourceManager.GetString("lblMotionTaskPto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Motion Task and Tables.
        /// </summary>
        public static string lblMotionTaskTables {
            get {
                return ResourceManager.GetString("lblMotionTaskTables", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MoveAbsolutePTO.
        /// </summary>
        public static string lblMoveAbsolutePto {
            get {
                return ResourceManager.GetString("lblMoveAbsolutePto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MoveRelativePTO.
        /// </summary>
        public static string lblMoveRelativePto {
            get {
                return ResourceManager.GetString("lblMoveRelativePto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to MoveVelocityPTO.
        /// </summary>
        public static string lblMoveVelocityPto {
            get {
                return ResourceManager.GetString("lblMoveVelocityPto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Messages.
        /// </summary>
        public static string lblMsgs {
            get {
                return ResourceManager.GetString("lblMsgs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Edit Multiple Data Properties.
        /// </summary>
        public static string lblMultipleDataPropertiesView {
            get {
                return ResourceManager.GetString("lblMultipleDataPropertiesView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Number of stop bits.
        /// </summary>
        public static string lblNbStopBitConf {
            get {
                return ResourceManager.GetString("lblNbStopBitConf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Name.
        /// </summary>
        public static string lblNetName {
            get {
                return ResourceManager.GetString("lblNetName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Network name.
        /// </summary>
        public static string lblNetworkName {
            get {
                return ResourceManager.GetString("lblNetworkName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Subnet mask.
        /// </summary>
        public static string lblNetworkSubMask {
            get {
                return ResourceManager.GetString("lblNetworkSubMask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to No.
        /// </summary>
        public static string lblNo {
            get {
                return ResourceManager.GetString("lblNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to None.
        /// </summary>
        public static string lblNone {
            get {
                return ResourceManager.GetString("lblNone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Normal.
        /// </summary>
        public static string lblNormal {
            get {
                return ResourceManager.GetString("lblNormal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not used.
        /// </summary>
        public static string lblNotUsed {
            get {
                return ResourceManager.GetString("lblNotUsed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ok.
        /// </summary>
        public static string lblOk {
            get {
                return ResourceManager.GetString("lblOk", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operator.
        /// </summary>
        public static string lblOperator {
            get {
                return ResourceManager.GetString("lblOperator", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Installed optional module.
        /// </summary>
        public static string lblOptionalModule {
            get {
                return ResourceManager.GetString("lblOptionalModule", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Landscape.
        /// </summary>
        public static string lblOrientationLandscape {
            get {
                return ResourceManager.GetString("lblOrientationLandscape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Portrait.
        /// </summary>
        public static string lblOrientationPortrait {
            get {
                return ResourceManager.GetString("lblOrientationPortrait", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output.
        /// </summary>
        public static string lblOutput {
            get {
                return ResourceManager.GetString("lblOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output analog.
        /// </summary>
        public static string lblOutputAnalog {
            get {
                return ResourceManager.GetString("lblOutputAnalog", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output Assembly.
        /// </summary>
        public static string lblOutputAssembly {
            get {
                return ResourceManager.GetString("lblOutputAssembly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OutputWord.
        /// </summary>
        public static string lblOutputAssemblyTree {
            get {
                return ResourceManager.GetString("lblOutputAssemblyTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output PWM.
        /// </summary>
        public static string lblOutputPwm {
            get {
                return ResourceManager.GetString("lblOutputPwm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output Status.
        /// </summary>
        public static string lblOutputStatus {
            get {
                return ResourceManager.GetString("lblOutputStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page Margins.
        /// </summary>
        public static string lblPageMargins {
            get {
                return ResourceManager.GetString("lblPageMargins", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Bottom.
        /// </summary>
        public static string lblPageMarginsBottom {
            get {
                return ResourceManager.GetString("lblPageMarginsBottom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Left.
        /// </summary>
        public static string lblPageMarginsLeft {
            get {
                return ResourceManager.GetString("lblPageMarginsLeft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Right.
        /// </summary>
        public static string lblPageMarginsRight {
            get {
                return ResourceManager.GetString("lblPageMarginsRight", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Top.
        /// </summary>
        public static string lblPageMarginsTop {
            get {
                return ResourceManager.GetString("lblPageMarginsTop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Unit.
        /// </summary>
        public static string lblPageMarginsUnit {
            get {
                return ResourceManager.GetString("lblPageMarginsUnit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Page orientation.
        /// </summary>
        public static string lblPageOrientation {
            get {
                return ResourceManager.GetString("lblPageOrientation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Paper kind.
        /// </summary>
        public static string lblPaperKind {
            get {
                return ResourceManager.GetString("lblPaperKind", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parameters.
        /// </summary>
        public static string lblParameters {
            get {
                return ResourceManager.GetString("lblParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parity.
        /// </summary>
        public static string lblParityConf {
            get {
                return ResourceManager.GetString("lblParityConf", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string lblPassword {
            get {
                return ResourceManager.GetString("lblPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PC character string identical to HMI controller.
        /// </summary>
        public static string lblPcIdenticalToPlc {
            get {
                return ResourceManager.GetString("lblPcIdenticalToPlc", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to 1/10 s.
        /// </summary>
        public static string lblPeriod01s {
            get {
                return ResourceManager.GetString("lblPeriod01s", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Periodic event.
        /// </summary>
        public static string lblPeriodicEvent {
            get {
                return ResourceManager.GetString("lblPeriodicEvent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Event period T.
        /// </summary>
        public static string lblPeriodicEventPeriod {
            get {
                return ResourceManager.GetString("lblPeriodicEventPeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PID.
        /// </summary>
        public static string lblPID {
            get {
                return ResourceManager.GetString("lblPID", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PID Assistant.
        /// </summary>
        public static string lblPidAssistant {
            get {
                return ResourceManager.GetString("lblPidAssistant", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PID instances.
        /// </summary>
        public static string lblPidStates {
            get {
                return ResourceManager.GetString("lblPidStates", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Firmware version and SoMachine target application level are not compatible with the PLC. Selected hardware configuration is irrelevant. Third party devices using manual configuration or PLC Bus module cannot be selected..
        /// </summary>
        public static string lblPLCAppAndSWAppLevelManagementNotCompatible {
            get {
                return ResourceManager.GetString("lblPLCAppAndSWAppLevelManagementNotCompatible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to SoMachine target application level is not compatible with the PLC. Selected hardware configuration is irrelevant. Third party devices using manual configuration or PLC Bus module cannot be selected..
        /// </summary>
        public static string lblPLCAppLevelManagementNotCompatible {
            get {
                return ResourceManager.GetString("lblPLCAppLevelManagementNotCompatible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PLC hardware configuration not compatible with the SoMachine application configuration..
        /// </summary>
        public static string lblPLCApplicationNotSynchronized {
            get {
                return ResourceManager.GetString("lblPLCApplicationNotSynchronized", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PLC hardware configuration is in protected mode..
        /// </summary>
        public static string lblPLCApplicationProtected {
            get {
                return ResourceManager.GetString("lblPLCApplicationProtected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PLC hardware configuration is write-protected..
        /// </summary>
        public static string lblPLCApplicationWriteProtected {
            get {
                return ResourceManager.GetString("lblPLCApplicationWriteProtected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Product not compatible with controller. Please refer to hardware catalog to select a compatible product..
        /// </summary>
        public static string lblPLCHardwareNotCompatible {
            get {
                return ResourceManager.GetString("lblPLCHardwareNotCompatible", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PLC Application Protected. No password available..
        /// </summary>
        public static string lblPLCProtectedNoPassword {
            get {
                return ResourceManager.GetString("lblPLCProtectedNoPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PLC Application Write-protected. No password available..
        /// </summary>
        public static string lblPLCWriteNoPassword {
            get {
                return ResourceManager.GetString("lblPLCWriteNoPassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please refer to catalog page.
        /// </summary>
        public static string lblPleaseReferTo {
            get {
                return ResourceManager.GetString("lblPleaseReferTo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Polarization.
        /// </summary>
        public static string lblPolarization {
            get {
                return ResourceManager.GetString("lblPolarization", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PowerPTO.
        /// </summary>
        public static string lblPowerPto {
            get {
                return ResourceManager.GetString("lblPowerPto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preset.
        /// </summary>
        public static string lblPreset {
            get {
                return ResourceManager.GetString("lblPreset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Priority.
        /// </summary>
        public static string lblPriority {
            get {
                return ResourceManager.GetString("lblPriority", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Probe Event Window.
        /// </summary>
        public static string lblProbeEventWindow {
            get {
                return ResourceManager.GetString("lblProbeEventWindow", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Controller communication port.
        /// </summary>
        public static string lblProductCommPorts {
            get {
                return ResourceManager.GetString("lblProductCommPorts", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Input.
        /// </summary>
        public static string lblProductInput {
            get {
                return ResourceManager.GetString("lblProductInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Output.
        /// </summary>
        public static string lblProductOutput {
            get {
                return ResourceManager.GetString("lblProductOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Product reference.
        /// </summary>
        public static string lblProductType {
            get {
                return ResourceManager.GetString("lblProductType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Programming protocol enabled.
        /// </summary>
        public static string lblProgrammingProtocolEnabled {
            get {
                return ResourceManager.GetString("lblProgrammingProtocolEnabled", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Project name.
        /// </summary>
        public static string lblProjectName {
            get {
                return ResourceManager.GetString("lblProjectName", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Not protected.
        /// </summary>
        public static string lblProjectNotProtected {
            get {
                return ResourceManager.GetString("lblProjectNotProtected", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protected with read and write access..
        /// </summary>
        public static string lblProjectProtectedDLOnly {
            get {
                return ResourceManager.GetString("lblProjectProtectedDLOnly", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protected with read access only..
        /// </summary>
        public static string lblProjectProtectedViewDL {
            get {
                return ResourceManager.GetString("lblProjectProtectedViewDL", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Proportional coef. (Kp).
        /// </summary>
        public static string lblProportionalCoefficient {
            get {
                return ResourceManager.GetString("lblProportionalCoefficient", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protected RAM.
        /// </summary>
        public static string lblProtectedRAM {
            get {
                return ResourceManager.GetString("lblProtectedRAM", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Protection.
        /// </summary>
        public static string lblProtectionType {
            get {
                return ResourceManager.GetString("lblProtectionType", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter password for programming of the application..
        /// </summary>
        public static string lblProvidePassword {
            get {
                return ResourceManager.GetString("lblProvidePassword", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter password to download the application to the controller..
        /// </summary>
        public static string lblProvidePasswordDownload {
            get {
                return ResourceManager.GetString("lblProvidePasswordDownload", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Enter password to modify the application in the controller..
        /// </summary>
        public static string lblProvidePasswordModify {
            get {
                return ResourceManager.GetString("lblProvidePasswordModify", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PTO CCW.
        /// </summary>
        public static string lblPtoCcw {
            get {
                return ResourceManager.GetString("lblPtoCcw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PTO CW.
        /// </summary>
        public static string lblPtoCw {
            get {
                return ResourceManager.GetString("lblPtoCw", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PTO Direction.
        /// </summary>
        public static string lblPtoDirection {
            get {
                return ResourceManager.GetString("lblPtoDirection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PTO Output mode.
        /// </summary>
        public static string lblPtoOutputMode {
            get {
                return ResourceManager.GetString("lblPtoOutputMode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse.
        /// </summary>
        public static string lblPtoPulse {
            get {
                return ResourceManager.GetString("lblPtoPulse", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pulse generators.
        /// </summary>
        public static string lblPulseGenerators {
            get {
                return ResourceManager.GetString("lblPulseGenerators", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Quick Search.
        /// </summary>
        public static string lblQuickSearch {
            get {
                return ResourceManager.GetString("lblQuickSearch", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RAM synchronized with Flash.
        /// </summary>
        public static string lblRamSynchronizedWithFlash {
            get {
                return ResourceManager.GetString("lblRamSynchronizedWithFlash", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ReadActualPositionPTO.
        /// </summary>
        public static string lblReadActualPositionPto {
            get {
                return ResourceManager.GetString("lblReadActualPositionPto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ReadActualVelocityPTO.
        /// </summary>
        public static string lblReadActualVelocityPto {
            get {
                return ResourceManager.GetString("lblReadActualVelocityPto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ReadAxisErrorPTO.
        /// </summary>
        public static string lblReadAxisErrorPto {
            get {
                return ResourceManager.GetString("lblReadAxisErrorPto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Read .
        /// </summary>
        public static string lblReadImage {
            get {
                return ResourceManager.GetString("lblReadImage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ReadMotionStatePTO.
        /// </summary>
        public static string lblReadMotionStatePto {
            get {
                return ResourceManager.GetString("lblReadMotionStatePto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ReadParameterPTO.
        /// </summary>
        public static string lblReadParameterPto {
            get {
                return ResourceManager.GetString("lblReadParameterPto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ReadStsPTO.
        /// </summary>
        public static string lblReadStsPto {
            get {
                return ResourceManager.GetString("lblReadStsPto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ReadVAR.
        /// </summary>
        public static string lblReadVarBasic {
            get {
                return ResourceManager.GetString("lblReadVarBasic", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reflex Output.
        /// </summary>
        public static string lblReflexOutput {
            get {
                return ResourceManager.GetString("lblReflexOutput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reflex output format.
        /// </summary>
        public static string lblReflexOutputFormat {
            get {
                return ResourceManager.GetString("lblReflexOutputFormat", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reflex output R.
        /// </summary>
        public static string lblReflexOutputR {
            get {
                return ResourceManager.GetString("lblReflexOutputR", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reflex output S.
        /// </summary>
        public static string lblReflexOutputS {
            get {
                return ResourceManager.GetString("lblReflexOutputS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Register Input.
        /// </summary>
        public static string lblRegisterInputIoScannerTree {
            get {
                return ResourceManager.GetString("lblRegisterInputIoScannerTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Register Output.
        /// </summary>
        public static string lblRegisterOutputIoScannerTree {
            get {
                return ResourceManager.GetString("lblRegisterOutputIoScannerTree", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Registers.
        /// </summary>
        public static string lblRegisters {
            get {
                return ResourceManager.GetString("lblRegisters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remember my choice.
        /// </summary>
        public static string lblRememberChoice {
            get {
                return ResourceManager.GetString("lblRememberChoice", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remote Servers.
        /// </summary>
        public static string lblRemoteServers {
            get {
                return ResourceManager.GetString("lblRemoteServers", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Remove.
        /// </summary>
        public static string lblRemove {
            get {
                return ResourceManager.GetString("lblRemove", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Reset.
        /// </summary>
        public static string lblReset {
            get {
                return ResourceManager.GetString("lblReset", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to ResetPTO.
        /// </summary>
        public static string lblResetPto {
            get {
                return ResourceManager.GetString("lblResetPto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Restore.
        /// </summary>
        public static string lblRestore {
            get {
                return ResourceManager.GetString("lblRestore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Automatic RTC NTP Synchronization.
        /// </summary>
        public static string lblRtcAuto {
            get {
                return ResourceManager.GetString("lblRtcAuto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RTC Connection Factor.
        /// </summary>
        public static string lblRtcConnectionFactor {
            get {
                return ResourceManager.GetString("lblRtcConnectionFactor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RTC Correction.
        /// </summary>
        public static string lblRTCCorrection {
            get {
                return ResourceManager.GetString("lblRTCCorrection", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to RTC function block.
        /// </summary>
        public static string lblRtcFunctionBlock {
            get {
                return ResourceManager.GetString("lblRtcFunctionBlock", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Manual RTC HMI Synchronization.
        /// </summary>
        public static string lblRtcManual {
            get {
                return ResourceManager.GetString("lblRtcManual", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PLC time not updated if PLC and HMI controller are not configured to same time-zone.
        /// </summary>
        public static string lblRtcPlcTimeNotUpdated {
            get {
                return ResourceManager.GetString("lblRtcPlcTimeNotUpdated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Run/Stop command.
        /// </summary>
        public static string lblRunStopInput {
            get {
                return ResourceManager.GetString("lblRunStopInput", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Sampling period.
        /// </summary>
        public static string lblSamplingPeriod {
            get {
                return ResourceManager.GetString("lblSamplingPeriod", resourceCulture);
            }
        }
    }
}
