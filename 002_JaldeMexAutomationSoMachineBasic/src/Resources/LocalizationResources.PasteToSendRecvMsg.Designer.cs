namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources {
    public partial class LocalizationResources {
        
        public static string PasteInstructions {
            get {
                return ResourceManager.GetString("PasteInstructions", resourceCulture);
            }
        }
        
        public static string PasteLine {
            get {
                return ResourceManager.GetString("PasteLine", resourceCulture);
            }
        }
        
        public static string PasteTransitionRungContentHeader {
            get {
                return ResourceManager.GetString("PasteTransitionRungContentHeader", resourceCulture);
            }
        }
        
        public static string PasteUserFunctionBlocksTreeItem {
            get {
                return ResourceManager.GetString("PasteUserFunctionBlocksTreeItem", resourceCulture);
            }
        }
        
        public static string PasteUserFunctionBlockTreeItem {
            get {
                return ResourceManager.GetString("PasteUserFunctionBlockTreeItem", resourceCulture);
            }
        }
        
        public static string PcConfigurationPropertyValue {
            get {
                return ResourceManager.GetString("PcConfigurationPropertyValue", resourceCulture);
            }
        }
        
        public static string PcIlCode {
            get {
                return ResourceManager.GetString("PcIlCode", resourceCulture);
            }
        }
        
        public static string PcOnlyElement {
            get {
                return ResourceManager.GetString("PcOnlyElement", resourceCulture);
            }
        }
        
        public static string PcPlcReplacedElement {
            get {
                return ResourceManager.GetString("PcPlcReplacedElement", resourceCulture);
            }
        }
        
        public static string PidControllerButtonText {
            get {
                return ResourceManager.GetString("PidControllerButtonText", resourceCulture);
            }
        }
        
        public static string PlcConfigurationPropertyValue {
            get {
                return ResourceManager.GetString("PlcConfigurationPropertyValue", resourceCulture);
            }
        }
        
        public static string PlcIlCode {
            get {
                return ResourceManager.GetString("PlcIlCode", resourceCulture);
            }
        }
        
        public static string PlcOnlyElement {
            get {
                return ResourceManager.GetString("PlcOnlyElement", resourceCulture);
            }
        }
        
        public static string PouRungName {
            get {
                return ResourceManager.GetString("PouRungName", resourceCulture);
            }
        }
        
        public static string PreventDownloadForSecurityReasonsDesc {
            get {
                return ResourceManager.GetString("PreventDownloadForSecurityReasonsDesc", resourceCulture);
            }
        }
        
        public static string PreventDownloadForSecurityReasonsMessage {
            get {
                return ResourceManager.GetString("PreventDownloadForSecurityReasonsMessage", resourceCulture);
            }
        }
        
        public static string programEditorBackupOnlineChange {
            get {
                return ResourceManager.GetString("programEditorBackupOnlineChange", resourceCulture);
            }
        }
        
        public static string programEditorBackupOnlineChangeTooltip {
            get {
                return ResourceManager.GetString("programEditorBackupOnlineChangeTooltip", resourceCulture);
            }
        }
        
        public static string programEditorEmptyPouText {
            get {
                return ResourceManager.GetString("programEditorEmptyPouText", resourceCulture);
            }
        }
        
        public static string programEditorNoSelectedFreePouText {
            get {
                return ResourceManager.GetString("programEditorNoSelectedFreePouText", resourceCulture);
            }
        }
        
        public static string programEditorNoSelectedPouText {
            get {
                return ResourceManager.GetString("programEditorNoSelectedPouText", resourceCulture);
            }
        }
        
        public static string programEditorPouCommentTooltip {
            get {
                return ResourceManager.GetString("programEditorPouCommentTooltip", resourceCulture);
            }
        }
        
        public static string programEditorSendLadderOnlineChange {
            get {
                return ResourceManager.GetString("programEditorSendLadderOnlineChange", resourceCulture);
            }
        }
        
        public static string programEditorSendLadderOnlineChangeTooltip {
            get {
                return ResourceManager.GetString("programEditorSendLadderOnlineChangeTooltip", resourceCulture);
            }
        }
        
        public static string programEditorSrNumberLabel {
            get {
                return ResourceManager.GetString("programEditorSrNumberLabel", resourceCulture);
            }
        }
        
        public static string programEditorUndoLadderOnlineChange {
            get {
                return ResourceManager.GetString("programEditorUndoLadderOnlineChange", resourceCulture);
            }
        }
        
        public static string programEditorUndoLadderOnlineChangeTooltip {
            get {
                return ResourceManager.GetString("programEditorUndoLadderOnlineChangeTooltip", resourceCulture);
            }
        }
        
        public static string programWorkspaceNoSelectedViewText {
            get {
                return ResourceManager.GetString("programWorkspaceNoSelectedViewText", resourceCulture);
            }
        }
        
        public static string ProjectConfigurationPropertyValue {
            get {
                return ResourceManager.GetString("ProjectConfigurationPropertyValue", resourceCulture);
            }
        }
        
        public static string ProjectFileReplacedElement {
            get {
                return ResourceManager.GetString("ProjectFileReplacedElement", resourceCulture);
            }
        }
        
        public static string ProjectIlCode {
            get {
                return ResourceManager.GetString("ProjectIlCode", resourceCulture);
            }
        }
        
        public static string ProjectOnlyElement {
            get {
                return ResourceManager.GetString("ProjectOnlyElement", resourceCulture);
            }
        }
        
        public static string PtoAccelerationHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoAccelerationHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoAxisHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoAxisHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoAxisNone {
            get {
                return ResourceManager.GetString("PtoAxisNone", resourceCulture);
            }
        }
        
        public static string PtoAxisStateAxisNotConfigured {
            get {
                return ResourceManager.GetString("PtoAxisStateAxisNotConfigured", resourceCulture);
            }
        }
        
        public static string PtoAxisStateContinuousMotion {
            get {
                return ResourceManager.GetString("PtoAxisStateContinuousMotion", resourceCulture);
            }
        }
        
        public static string PtoAxisStateDisabled {
            get {
                return ResourceManager.GetString("PtoAxisStateDisabled", resourceCulture);
            }
        }
        
        public static string PtoAxisStateDiscreteMotion {
            get {
                return ResourceManager.GetString("PtoAxisStateDiscreteMotion", resourceCulture);
            }
        }
        
        public static string PtoAxisStateErrorStop {
            get {
                return ResourceManager.GetString("PtoAxisStateErrorStop", resourceCulture);
            }
        }
        
        public static string PtoAxisStateHoming {
            get {
                return ResourceManager.GetString("PtoAxisStateHoming", resourceCulture);
            }
        }
        
        public static string PtoAxisStateStandStill {
            get {
                return ResourceManager.GetString("PtoAxisStateStandStill", resourceCulture);
            }
        }
        
        public static string PtoAxisStateStopping {
            get {
                return ResourceManager.GetString("PtoAxisStateStopping", resourceCulture);
            }
        }
        
        public static string PtoBufferModeAborting {
            get {
                return ResourceManager.GetString("PtoBufferModeAborting", resourceCulture);
            }
        }
        
        public static string PtoBufferModeBlendingPrevious {
            get {
                return ResourceManager.GetString("PtoBufferModeBlendingPrevious", resourceCulture);
            }
        }
        
        public static string PtoBufferModeBuffered {
            get {
                return ResourceManager.GetString("PtoBufferModeBuffered", resourceCulture);
            }
        }
        
        public static string PtoBufferModeBufferedDelay {
            get {
                return ResourceManager.GetString("PtoBufferModeBufferedDelay", resourceCulture);
            }
        }
        
        public static string PtoBufferModeHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoBufferModeHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoBufferModeTrigger {
            get {
                return ResourceManager.GetString("PtoBufferModeTrigger", resourceCulture);
            }
        }
        
        public static string PtoDecelerationHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoDecelerationHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoDirectionHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoDirectionHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoDirectionMcNegativeDirection {
            get {
                return ResourceManager.GetString("PtoDirectionMcNegativeDirection", resourceCulture);
            }
        }
        
        public static string PtoDirectionMcPositiveDirection {
            get {
                return ResourceManager.GetString("PtoDirectionMcPositiveDirection", resourceCulture);
            }
        }
        
        public static string PtoDistanceHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoDistanceHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoEnableProbeInput {
            get {
                return ResourceManager.GetString("PtoEnableProbeInput", resourceCulture);
            }
        }
        
        public static string PtoEnableRefInput {
            get {
                return ResourceManager.GetString("PtoEnableRefInput", resourceCulture);
            }
        }
        
        public static string PtoEnableSwLimits {
            get {
                return ResourceManager.GetString("PtoEnableSwLimits", resourceCulture);
            }
        }
        
        public static string PtoEnableZPhaseInput {
            get {
                return ResourceManager.GetString("PtoEnableZPhaseInput", resourceCulture);
            }
        }
        
        public static string PtoEndStepHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoEndStepHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoErrorIdApplicationStopped {
            get {
                return ResourceManager.GetString("PtoErrorIdApplicationStopped", resourceCulture);
            }
        }
        
        public static string PtoErrorIdDisabledAxis {
            get {
                return ResourceManager.GetString("PtoErrorIdDisabledAxis", resourceCulture);
            }
        }
        
        public static string PtoErrorIdErrorStopActive {
            get {
                return ResourceManager.GetString("PtoErrorIdErrorStopActive", resourceCulture);
            }
        }
        
        public static string PtoErrorIdHomingError {
            get {
                return ResourceManager.GetString("PtoErrorIdHomingError", resourceCulture);
            }
        }
        
        public static string PtoErrorIdHwPositionLimitN {
            get {
                return ResourceManager.GetString("PtoErrorIdHwPositionLimitN", resourceCulture);
            }
        }
        
        public static string PtoErrorIdHwPositionLimitP {
            get {
                return ResourceManager.GetString("PtoErrorIdHwPositionLimitP", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInternalError {
            get {
                return ResourceManager.GetString("PtoErrorIdInternalError", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidAbsolute {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidAbsolute", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidAccelerationValue {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidAccelerationValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidAxis {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidAxis", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidBufferModeValue {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidBufferModeValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidDecelerationValue {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidDecelerationValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidDirectionValue {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidDirectionValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidHomeMode {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidHomeMode", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidHomingConf {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidHomingConf", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidParameter {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidParameter", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidParameterValue {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidParameterValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidPositionValue {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidPositionValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidProbeConf {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidProbeConf", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidSetPosition {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidSetPosition", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidStepMotionTask {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidStepMotionTask", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidTransition {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidTransition", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidTransitionMotionTask {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidTransitionMotionTask", resourceCulture);
            }
        }
        
        public static string PtoErrorIdInvalidVelocityValue {
            get {
                return ResourceManager.GetString("PtoErrorIdInvalidVelocityValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdMotionQueueFull {
            get {
                return ResourceManager.GetString("PtoErrorIdMotionQueueFull", resourceCulture);
            }
        }
        
        public static string PtoErrorIdNoError {
            get {
                return ResourceManager.GetString("PtoErrorIdNoError", resourceCulture);
            }
        }
        
        public static string PtoErrorIdOutputProtection {
            get {
                return ResourceManager.GetString("PtoErrorIdOutputProtection", resourceCulture);
            }
        }
        
        public static string PtoErrorIdReadOnlyParameter {
            get {
                return ResourceManager.GetString("PtoErrorIdReadOnlyParameter", resourceCulture);
            }
        }
        
        public static string PtoErrorIdStoppingActive {
            get {
                return ResourceManager.GetString("PtoErrorIdStoppingActive", resourceCulture);
            }
        }
        
        public static string PtoErrorIdSwPositionLimitN {
            get {
                return ResourceManager.GetString("PtoErrorIdSwPositionLimitN", resourceCulture);
            }
        }
        
        public static string PtoErrorIdSwPositionLimitP {
            get {
                return ResourceManager.GetString("PtoErrorIdSwPositionLimitP", resourceCulture);
            }
        }
        
        public static string PtoErrorIdWarningAccelerationValue {
            get {
                return ResourceManager.GetString("PtoErrorIdWarningAccelerationValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdWarningDecelerationValue {
            get {
                return ResourceManager.GetString("PtoErrorIdWarningDecelerationValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdWarningJerkValue {
            get {
                return ResourceManager.GetString("PtoErrorIdWarningJerkValue", resourceCulture);
            }
        }
        
        public static string PtoErrorIdWarningVelocityValue {
            get {
                return ResourceManager.GetString("PtoErrorIdWarningVelocityValue", resourceCulture);
            }
        }
        
        public static string PtoFastStopDeceleration {
            get {
                return ResourceManager.GetString("PtoFastStopDeceleration", resourceCulture);
            }
        }
        
        public static string PtoFastStopDecelerationLabel {
            get {
                return ResourceManager.GetString("PtoFastStopDecelerationLabel", resourceCulture);
            }
        }
        
        public static string PtoFastStopDecelerationToolTip {
            get {
                return ResourceManager.GetString("PtoFastStopDecelerationToolTip", resourceCulture);
            }
        }
        
        public static string PtoFirstPositionHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoFirstPositionHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoHighVelocityHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoHighVelocityHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoHomeModeHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoHomeModeHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoHomeModeLongReference {
            get {
                return ResourceManager.GetString("PtoHomeModeLongReference", resourceCulture);
            }
        }
        
        public static string PtoHomeModePositionSetting {
            get {
                return ResourceManager.GetString("PtoHomeModePositionSetting", resourceCulture);
            }
        }
        
        public static string PtoHomeModeShortReferenceNoReversal {
            get {
                return ResourceManager.GetString("PtoHomeModeShortReferenceNoReversal", resourceCulture);
            }
        }
        
        public static string PtoHomeModeShortReferenceReversal {
            get {
                return ResourceManager.GetString("PtoHomeModeShortReferenceReversal", resourceCulture);
            }
        }
        
        public static string PtoHomeModeShortReferenceWithZPhase {
            get {
                return ResourceManager.GetString("PtoHomeModeShortReferenceWithZPhase", resourceCulture);
            }
        }
        
        public static string PtoJerkRatioHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoJerkRatioHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoLastPositionHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoLastPositionHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoLowVelocityHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoLowVelocityHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoMaxAcceleration {
            get {
                return ResourceManager.GetString("PtoMaxAcceleration", resourceCulture);
            }
        }
        
        public static string PtoMaxAccelerationLabel {
            get {
                return ResourceManager.GetString("PtoMaxAccelerationLabel", resourceCulture);
            }
        }
        
        public static string PtoMaxAccelerationToolTip {
            get {
                return ResourceManager.GetString("PtoMaxAccelerationToolTip", resourceCulture);
            }
        }
        
        public static string PtoMaxDeceleration {
            get {
                return ResourceManager.GetString("PtoMaxDeceleration", resourceCulture);
            }
        }
        
        public static string PtoMaxDecelerationLabel {
            get {
                return ResourceManager.GetString("PtoMaxDecelerationLabel", resourceCulture);
            }
        }
        
        public static string PtoMaxDecelerationToolTip {
            get {
                return ResourceManager.GetString("PtoMaxDecelerationToolTip", resourceCulture);
            }
        }
        
        public static string PtoMaxVelocity {
            get {
                return ResourceManager.GetString("PtoMaxVelocity", resourceCulture);
            }
        }
        
        public static string PtoMaxVelocityLabel {
            get {
                return ResourceManager.GetString("PtoMaxVelocityLabel", resourceCulture);
            }
        }
        
        public static string PtoMotionTaskTableHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoMotionTaskTableHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoMotionTaskTableNone {
            get {
                return ResourceManager.GetString("PtoMotionTaskTableNone", resourceCulture);
            }
        }
        
        public static string PtoMultiStepChartWarning {
            get {
                return ResourceManager.GetString("PtoMultiStepChartWarning", resourceCulture);
            }
        }
        
        public static string PtoOffsetHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoOffsetHeaderToolTip", resourceCulture);
            }
        }
        
        public static string PtoOutputModeClockWiseCounterClockWise {
            get {
                return ResourceManager.GetString("PtoOutputModeClockWiseCounterClockWise", resourceCulture);
            }
        }
        
        public static string PtoOutputModePulseDirection {
            get {
                return ResourceManager.GetString("PtoOutputModePulseDirection", resourceCulture);
            }
        }
        
        public static string PtoParameterActualVelocity {
            get {
                return ResourceManager.GetString("PtoParameterActualVelocity", resourceCulture);
            }
        }
        
        public static string PtoParameterCommandedPosition {
            get {
                return ResourceManager.GetString("PtoParameterCommandedPosition", resourceCulture);
            }
        }
        
        public static string PtoParameterCommandedVelocity {
            get {
                return ResourceManager.GetString("PtoParameterCommandedVelocity", resourceCulture);
            }
        }
        
        public static string PtoParameterDelay {
            get {
                return ResourceManager.GetString("PtoParameterDelay", resourceCulture);
            }
        }
        
        public static string PtoParameterEnableDirNeg {
            get {
                return ResourceManager.GetString("PtoParameterEnableDirNeg", resourceCulture);
            }
        }
        
        public static string PtoParameterEnableDirPos {
            get {
                return ResourceManager.GetString("PtoParameterEnableDirPos", resourceCulture);
            }
        }

        public static string PtoParameterEnableLimitNeg {
            get {
                return ResourceManager.GetString("PtoParameterEnableLimitNeg", resourceCulture);
            }
        }

        public static string PtoParameterEnableLimitPos {
            get {
                return ResourceManager.GetString("PtoParameterEnableLimitPos", resourceCulture);
            }
        }

        public static string PtoParameterMaxAccelerationAppl {
            get {
                return ResourceManager.GetString("PtoParameterMaxAccelerationAppl", resourceCulture);
            }
        }

        public static string PtoParameterMaxDecelerationAppl {
            get {
                return ResourceManager.GetString("PtoParameterMaxDecelerationAppl", resourceCulture);
            }
        }

        public static string PtoParameterMaxVelocityAppl {
            get {
                return ResourceManager.GetString("PtoParameterMaxVelocityAppl", resourceCulture);
            }
        }

        public static string PtoParameterNumberHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoParameterNumberHeaderToolTip", resourceCulture);
            }
        }

        public static string PtoParameterSWLimitNeg {
            get {
                return ResourceManager.GetString("PtoParameterSWLimitNeg", resourceCulture);
            }
        }

        public static string PtoParameterSWLimitPos {
            get {
                return ResourceManager.GetString("PtoParameterSWLimitPos", resourceCulture);
            }
        }

        public static string PtoParameterValueHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoParameterValueHeaderToolTip", resourceCulture);
            }
        }

        public static string PtoPositionHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoPositionHeaderToolTip", resourceCulture);
            }
        }

        public static string PtoRefInputNormallyClosed {
            get {
                return ResourceManager.GetString("PtoRefInputNormallyClosed", resourceCulture);
            }
        }

        public static string PtoRefInputNormallyOpen {
            get {
                return ResourceManager.GetString("PtoRefInputNormallyOpen", resourceCulture);
            }
        }

        public static string PtoRefInputType {
            get {
                return ResourceManager.GetString("PtoRefInputType", resourceCulture);
            }
        }

        public static string PtoSingleOutputFeatureFLAvailability {
            get {
                return ResourceManager.GetString("PtoSingleOutputFeatureFLAvailability", resourceCulture);
            }
        }

        public static string PtoStartStepHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoStartStepHeaderToolTip", resourceCulture);
            }
        }

        public static string PtoStartVelocity {
            get {
                return ResourceManager.GetString("PtoStartVelocity", resourceCulture);
            }
        }

        public static string PtoStartVelocityLabel {
            get {
                return ResourceManager.GetString("PtoStartVelocityLabel", resourceCulture);
            }
        }

        public static string PtoStopVelocity {
            get {
                return ResourceManager.GetString("PtoStopVelocity", resourceCulture);
            }
        }

        public static string PtoStopVelocityLabel {
            get {
                return ResourceManager.GetString("PtoStopVelocityLabel", resourceCulture);
            }
        }

        public static string PtoSwHighLimit {
            get {
                return ResourceManager.GetString("PtoSwHighLimit", resourceCulture);
            }
        }

        public static string PtoSwHighLimitLabel {
            get {
                return ResourceManager.GetString("PtoSwHighLimitLabel", resourceCulture);
            }
        }

        public static string PtoSwLimitsArea {
            get {
                return ResourceManager.GetString("PtoSwLimitsArea", resourceCulture);
            }
        }

        public static string PtoSwLowLimit {
            get {
                return ResourceManager.GetString("PtoSwLowLimit", resourceCulture);
            }
        }

        public static string PtoSwLowLimitLabel {
            get {
                return ResourceManager.GetString("PtoSwLowLimitLabel", resourceCulture);
            }
        }

        public static string PtoVelocityHeaderToolTip {
            get {
                return ResourceManager.GetString("PtoVelocityHeaderToolTip", resourceCulture);
            }
        }

        public static string PulseGeneratorAssistantTitle {
            get {
                return ResourceManager.GetString("PulseGeneratorAssistantTitle", resourceCulture);
            }
        }

        public static string PulseToolTip {
            get {
                return ResourceManager.GetString("PulseToolTip", resourceCulture);
            }
        }

        public static string QuestionMessageTitle {
            get {
                return ResourceManager.GetString("QuestionMessageTitle", resourceCulture);
            }
        }

        public static string r1NTCAssistant {
            get {
                return ResourceManager.GetString("r1NTCAssistant", resourceCulture);
            }
        }

        public static string r2NTCAssistant {
            get {
                return ResourceManager.GetString("r2NTCAssistant", resourceCulture);
            }
        }

        public static string readVarBasicToolTip {
            get {
                return ResourceManager.GetString("readVarBasicToolTip", resourceCulture);
            }
        }

        public static string RefreshDevicesTooltip {
            get {
                return ResourceManager.GetString("RefreshDevicesTooltip", resourceCulture);
            }
        }

        public static string RegisterToolTip {
            get {
                return ResourceManager.GetString("RegisterToolTip", resourceCulture);
            }
        }

        public static string RemoteAddressHintText {
            get {
                return ResourceManager.GetString("RemoteAddressHintText", resourceCulture);
            }
        }

        public static string RemoteLookupTitle {
            get {
                return ResourceManager.GetString("RemoteLookupTitle", resourceCulture);
            }
        }

        public static string RenameUserFunctionBlockTreeItem {
            get {
                return ResourceManager.GetString("RenameUserFunctionBlockTreeItem", resourceCulture);
            }
        }

        public static string ReplaceModulePopupMessage {
            get {
                return ResourceManager.GetString("ReplaceModulePopupMessage", resourceCulture);
            }
        }

        public static string ReportHeader {
            get {
                return ResourceManager.GetString("ReportHeader", resourceCulture);
            }
        }

        public static string ReportPrint {
            get {
                return ResourceManager.GetString("ReportPrint", resourceCulture);
            }
        }

        public static string ReportSave {
            get {
                return ResourceManager.GetString("ReportSave", resourceCulture);
            }
        }

        public static string Required {
            get {
                return ResourceManager.GetString("Required", resourceCulture);
            }
        }

        public static string RequiresFlOrGreater {
            get {
                return ResourceManager.GetString("RequiresFlOrGreater", resourceCulture);
            }
        }

        public static string ResetMemoriesCheckBoxContent {
            get {
                return ResourceManager.GetString("ResetMemoriesCheckBoxContent", resourceCulture);
            }
        }

        public static string ResetMemoriesFunctionalLevelWarningDescription {
            get {
                return ResourceManager.GetString("ResetMemoriesFunctionalLevelWarningDescription", resourceCulture);
            }
        }

        public static string ResetMemoriesFunctionalLevelWarningTitle {
            get {
                return ResourceManager.GetString("ResetMemoriesFunctionalLevelWarningTitle", resourceCulture);
            }
        }

        public static string ResetMemoriesOptionNotAvailable {
            get {
                return ResourceManager.GetString("ResetMemoriesOptionNotAvailable", resourceCulture);
            }
        }

        public static string RtcErrorIdCombinationError {
            get {
                return ResourceManager.GetString("RtcErrorIdCombinationError", resourceCulture);
            }
        }

        public static string RtcErrorIdDayError {
            get {
                return ResourceManager.GetString("RtcErrorIdDayError", resourceCulture);
            }
        }

        public static string RtcErrorIdHourError {
            get {
                return ResourceManager.GetString("RtcErrorIdHourError", resourceCulture);
            }
        }

        public static string RtcErrorIdMinuteError {
            get {
                return ResourceManager.GetString("RtcErrorIdMinuteError", resourceCulture);
            }
        }

        public static string RtcErrorIdMonthError {
            get {
                return ResourceManager.GetString("RtcErrorIdMonthError", resourceCulture);
            }
        }

        public static string RtcErrorIdNoError {
            get {
                return ResourceManager.GetString("RtcErrorIdNoError", resourceCulture);
            }
        }

        public static string RtcErrorIdRtcLowLayerError {
            get {
                return ResourceManager.GetString("RtcErrorIdRtcLowLayerError", resourceCulture);
            }
        }

        public static string RtcErrorIdRtcReadWriteError {
            get {
                return ResourceManager.GetString("RtcErrorIdRtcReadWriteError", resourceCulture);
            }
        }

        public static string RtcErrorIdSecondError {
            get {
                return ResourceManager.GetString("RtcErrorIdSecondError", resourceCulture);
            }
        }

        public static string RtcErrorIdSystemBitUpdateRTC {
            get {
                return ResourceManager.GetString("RtcErrorIdSystemBitUpdateRTC", resourceCulture);
            }
        }

        public static string RtcErrorIdWeekError {
            get {
                return ResourceManager.GetString("RtcErrorIdWeekError", resourceCulture);
            }
        }

        public static string RtcErrorIdYearError {
            get {
                return ResourceManager.GetString("RtcErrorIdYearError", resourceCulture);
            }
        }

        public static string rtcFunctionBlockToolTip {
            get {
                return ResourceManager.GetString("rtcFunctionBlockToolTip", resourceCulture);
            }
        }

        public static string rungNameHintTextInEditor {
            get {
                return ResourceManager.GetString("rungNameHintTextInEditor", resourceCulture);
            }
        }

        public static string SaveInProject {
            get {
                return ResourceManager.GetString("SaveInProject", resourceCulture);
            }
        }

        public static string SaveOnPc {
            get {
                return ResourceManager.GetString("SaveOnPc", resourceCulture);
            }
        }

        public static string SavePendingChangeQuestionMsg {
            get {
                return ResourceManager.GetString("SavePendingChangeQuestionMsg", resourceCulture);
            }
        }

        public static string SavePendingChangeQuestionTitle {
            get {
                return ResourceManager.GetString("SavePendingChangeQuestionTitle", resourceCulture);
            }
        }

        public static string searchAddress {
            get {
                return ResourceManager.GetString("searchAddress", resourceCulture);
            }
        }

        public static string searchFunctionByCategory {
            get {
                return ResourceManager.GetString("searchFunctionByCategory", resourceCulture);
            }
        }

        public static string searchFunctionByNameHintText {
            get {
                return ResourceManager.GetString("searchFunctionByNameHintText", resourceCulture);
            }
        }

        public static string searchFunctionIncludeDesc {
            get {
                return ResourceManager.GetString("searchFunctionIncludeDesc", resourceCulture);
            }
        }

        public static string searchSymbol {
            get {
                return ResourceManager.GetString("searchSymbol", resourceCulture);
            }
        }

        public static string SecondsHeaderToolTip {
            get {
                return ResourceManager.GetString("SecondsHeaderToolTip", resourceCulture);
            }
        }

        public static string SelectAFile {
            get {
                return ResourceManager.GetString("SelectAFile", resourceCulture);
            }
        }

        public static string SelectAFolder {
            get {
                return ResourceManager.GetString("SelectAFolder", resourceCulture);
            }
        }

        public static string sendRecvMsgBasicToolTip {
            get {
                return ResourceManager.GetString("sendRecvMsgBasicToolTip", resourceCulture);
            }
        }
    }
}
