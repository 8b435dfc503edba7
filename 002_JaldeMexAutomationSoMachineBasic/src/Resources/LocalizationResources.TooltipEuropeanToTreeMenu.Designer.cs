namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    public partial class LocalizationResources {

        public static string tooltipEuropeanSet_OpenBranch {
            get {
                return ResourceManager.GetString("tooltipEuropeanSet_OpenBranch", resourceCulture);
            }
        }

        public static string ToolTipEvent {
            get {
                return ResourceManager.GetString("ToolTipEvent", resourceCulture);
            }
        }

        public static string tooltipFallingEdge {
            get {
                return ResourceManager.GetString("tooltipFallingEdge", resourceCulture);
            }
        }

        public static string tooltipFallingEdgeBlock {
            get {
                return ResourceManager.GetString("tooltipFallingEdgeBlock", resourceCulture);
            }
        }

        public static string tooltipFastCounter {
            get {
                return ResourceManager.GetString("tooltipFastCounter", resourceCulture);
            }
        }

        public static string tooltipFrequencyGenerator {
            get {
                return ResourceManager.GetString("tooltipFrequencyGenerator", resourceCulture);
            }
        }

        public static string tooltipFunctionBlocks {
            get {
                return ResourceManager.GetString("tooltipFunctionBlocks", resourceCulture);
            }
        }

        public static string TooltipGoBackGrafcetView {
            get {
                return ResourceManager.GetString("TooltipGoBackGrafcetView", resourceCulture);
            }
        }

        public static string tooltipGrafcetStep {
            get {
                return ResourceManager.GetString("tooltipGrafcetStep", resourceCulture);
            }
        }

        public static string tooltipGrafcetStepActivationCoil {
            get {
                return ResourceManager.GetString("tooltipGrafcetStepActivationCoil", resourceCulture);
            }
        }

        public static string tooltipGrafcetStepDeactivationCoil {
            get {
                return ResourceManager.GetString("tooltipGrafcetStepDeactivationCoil", resourceCulture);
            }
        }

        public static string tooltipGrafcetStepPouError {
            get {
                return ResourceManager.GetString("tooltipGrafcetStepPouError", resourceCulture);
            }
        }

        public static string tooltipGrafcetStepPouValid {
            get {
                return ResourceManager.GetString("tooltipGrafcetStepPouValid", resourceCulture);
            }
        }

        public static string tooltipGrafcetStepPouWarning {
            get {
                return ResourceManager.GetString("tooltipGrafcetStepPouWarning", resourceCulture);
            }
        }

        public static string tooltipGrafcetStepPouWithNoCode {
            get {
                return ResourceManager.GetString("tooltipGrafcetStepPouWithNoCode", resourceCulture);
            }
        }

        public static string tooltipGrafcetTransitionRungDefault {
            get {
                return ResourceManager.GetString("tooltipGrafcetTransitionRungDefault", resourceCulture);
            }
        }

        public static string tooltipGrafcetTransitionRungError {
            get {
                return ResourceManager.GetString("tooltipGrafcetTransitionRungError", resourceCulture);
            }
        }

        public static string tooltipGrafcetTransitionRungValid {
            get {
                return ResourceManager.GetString("tooltipGrafcetTransitionRungValid", resourceCulture);
            }
        }

        public static string tooltipGrafcetTransitionRungWarning {
            get {
                return ResourceManager.GetString("tooltipGrafcetTransitionRungWarning", resourceCulture);
            }
        }

        public static string ToolTipGridBase {
            get {
                return ResourceManager.GetString("ToolTipGridBase", resourceCulture);
            }
        }

        public static string tooltipHaltPto {
            get {
                return ResourceManager.GetString("tooltipHaltPto", resourceCulture);
            }
        }

        public static string tooltipHighSpeedCounter {
            get {
                return ResourceManager.GetString("tooltipHighSpeedCounter", resourceCulture);
            }
        }

        public static string tooltipHomePto {
            get {
                return ResourceManager.GetString("tooltipHomePto", resourceCulture);
            }
        }

        public static string tooltipIncreaseColumnCount {
            get {
                return ResourceManager.GetString("tooltipIncreaseColumnCount", resourceCulture);
            }
        }

        public static string ToolTipInputs {
            get {
                return ResourceManager.GetString("ToolTipInputs", resourceCulture);
            }
        }

        public static string tooltipInsertRung {
            get {
                return ResourceManager.GetString("tooltipInsertRung", resourceCulture);
            }
        }

        public static string ToolTipIsDynamicPreset {
            get {
                return ResourceManager.GetString("ToolTipIsDynamicPreset", resourceCulture);
            }
        }

        public static string ToolTipIsRetentive {
            get {
                return ResourceManager.GetString("ToolTipIsRetentive", resourceCulture);
            }
        }

        public static string ToolTipJerkRatio {
            get {
                return ResourceManager.GetString("ToolTipJerkRatio", resourceCulture);
            }
        }

        public static string tooltipJump {
            get {
                return ResourceManager.GetString("tooltipJump", resourceCulture);
            }
        }

        public static string tooltipJumpCn {
            get {
                return ResourceManager.GetString("tooltipJumpCn", resourceCulture);
            }
        }

        public static string tooltipLine {
            get {
                return ResourceManager.GetString("tooltipLine", resourceCulture);
            }
        }

        public static string tooltipMcJogAtv {
            get {
                return ResourceManager.GetString("tooltipMcJogAtv", resourceCulture);
            }
        }

        public static string tooltipMcMoveVelAtv {
            get {
                return ResourceManager.GetString("tooltipMcMoveVelAtv", resourceCulture);
            }
        }

        public static string tooltipMcPowerAtv {
            get {
                return ResourceManager.GetString("tooltipMcPowerAtv", resourceCulture);
            }
        }

        public static string tooltipMcReadMotionStateAtv {
            get {
                return ResourceManager.GetString("tooltipMcReadMotionStateAtv", resourceCulture);
            }
        }

        public static string tooltipMcReadStatusAtv {
            get {
                return ResourceManager.GetString("tooltipMcReadStatusAtv", resourceCulture);
            }
        }

        public static string tooltipMcResetAtv {
            get {
                return ResourceManager.GetString("tooltipMcResetAtv", resourceCulture);
            }
        }

        public static string tooltipMcStopAtv {
            get {
                return ResourceManager.GetString("tooltipMcStopAtv", resourceCulture);
            }
        }

        public static string tooltipMessage {
            get {
                return ResourceManager.GetString("tooltipMessage", resourceCulture);
            }
        }

        public static string tooltipMessageBlock {
            get {
                return ResourceManager.GetString("tooltipMessageBlock", resourceCulture);
            }
        }

        public static string tooltipModbusMappingAvailableFL32AndHigher {
            get {
                return ResourceManager.GetString("tooltipModbusMappingAvailableFL32AndHigher", resourceCulture);
            }
        }

        public static string tooltipModulationPulse {
            get {
                return ResourceManager.GetString("tooltipModulationPulse", resourceCulture);
            }
        }

        public static string tooltipMotionTaskPto {
            get {
                return ResourceManager.GetString("tooltipMotionTaskPto", resourceCulture);
            }
        }

        public static string tooltipMotionTaskTables {
            get {
                return ResourceManager.GetString("tooltipMotionTaskTables", resourceCulture);
            }
        }

        public static string tooltipMoveAbsolutePto {
            get {
                return ResourceManager.GetString("tooltipMoveAbsolutePto", resourceCulture);
            }
        }

        public static string tooltipMoveRelativePto {
            get {
                return ResourceManager.GetString("tooltipMoveRelativePto", resourceCulture);
            }
        }

        public static string tooltipMoveVelocityPto {
            get {
                return ResourceManager.GetString("tooltipMoveVelocityPto", resourceCulture);
            }
        }

        public static string tooltipNeedSoMove {
            get {
                return ResourceManager.GetString("tooltipNeedSoMove", resourceCulture);
            }
        }

        public static string tooltipNegatedCoil {
            get {
                return ResourceManager.GetString("tooltipNegatedCoil", resourceCulture);
            }
        }

        public static string tooltipNegatedContact {
            get {
                return ResourceManager.GetString("tooltipNegatedContact", resourceCulture);
            }
        }

        public static string ToolTipNetworkObjectFallback {
            get {
                return ResourceManager.GetString("ToolTipNetworkObjectFallback", resourceCulture);
            }
        }

        public static string ToolTipNextStep {
            get {
                return ResourceManager.GetString("ToolTipNextStep", resourceCulture);
            }
        }

        public static string tooltipNot {
            get {
                return ResourceManager.GetString("tooltipNot", resourceCulture);
            }
        }

        public static string tooltipObjectConfigured {
            get {
                return ResourceManager.GetString("tooltipObjectConfigured", resourceCulture);
            }
        }

        public static string tooltipOpen {
            get {
                return ResourceManager.GetString("tooltipOpen", resourceCulture);
            }
        }

        public static string tooltipOperation {
            get {
                return ResourceManager.GetString("tooltipOperation", resourceCulture);
            }
        }

        public static string tooltipOther {
            get {
                return ResourceManager.GetString("tooltipOther", resourceCulture);
            }
        }

        public static string ToolTipOutputBit {
            get {
                return ResourceManager.GetString("ToolTipOutputBit", resourceCulture);
            }
        }

        public static string ToolTipPid {
            get {
                return ResourceManager.GetString("ToolTipPid", resourceCulture);
            }
        }

        public static string ToolTipPos {
            get {
                return ResourceManager.GetString("ToolTipPos", resourceCulture);
            }
        }

        public static string tooltipPowerPto {
            get {
                return ResourceManager.GetString("tooltipPowerPto", resourceCulture);
            }
        }

        public static string ToolTipPreset {
            get {
                return ResourceManager.GetString("ToolTipPreset", resourceCulture);
            }
        }

        public static string tooltipPtoObjectUsedInMotionTable {
            get {
                return ResourceManager.GetString("tooltipPtoObjectUsedInMotionTable", resourceCulture);
            }
        }

        public static string ToolTipPtoType {
            get {
                return ResourceManager.GetString("ToolTipPtoType", resourceCulture);
            }
        }

        public static string tooltipPulse {
            get {
                return ResourceManager.GetString("tooltipPulse", resourceCulture);
            }
        }

        public static string tooltipReadActualPositionPto {
            get {
                return ResourceManager.GetString("tooltipReadActualPositionPto", resourceCulture);
            }
        }

        public static string tooltipReadActualVelocityPto {
            get {
                return ResourceManager.GetString("tooltipReadActualVelocityPto", resourceCulture);
            }
        }

        public static string tooltipReadAxisErrorPto {
            get {
                return ResourceManager.GetString("tooltipReadAxisErrorPto", resourceCulture);
            }
        }

        public static string tooltipReadMotionStatePto {
            get {
                return ResourceManager.GetString("tooltipReadMotionStatePto", resourceCulture);
            }
        }

        public static string tooltipReadParameterPto {
            get {
                return ResourceManager.GetString("tooltipReadParameterPto", resourceCulture);
            }
        }

        public static string tooltipReadStsPto {
            get {
                return ResourceManager.GetString("tooltipReadStsPto", resourceCulture);
            }
        }

        public static string tooltipReadVarBasic {
            get {
                return ResourceManager.GetString("tooltipReadVarBasic", resourceCulture);
            }
        }

        public static string tooltipReduceColumnCount {
            get {
                return ResourceManager.GetString("tooltipReduceColumnCount", resourceCulture);
            }
        }

        public static string tooltipRegister {
            get {
                return ResourceManager.GetString("tooltipRegister", resourceCulture);
            }
        }

        public static string TooltipRenameUdfbInstanceRestriction {
            get {
                return ResourceManager.GetString("TooltipRenameUdfbInstanceRestriction", resourceCulture);
            }
        }

        public static string tooltipResetCoil {
            get {
                return ResourceManager.GetString("tooltipResetCoil", resourceCulture);
            }
        }

        public static string tooltipResetPto {
            get {
                return ResourceManager.GetString("tooltipResetPto", resourceCulture);
            }
        }

        public static string tooltipRisingEdge {
            get {
                return ResourceManager.GetString("tooltipRisingEdge", resourceCulture);
            }
        }

        public static string tooltipRisingEdgeBlock {
            get {
                return ResourceManager.GetString("tooltipRisingEdgeBlock", resourceCulture);
            }
        }

        public static string tooltipRtcFunctionBlock {
            get {
                return ResourceManager.GetString("tooltipRtcFunctionBlock", resourceCulture);
            }
        }

        public static string tooltipRungLabel {
            get {
                return ResourceManager.GetString("tooltipRungLabel", resourceCulture);
            }
        }

        public static string tooltipRungStatus {
            get {
                return ResourceManager.GetString("tooltipRungStatus", resourceCulture);
            }
        }

        public static string ToolTipS0 {
            get {
                return ResourceManager.GetString("ToolTipS0", resourceCulture);
            }
        }

        public static string ToolTipS1 {
            get {
                return ResourceManager.GetString("ToolTipS1", resourceCulture);
            }
        }

        public static string ToolTipSCHEndDay {
            get {
                return ResourceManager.GetString("ToolTipSCHEndDay", resourceCulture);
            }
        }

        public static string ToolTipSCHEndMonth {
            get {
                return ResourceManager.GetString("ToolTipSCHEndMonth", resourceCulture);
            }
        }

        public static string ToolTipSCHEndTime {
            get {
                return ResourceManager.GetString("ToolTipSCHEndTime", resourceCulture);
            }
        }

        public static string ToolTipSCHFriday {
            get {
                return ResourceManager.GetString("ToolTipSCHFriday", resourceCulture);
            }
        }

        public static string ToolTipSCHMonday {
            get {
                return ResourceManager.GetString("ToolTipSCHMonday", resourceCulture);
            }
        }

        public static string ToolTipSCHSaturday {
            get {
                return ResourceManager.GetString("ToolTipSCHSaturday", resourceCulture);
            }
        }

        public static string ToolTipSCHStartTime {
            get {
                return ResourceManager.GetString("ToolTipSCHStartTime", resourceCulture);
            }
        }

        public static string ToolTipSCHSunday {
            get {
                return ResourceManager.GetString("ToolTipSCHSunday", resourceCulture);
            }
        }

        public static string ToolTipSCHThursday {
            get {
                return ResourceManager.GetString("ToolTipSCHThursday", resourceCulture);
            }
        }

        public static string ToolTipSCHTuesday {
            get {
                return ResourceManager.GetString("ToolTipSCHTuesday", resourceCulture);
            }
        }

        public static string ToolTipSCHWednesday {
            get {
                return ResourceManager.GetString("ToolTipSCHWednesday", resourceCulture);
            }
        }

        public static string tooltipSelectionMode {
            get {
                return ResourceManager.GetString("tooltipSelectionMode", resourceCulture);
            }
        }

        public static string tooltipSendPassword {
            get {
                return ResourceManager.GetString("tooltipSendPassword", resourceCulture);
            }
        }

        public static string tooltipSendRecvMsgBasic {
            get {
                return ResourceManager.GetString("tooltipSendRecvMsgBasic", resourceCulture);
            }
        }

        public static string tooltipSendRecvSMS {
            get {
                return ResourceManager.GetString("tooltipSendRecvSMS", resourceCulture);
            }
        }

        public static string tooltipSetCoil {
            get {
                return ResourceManager.GetString("tooltipSetCoil", resourceCulture);
            }
        }

        public static string tooltipSetPositionPto {
            get {
                return ResourceManager.GetString("tooltipSetPositionPto", resourceCulture);
            }
        }

        public static string tooltipShiftBitRegister {
            get {
                return ResourceManager.GetString("tooltipShiftBitRegister", resourceCulture);
            }
        }

        public static string tooltipShort {
            get {
                return ResourceManager.GetString("tooltipShort", resourceCulture);
            }
        }

        public static string ToolTipSoftwareObject {
            get {
                return ResourceManager.GetString("ToolTipSoftwareObject", resourceCulture);
            }
        }

        public static string ToolTipStartDay {
            get {
                return ResourceManager.GetString("ToolTipStartDay", resourceCulture);
            }
        }

        public static string ToolTipStartMonth {
            get {
                return ResourceManager.GetString("ToolTipStartMonth", resourceCulture);
            }
        }

        public static string tooltipStepCounter {
            get {
                return ResourceManager.GetString("tooltipStepCounter", resourceCulture);
            }
        }

        public static string ToolTipStepNumber {
            get {
                return ResourceManager.GetString("ToolTipStepNumber", resourceCulture);
            }
        }

        public static string tooltipStopPto {
            get {
                return ResourceManager.GetString("tooltipStopPto", resourceCulture);
            }
        }

        public static string ToolTipSymbol {
            get {
                return ResourceManager.GetString("ToolTipSymbol", resourceCulture);
            }
        }

        public static string ToolTipSymbolSymbolInUse {
            get {
                return ResourceManager.GetString("ToolTipSymbolSymbolInUse", resourceCulture);
            }
        }

        public static string ToolTipT {
            get {
                return ResourceManager.GetString("ToolTipT", resourceCulture);
            }
        }

        public static string ToolTipTimeBase {
            get {
                return ResourceManager.GetString("ToolTipTimeBase", resourceCulture);
            }
        }

        public static string tooltipTimer {
            get {
                return ResourceManager.GetString("tooltipTimer", resourceCulture);
            }
        }

        public static string tooltipTouchProbePto {
            get {
                return ResourceManager.GetString("tooltipTouchProbePto", resourceCulture);
            }
        }

        public static string ToolTipType {
            get {
                return ResourceManager.GetString("ToolTipType", resourceCulture);
            }
        }

        public static string tooltipUpdateNeedDisconnected {
            get {
                return ResourceManager.GetString("tooltipUpdateNeedDisconnected", resourceCulture);
            }
        }

        public static string ToolTipUsed {
            get {
                return ResourceManager.GetString("ToolTipUsed", resourceCulture);
            }
        }

        public static string tooltipUserFunctionBlock {
            get {
                return ResourceManager.GetString("tooltipUserFunctionBlock", resourceCulture);
            }
        }

        public static string ToolTipValue {
            get {
                return ResourceManager.GetString("ToolTipValue", resourceCulture);
            }
        }

        public static string ToolTipVel {
            get {
                return ResourceManager.GetString("ToolTipVel", resourceCulture);
            }
        }

        public static string tooltipWriteParameterPto {
            get {
                return ResourceManager.GetString("tooltipWriteParameterPto", resourceCulture);
            }
        }

        public static string tooltipWriteReadVarBasic {
            get {
                return ResourceManager.GetString("tooltipWriteReadVarBasic", resourceCulture);
            }
        }

        public static string tooltipWriteVarBasic {
            get {
                return ResourceManager.GetString("tooltipWriteVarBasic", resourceCulture);
            }
        }

        public static string tooltipXor {
            get {
                return ResourceManager.GetString("tooltipXor", resourceCulture);
            }
        }

        public static string tooltipXorf {
            get {
                return ResourceManager.GetString("tooltipXorf", resourceCulture);
            }
        }

        public static string tooltipXorn {
            get {
                return ResourceManager.GetString("tooltipXorn", resourceCulture);
            }
        }

        public static string tooltipXorr {
            get {
                return ResourceManager.GetString("tooltipXorr", resourceCulture);
            }
        }

        public static string Top {
            get {
                return ResourceManager.GetString("Top", resourceCulture);
            }
        }

        public static string TraceAutoRangeOrdinate {
            get {
                return ResourceManager.GetString("TraceAutoRangeOrdinate", resourceCulture);
            }
        }

        public static string TraceBinaryData {
            get {
                return ResourceManager.GetString("TraceBinaryData", resourceCulture);
            }
        }

        public static string TraceBtnExportDatas {
            get {
                return ResourceManager.GetString("TraceBtnExportDatas", resourceCulture);
            }
        }

        public static string TraceExportData {
            get {
                return ResourceManager.GetString("TraceExportData", resourceCulture);
            }
        }

        public static string TraceExportDatasTitle {
            get {
                return ResourceManager.GetString("TraceExportDatasTitle", resourceCulture);
            }
        }

        public static string TraceExportFileAlreadyExistsMessage {
            get {
                return ResourceManager.GetString("TraceExportFileAlreadyExistsMessage", resourceCulture);
            }
        }

        public static string TraceExportFileAlreadyExistsTitle {
            get {
                return ResourceManager.GetString("TraceExportFileAlreadyExistsTitle", resourceCulture);
            }
        }

        public static string TraceLabelExportDatas {
            get {
                return ResourceManager.GetString("TraceLabelExportDatas", resourceCulture);
            }
        }

        public static string TraceLabelExportFileName {
            get {
                return ResourceManager.GetString("TraceLabelExportFileName", resourceCulture);
            }
        }

        public static string TraceLimitExceedToolTip {
            get {
                return ResourceManager.GetString("TraceLimitExceedToolTip", resourceCulture);
            }
        }

        public static string TraceMaximum {
            get {
                return ResourceManager.GetString("TraceMaximum", resourceCulture);
            }
        }

        public static string TraceMinimum {
            get {
                return ResourceManager.GetString("TraceMinimum", resourceCulture);
            }
        }

        public static string TraceOrdinateIsNotANumber {
            get {
                return ResourceManager.GetString("TraceOrdinateIsNotANumber", resourceCulture);
            }
        }

        public static string TraceOrdinateMinHigherThanMax {
            get {
                return ResourceManager.GetString("TraceOrdinateMinHigherThanMax", resourceCulture);
            }
        }

        public static string TraceRealData {
            get {
                return ResourceManager.GetString("TraceRealData", resourceCulture);
            }
        }

        public static string TraceRecordingTime {
            get {
                return ResourceManager.GetString("TraceRecordingTime", resourceCulture);
            }
        }

        public static string TraceReset {
            get {
                return ResourceManager.GetString("TraceReset", resourceCulture);
            }
        }

        public static string TraceSaveBeforeClosing {
            get {
                return ResourceManager.GetString("TraceSaveBeforeClosing", resourceCulture);
            }
        }

        public static string TraceSaveBeforeClosingTitle {
            get {
                return ResourceManager.GetString("TraceSaveBeforeClosingTitle", resourceCulture);
            }
        }

        public static string TraceStart {
            get {
                return ResourceManager.GetString("TraceStart", resourceCulture);
            }
        }

        public static string TraceStartingPlcTime {
            get {
                return ResourceManager.GetString("TraceStartingPlcTime", resourceCulture);
            }
        }

        public static string TraceStartingRelativeTime {
            get {
                return ResourceManager.GetString("TraceStartingRelativeTime", resourceCulture);
            }
        }

        public static string TraceStartingTime {
            get {
                return ResourceManager.GetString("TraceStartingTime", resourceCulture);
            }
        }

        public static string TraceStop {
            get {
                return ResourceManager.GetString("TraceStop", resourceCulture);
            }
        }

        public static string TraceTimeBase {
            get {
                return ResourceManager.GetString("TraceTimeBase", resourceCulture);
            }
        }

        public static string TraceTimeBaseValue {
            get {
                return ResourceManager.GetString("TraceTimeBaseValue", resourceCulture);
            }
        }

        public static string TraceTlpChoosePath {
            get {
                return ResourceManager.GetString("TraceTlpChoosePath", resourceCulture);
            }
        }

        public static string TraceWindowTitle {
            get {
                return ResourceManager.GetString("TraceWindowTitle", resourceCulture);
            }
        }

        public static string treeMenuAddGrafcet {
            get {
                return ResourceManager.GetString("treeMenuAddGrafcet", resourceCulture);
            }
        }

        public static string treeMenuAddPage {
            get {
                return ResourceManager.GetString("treeMenuAddPage", resourceCulture);
            }
        }

        public static string treeMenuAddPou {
            get {
                return ResourceManager.GetString("treeMenuAddPou", resourceCulture);
            }
        }

        public static string treeMenuAddRung {
            get {
                return ResourceManager.GetString("treeMenuAddRung", resourceCulture);
            }
        }

        public static string treeMenuAddRungObjectsToWatchList {
            get {
                return ResourceManager.GetString("treeMenuAddRungObjectsToWatchList", resourceCulture);
            }
        }

        public static string treeMenuAddSubroutine {
            get {
                return ResourceManager.GetString("treeMenuAddSubroutine", resourceCulture);
            }
        }

        public static string treeMenuAddWatchList {
            get {
                return ResourceManager.GetString("treeMenuAddWatchList", resourceCulture);
            }
        }

        public static string treeMenuAssignFreePou {
            get {
                return ResourceManager.GetString("treeMenuAssignFreePou", resourceCulture);
            }
        }

        public static string treeMenuCloseAllWatchListViews {
            get {
                return ResourceManager.GetString("treeMenuCloseAllWatchListViews", resourceCulture);
            }
        }

        public static string treeMenuCollapse {
            get {
                return ResourceManager.GetString("treeMenuCollapse", resourceCulture);
            }
        }

        public static string treeMenuCompile {
            get {
                return ResourceManager.GetString("treeMenuCompile", resourceCulture);
            }
        }

        public static string treeMenuConvertToGrafcet {
            get {
                return ResourceManager.GetString("treeMenuConvertToGrafcet", resourceCulture);
            }
        }

        public static string treeMenuConvertToIlLadder {
            get {
                return ResourceManager.GetString("treeMenuConvertToIlLadder", resourceCulture);
            }
        }

        public static string treeMenuCopyGrafcetPou {
            get {
                return ResourceManager.GetString("treeMenuCopyGrafcetPou", resourceCulture);
            }
        }

        public static string treeMenuCopyGrafcetPous {
            get {
                return ResourceManager.GetString("treeMenuCopyGrafcetPous", resourceCulture);
            }
        }

        public static string treeMenuCopyPou {
            get {
                return ResourceManager.GetString("treeMenuCopyPou", resourceCulture);
            }
        }

        public static string treeMenuCopyPous {
            get {
                return ResourceManager.GetString("treeMenuCopyPous", resourceCulture);
            }
        }

        public static string treeMenuCopyRung {
            get {
                return ResourceManager.GetString("treeMenuCopyRung", resourceCulture);
            }
        }

        public static string treeMenuCopyRungs {
            get {
                return ResourceManager.GetString("treeMenuCopyRungs", resourceCulture);
            }
        }

        public static string treeMenuCopyUserFunctionPou {
            get {
                return ResourceManager.GetString("treeMenuCopyUserFunctionPou", resourceCulture);
            }
        }

        public static string treeMenuCopyUserFunctionPous {
            get {
                return ResourceManager.GetString("treeMenuCopyUserFunctionPous", resourceCulture);
            }
        }

        public static string treeMenuCutGrafcetPou {
            get {
                return ResourceManager.GetString("treeMenuCutGrafcetPou", resourceCulture);
            }
        }

        public static string treeMenuCutGrafcetPous {
            get {
                return ResourceManager.GetString("treeMenuCutGrafcetPous", resourceCulture);
            }
        }

        public static string treeMenuCutPou {
            get {
                return ResourceManager.GetString("treeMenuCutPou", resourceCulture);
            }
        }

        public static string treeMenuCutPous {
            get {
                return ResourceManager.GetString("treeMenuCutPous", resourceCulture);
            }
        }

        public static string treeMenuCutRung {
            get {
                return ResourceManager.GetString("treeMenuCutRung", resourceCulture);
            }
        }

        public static string treeMenuCutRungs {
            get {
                return ResourceManager.GetString("treeMenuCutRungs", resourceCulture);
            }
        }

        public static string treeMenuCutUserFunctionPou {
            get {
                return ResourceManager.GetString("treeMenuCutUserFunctionPou", resourceCulture);
            }
        }

        public static string treeMenuCutUserFunctionPous {
            get {
                return ResourceManager.GetString("treeMenuCutUserFunctionPous", resourceCulture);
            }
        }

        public static string treeMenuDeleteGrafcetPou {
            get {
                return ResourceManager.GetString("treeMenuDeleteGrafcetPou", resourceCulture);
            }
        }

        public static string treeMenuDeleteGrafcetPous {
            get {
                return ResourceManager.GetString("treeMenuDeleteGrafcetPous", resourceCulture);
            }
        }

        public static string treeMenuDeletePou {
            get {
                return ResourceManager.GetString("treeMenuDeletePou", resourceCulture);
            }
        }

        public static string treeMenuDeletePous {
            get {
                return ResourceManager.GetString("treeMenuDeletePous", resourceCulture);
            }
        }

        public static string treeMenuDeleteRung {
            get {
                return ResourceManager.GetString("treeMenuDeleteRung", resourceCulture);
            }
        }

        public static string treeMenuDeleteRungs {
            get {
                return ResourceManager.GetString("treeMenuDeleteRungs", resourceCulture);
            }
        }

        public static string treeMenuDeleteUserFunctionPou {
            get {
                return ResourceManager.GetString("treeMenuDeleteUserFunctionPou", resourceCulture);
            }
        }

        public static string treeMenuDeleteUserFunctionPous {
            get {
                return ResourceManager.GetString("treeMenuDeleteUserFunctionPous", resourceCulture);
            }
        }

        public static string treeMenuDuplicateWatchListView {
            get {
                return ResourceManager.GetString("treeMenuDuplicateWatchListView", resourceCulture);
            }
        }

        public static string treeMenuDuplicateWatchListViews {
            get {
                return ResourceManager.GetString("treeMenuDuplicateWatchListViews", resourceCulture);
            }
        }

        public static string treeMenuExpand {
            get {
                return ResourceManager.GetString("treeMenuExpand", resourceCulture);
            }
        }

        public static string treeMenuExportPage {
            get {
                return ResourceManager.GetString("treeMenuExportPage", resourceCulture);
            }
        }

        public static string treeMenuImportPage {
            get {
                return ResourceManager.GetString("treeMenuImportPage", resourceCulture);
            }
        }

        public static string treeMenuInsertGrafcet {
            get {
                return ResourceManager.GetString("treeMenuInsertGrafcet", resourceCulture);
            }
        }

        public static string treeMenuInsertPou {
            get {
                return ResourceManager.GetString("treeMenuInsertPou", resourceCulture);
            }
        }

        public static string treeMenuInsertRung {
            get {
                return ResourceManager.GetString("treeMenuInsertRung", resourceCulture);
            }
        }

        public static string treeMenuInsertUserFunction {
            get {
                return ResourceManager.GetString("treeMenuInsertUserFunction", resourceCulture);
            }
        }

        public static string treeMenuMoveDownGrafcetPou {
            get {
                return ResourceManager.GetString("treeMenuMoveDownGrafcetPou", resourceCulture);
            }
        }

        public static string treeMenuMoveDownGrafcetPous {
            get {
                return ResourceManager.GetString("treeMenuMoveDownGrafcetPous", resourceCulture);
            }
        }

        public static string treeMenuMoveDownPou {
            get {
                return ResourceManager.GetString("treeMenuMoveDownPou", resourceCulture);
            }
        }

        public static string treeMenuMoveDownPous {
            get {
                return ResourceManager.GetString("treeMenuMoveDownPous", resourceCulture);
            }
        }

        public static string treeMenuMoveDownRung {
            get {
                return ResourceManager.GetString("treeMenuMoveDownRung", resourceCulture);
            }
        }

        public static string treeMenuMoveDownRungs {
            get {
                return ResourceManager.GetString("treeMenuMoveDownRungs", resourceCulture);
            }
        }

        public static string treeMenuMoveUpGrafcetPou {
            get {
                return ResourceManager.GetString("treeMenuMoveUpGrafcetPou", resourceCulture);
            }
        }

        public static string treeMenuMoveUpGrafcetPous {
            get {
                return ResourceManager.GetString("treeMenuMoveUpGrafcetPous", resourceCulture);
            }
        }

        public static string treeMenuMoveUpPou {
            get {
                return ResourceManager.GetString("treeMenuMoveUpPou", resourceCulture);
            }
        }

        public static string treeMenuMoveUpPous {
            get {
                return ResourceManager.GetString("treeMenuMoveUpPous", resourceCulture);
            }
        }

        public static string treeMenuMoveUpRung {
            get {
                return ResourceManager.GetString("treeMenuMoveUpRung", resourceCulture);
            }
        }
    }
}
