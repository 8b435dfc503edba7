/*
 * Routes F1, Shift-F1 and Escape pressed in registered WPF elements to the application's help
 * viewer. The help opens either with no context or after a mode where the next left click picks a
 * help section from the clicked control. Registered elements sit in a shared static list that the
 * click handler is attached to and detached from as a group, and the help cursor set on
 * Mouse.OverrideCursor is the flag telling whether that mode is on. A clicked control's section id
 * comes from an attached property or a handler registered per type, found by searching up and then
 * down the visual tree. Two XML mapping files, loaded on first subscription, turn that id into a
 * help chapter, trying first the file that matches the project's CPU.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation.IntelliSense.Models;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonControls;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Xml;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.UI.Controls.AttachedProperties;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Main;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Helpers
{
    /// <summary>
    /// Class managing F1 and Shift-F1 to launch alphanumeric or contextual help.
    /// </summary>
    public static class HelpSubscriptionHelper
    {
        /// <summary>
        /// Names of the files containing mappings between the sections and the chapter of the M221/Xintu help to be displayed
        /// when pressing F1
        /// </summary>
        private const string M221ContextualFile = "ContextualHelpM221.xml";
        /// <summary>
        /// Both files are read from the folder returned by
        /// ApplicationPathHelper.GetMainHelpFilePath(false); a file that is absent leaves its
        /// dictionary null rather than empty.
        /// </summary>
        private const string XintuContextualFile = "ContextualHelpLocalOffer.xml";

        #region Contextual help Sections

        #region Montools

        /// <summary>
        /// Each public constant below is a section id. Its value, not the field name, is matched
        /// against the Id attribute of Entry elements in the mapping files. At load time every
        /// public static field of this class is checked for an entry in at least one of the two
        /// files.
        /// </summary>
        public const string PropertiesSection = "Properties";

        public const string HardwareSection = "Hardware";
        public const string ProgramSection = "Program";
        public const string DisplaySection = "Display";
        public const string CommissioningSection = "Commissioning";
        public const string ToolbarSection = "Toolbar";
        public const string StatusBarSection = "StatusBar";

        #endregion Montools

        #region Home Page

        public const string RegisterSmbSection = "SPRegister";
        public const string ProjectSection = "SPProjects";
        public const string LatestNewsSection = "SPLatestNews";
        public const string ConnectSection = "SPConnect";
        public const string TemplateSection = "SPTemplates";
        public const string HelpSection = "SPHelp";
        public const string AboutSection = "SPAbout";

        #endregion Home Page

        #region Project Properties

        public const string FrontPageSection = "FrontPage";

        #endregion Project Properties

        #region Project Protection

        public const string ProjetProtectionSection = "ProjetProtection";

        #endregion Project Protection

        #region Company

        public const string CompanySection = "Company";

        #endregion Company

        #region Project information

        public const string ProjetInformationSection = "ProjetInformation";

        #endregion Project information

        #region Application protection

        public const string ApplicationProtectionSection = "ApplicationProtection";

        #endregion Application protection

        #region Options par Users

        public const string SystemSettingSection = "SystemSettings";
        public const string GeneralSettingSection = "GeneralSetting";
        public const string LadderEditorSettingSection = "LadderEditorSetting";
        public const string ConfigurationSettingSection = "ConfigurationSetting";
        public const string ActivationSettingSection = "ActivationSettingSetting";
        public const string SmartCodingSettingSection = "SmartCodingSetting";

        #endregion Options par Users

        #region Graphic Editor

        public const string GraphicEditorSection = "GraphicEditor";

        #endregion

        #region Hardware Configuration

        #region Module

        public const string HardwareM221 = "HardwareM221";
        public const string HardwareTm2 = "HardwareTM2";
        public const string HardwareTm3 = "HardwareTM3";
        public const string HardwareAnalogInputSection = "HardwareAnalogInput";
        public const string HardwareAnalogOutputSection = "HardwareAnalogOutput";
        public const string HardwareTm3AnalogInputSection = "HardwareTm3AnalogInputSection";
        public const string HardwareTm3AnalogOutputSection = "HardwareTm3AnalogOutputSection";
        public const string HardwareTm3DiscretInputsSection = "HardwareTm3DiscretInputsSection";
        public const string HardwareTm3DiscretOutputsSection = "HardwareTm3DiscretOutputsSection";
        public const string HardwareTm2DiscretInputsSection = "HardwareTm2DiscretInputsSection";
        public const string HardwareTm2DiscretOutputsSection = "HardwareTm2DiscretOutputsSection";
        /// <summary>
        /// Private, so the load-time check over public fields skips it. Ids built from it by
        /// GetTmHelpSection only resolve if the mapping files list them.
        /// </summary>
        private const string TmHardwareSectionFormat = "Hardware{0}AnalogIoSection";
        public const string HardwareDiscretInputsSection = "HardwareDiscretInputs";
        public const string HardwareDiscretOutputsSection = "HardwareDiscretOutputs";
        public const string EthernetSection = "Ethernet";
        public const string EthernetIpSection = "EthernetIp";
        public const string HardwareHighSeedCounterSection = "HardwareHighSeedCounterSection";
        public const string HardwareHighSeedCounterMainSingle = "HardwareHighSeedCounterMainSingle";

        public const string HardwareHighSeedCounterFreqMeter = "HardwareHighSeedCounterFreqMeter";
        public const string ConsumptionInfosSection = "ConsumptionInfos";
        public const string ModbusSection = "Modbus";

        public const string HardwarePulseTrainOutputSection = "HardwarePulseTrainOutputSection";
        public const string HardwarePulsePLS = "HardwarePulsePLS";
        public const string HardwarePulsePWM = "HardwarePulsePWM";
        public const string HardwarePulsePTO = "HardwarePulsePTO";
        public const string HardwarePulseFreqGen = "HardwarePulseFreqGen";
        public const string SerialLineSection = "SerialLine";

        #endregion

        #region Cartridge

        public const string CartridgeSection = "CartridgeSection";

        #endregion

        #region IoScanner

        public const string IoScannerSection = "IoScannerSection";

        #endregion

        #region TM3 BC

        public const string TM3BCSection = "TM3BCSection";

        /// <summary>format of the help section for CARTRIDGE</summary>
        private const string CartridgeSectionFormat = "Cartridge{0}Section";

        #endregion

        #region Information

        public const string DeviceInformationsSection = "DeviceInformations";

        #endregion Information

        #endregion Hardware Configuration

        #region Catalog

        public const string Catalogue = "Catalogue";
        public const string CatalogueM221 = "CatalogueM221";
        public const string CatalogueM200 = "CatalogueM200";
        public const string CatalogueM100 = "CatalogueM100";
        public const string CatalogueTm3A = "CatalogueTM3A";
        public const string CatalogueTm2A = "CatalogueTM2A";
        public const string CatalogueTm2D = "CatalogueTM2D";
        public const string CatalogueTm3D = "CatalogueTM3D";
        public const string CatalogueTm3E = "CatalogueTM3E";
        public const string CatalogueTm3S = "CatalogueTM3S";
        public const string CatalogueTm3Tr = "CatalogueTM3TR";
        public const string CatalogueTmc2 = "CatalogueTMC2";
        public const string CatalogueTmcr2 = "CatalogueTMCR2";

        #endregion Catalog

        #region Ios documentation

        #region Analog input

        #endregion Analog input

        #endregion Ios documentation

        #region Task Tree

        public const string TaskTreeSection = "TaskTree";
        public const string EventSection = "Event";
        public const string TaskFreeSection = "TaskFree";

        #endregion Task Tree;
        #region Frequent Section
        public const string TaskUdfSection = "TaskUdf";
        public const string TaskUdfbSection = "TaskUdfb";
        public const string ToolsUdfbSection = "ToolsUdfb";
        public const string BehaviorSection = "Behavior";
        public const string MasterTaskSection = "MasterTask";
        /// <summary>
        /// The lookup key is the value FastTask, not the field name, so code passing
        /// PeriodicTaskSection reaches whatever chapter the files map to FastTask.
        /// </summary>
        public const string PeriodicTaskSection = "FastTask";

        public const string SymbolListSection = "SymbolList";
        public const string WatchListSection = "WatchList";
        public const string ToolTreeSection = "ToolTree";
        public const string ConstantObjectSection = "ConstantObject";
        #endregion

        #region Memory

        public const string MemoryObjectSection = "MemoryObject";
        public const string MemoryBitSection = "MemoryBit";
        public const string MemoryWordSection = "MemoryWord";

        #endregion Memory

        #region System

        public const string SystemObjectSection = "SystemObject";
        public const string SystemBitSection = "SystemBit";
        public const string SystemWordSection = "SystemWord";

        #endregion System

        #region Ios

        public const string IoScannerStatusSection = "IoScannerStatusSection";
        public const string IoObjectSection = "IoObject";

        #endregion Ios

        #region Function Block

        #region Timer Block

        public const string FunctionBlockSection = "FunctionBlock";
        public const string CounterSection = "Counter";
        public const string DrumSection = "Drum";
        public const string FastCounterSection = "FastCounter";
        public const string MsgSection = "Msg";
        public const string PidSection = "Pid";

        #endregion Timer Block

        public const string InputStatus = "InputStatus";
        public const string OutputStatus = "OutputStatus";

        #endregion Function Block

        #region Pid Assistant

        public const string PidAssistantGeneralSection = "PidAssistantGeneral";
        public const string PidAssistantInputSection = "PidAssistantInput";
        public const string PidAssistantPidSection = "PidAssistantPid";
        public const string PidAssistantAtSection = "PidAssistantAt";
        public const string PidAssistantOutputSection = "PidAssistantOutput";

        #endregion

        #region Grafcet Steps

        public const string GrafcetStepsSection = "GrafcetStepsSection";

        #endregion Grafcet step

        #region Data Logging

        public const string DataLoggingSection = "DataLogging";

        #endregion Data Logging

        #region Register block

        public const string RegisterSection = "Register";

        #endregion

        #region Schedule Block

        public const string ScheduleBlockSection = "ScheduleBlock";

        #endregion Schedule Block

        #region Shift Bit Register

        public const string ShiftBitRegisterSection = "ShiftBitRegister";

        #endregion

        #region Step Counter

        public const string StepCounterSection = "StepCounter";

        #endregion

        #region Timer

        public const string TimerSection = "Timer";

        #endregion

        #region Program Debug

        public const string ProgramDebugSection = "ProgramDebug";

        #endregion

        #region CrossReferences

        public const string CrossReferencesSection = "CrossReferences";
        public const string ProgramIoSection = "ProgramIoObjects";
        public const string ProgramHighSeedCounterSection = "ProgramHighSeedCounterSection";
        public const string ProgramPulseTrainOutputSection = "ProgramPulseTrainOutputSection";

        #endregion

        #region Memory /Program /Net Objects

        public const string MemoryConsumptionViewSection = "MemoryConsumptionViewSection";
        public const string NetworkObjectsSection = "NetworkObjectsSection";

        #endregion Memory Manager

        #region Help Section IoScanner

        public const string InputAssemblySection = "InputAssemblySection";
        public const string OutputAssemblySection = "OutputAssemblySection";
        public const string InputRegisterSection = "InputRegisterSection";
        public const string OutputRegisterSection = "OutputRegisterSection";
        public const string DigitalInputIoScannerSection = "DigitalInputIoScannerSection";
        public const string DigitalOutputIoScannerSection = "DigitalOutputIoScannerSection";
        public const string RegisterInputIoScannerSection = "RegisterInputIoScannerSection";
        public const string RegisterOutputIoScannerSection = "RegisterOutputIoScannerSection";

        #endregion Help Section IoScanner

        #region Trace Assistant

        public const string TraceAssistantSection = "TraceAssistantSection";

        #endregion
        #region PousEditor

        #region PouEditor IL Ladder
        public const string IlLadderPouSection = "IlLadderPouSection";
        #endregion

        #region PouEditor IL Ladder Rung
        public const string IlLadderRungSection = "IlLadderRungSection";
        #endregion

        #region Grafcet Pou
        public const string GrafcetPouSection = "GrafcetPouSection";
        #endregion

        #region Grafcet Step Pou
        public const string GrafcetStepPouSection = "GrafcetStepPouSection";
        #endregion
        #region Grafcet Transitions
        public const string GrafcetTransitionsSection = "GrafcetTransitionsSection";
        #endregion
        #region Grafcet Transition Rung
        public const string GrafcetTransitionRungSection = "GrafcetTransitionRungSection";
        #endregion
        #region Grafcet Pou Editor
        public const string GrafcetEditorSection = "GrafcetEditorSection";

        #endregion
        #region Global IO
        public const string ProgramAnalogOutput = "ProgramAnalogOutput";
        public const string ProgramAnalogInput = "ProgramAnalogInput";
        public const string ProgramDigitalInput = "ProgramDigitalInput";
        public const string ProgramDigitalOutput = "ProgramDigitalOutput";
        #endregion

        #region UserFunctionPou
        public const string UserFunctionPouSection = "UserFunctionPouSection";
        #endregion

        #region UserFunctionBlock
        public const string UserFunctionBlockSection = "UserFunctionBlockSection";
        #endregion

        #region ElementProperties
        public const string ElementPropertiesSection = "ElementPropertiesSection";

        #endregion

        #region Pto Section

        public const string PtoSection = "PtoSection";
        public const string PtoMotionSection = "PtoMotionSection";
        /// <summary>
        /// Values in this group end in Configuration while the field names end in Section; only the
        /// value is used as the key in the mapping files.
        /// </summary>
        public const string McPowerPtoSection = "McPowerPtoConfiguration";
        public const string McMoveVelocityPtoSection = "McMoveVelocityPtoConfiguration";
        public const string McMoveRelativePtoSection = "McMoveRelativePtoConfiguration";
        public const string McMoveAbsolutePtoSection = "McMoveAbsolutePtoConfiguration";
        public const string McHomePtoSection = "McHomePtoConfiguration";
        public const string McSetPositionPtoSection = "McSetPositionPtoConfiguration";
        public const string McStopPtoSection = "McStopPtoConfiguration";
        public const string McHaltPtoSection = "McHaltPtoConfiguration";
        public const string PtoAdminSection = "PtoAdminSection";
        public const string McReadActualVelocityPtoSection = "McReadActualVelocityPtoConfiguration";
        public const string McReadActualPositionPtoSection = "McReadActualPositionPtoConfiguration";
        public const string McReadStsPtoSection = "McReadStsPtoConfiguration";
        public const string McReadMotionStatePtoSection = "McReadMotionStatePtoConfiguration";
        public const string McReadAxisErrorPtoSection = "McReadAxisErrorPtoConfiguration";
        public const string McResetPtoSection = "McResetPtoConfiguration";
        public const string McTouchProbePtoSection = "McTouchProbePtoConfiguration";
        public const string McAbortTriggerPtoSection = "McAbortTriggerPtoConfiguration";
        public const string McReadParameterPtoSection = "McReadParameterPtoConfiguration";
        public const string McWriteParameterPtoSection = "McWriteParameterPtoConfiguration";
        public const string MotionTaskTablesConfiguration = "MotionTaskTablesConfiguration";
        public const string MotionTaskTablesAssistant = "MotionTaskTablesAssistant";
        public const string McMotionTaskPtoConfiguration = "McMotionTaskPtoConfiguration";
        #endregion

		#region FieldBus CommuncationFunction Block

        public const string FbCommSection = "FbCommSection";
        public const string ReadVarBasicSection = "ReadVarBasicConfiguration";
        public const string WriteVarBasicSection = "WriteVarBasicConfiguration";
        public const string WriteReadVarBasicSection = "WriteReadVarBasicConfiguration";
        public const string SendRecvMsgBasicSection = "SendRecvMsgBasicConfiguration";
        public const string SendRecvSmsSection = "SendRecvSMSConfiguration";
        public const string RtcFunctionBlockSection = "RtcFunctionBlockConfiguration";
        public const string DriveSection = "DriveSection";
        public const string DriveConfiguration = "DriveConfiguration";
        public const string McPowerAtvSection = "McPowerAtvConfiguration";
        public const string McResetAtvSection = "McResetAtvConfiguration";
        public const string McJogAtvSection = "McJogAtvConfiguration";
        public const string McMoveVelAtvSection = "McMoveVelAtvConfiguration";
        public const string McStopAtvSection = "McStopAtvConfiguration";
        public const string McReadStatusAtvSection = "McReadStatusAtvConfiguration";
        public const string McReadMotionStateAtvSection = "McReadMotionStateAtvConfiguration";
        #endregion

        #region Program Editor
        public const string ProgramEditorSection = "ProgramEditor";
        public const string IlEditorSection = "IlEditor";


        /// <summary>
        /// The value is spelled ComparisonBlock while the field name differs; the mapping files
        /// must list the value exactly as written here.
        /// </summary>
        public const string LadderElementComparaisonBlock = "LadderElement_ComparisonBlock";
        public const string LadderElementOperationBlock = "LadderElement_OperationBlock";
        public const string LadderElementJumpOrCall = "LadderElement_JumpOrCall";
        public const string LadderElementContactOrCoil = "LadderElement_ContactOrCoil";
        public const string LadderElementConstantBlock = "LadderElement_ConstantBlock";
        public const string LadderElementRisingFalling = "LadderElement_RisingFalling";
        public const string LadderElementLoopConditions = "LadderElement_LoopConditions";
        public const string LadderElementFunctionBlock = "LadderElement_FunctionBlock";
        public const string LadderElementTimer = "LadderElement_Timer";
        public const string LadderElementRegister = "LadderElement_Register";
        public const string LadderElementShiftBitRegister = "LadderElement_ShiftBitRegister";
        public const string LadderElementCounter = "LadderElement_Counter";
        public const string LadderElementStepCounter = "LadderElement_StepCounter";
        public const string LadderElementFastCounter = "LadderElement_FastCounter";
        public const string LadderElementHighSpeedCounter = "LadderElement_HighSpeedCounter";
        public const string LadderElementDrum = "LadderElement_Drum";
        public const string LadderElementPulse = "LadderElement_Pulse";
        public const string LadderElementModulationPulse = "LadderElement_ModulationPulse";
        public const string LadderElementMessage = "LadderElement_Message";
        public const string LadderElementFrequencyGenerator = "LadderElement_FrequencyGenerator";
        public const string LadderElementMcPowerPto = "LadderElement_McPowerPto";
        public const string LadderElementMcMoveVelocityPto = "LadderElement_McMoveVelocityPto";
        public const string LadderElementMcMoveRelativePto = "LadderElement_McMoveRelativePto";
        public const string LadderElementMcMoveAbsolutePto = "LadderElement_McMoveAbsolutePto";
        public const string LadderElementMcHomePto = "LadderElement_McHomePto";
        public const string LadderElementMcSetPositionPto = "LadderElement_McSetPositionPto";
        public const string LadderElementMcStopPto = "LadderElement_McStopPto";
        public const string LadderElementMcHaltPto = "LadderElement_McHaltPto";
        public const string LadderElementMcReadActualVelocityPto = "LadderElement_McReadActualVelocityPto";
        public const string LadderElementMcReadActualPositionPto = "LadderElement_McReadActualPositionPto";
        public const string LadderElementMcReadStsPto = "LadderElement_McReadStsPto";
        public const string LadderElementMcReadMotionStatePto = "LadderElement_McReadMotionStatePto";
        public const string LadderElementMcReadAxisErrorPto = "LadderElement_McReadAxisErrorPto";
        public const string LadderElementMcResetPto = "LadderElement_McResetPto";
        public const string LadderElementMcTouchProbePto = "LadderElement_McTouchProbePto";
        public const string LadderElementMcAbortTriggerPto = "LadderElement_McAbortTriggerPto";
        public const string LadderElementMcReadParameterPto = "LadderElement_McReadParameterPto";
        public const string LadderElementMcWriteParameterPto = "LadderElement_McWriteParameterPto";
        public const string LadderElementMcMotionTaskPto = "LadderElement_McMotionTaskPto";
        public const string LadderElementReadVarBasic = "LadderElement_ReadVarBasic";
        public const string LadderElementWriteVarBasic = "LadderElement_WriteVarBasic";
        public const string LadderElementWriteReadVarBasic = "LadderElement_WriteReadVarBasic";
        public const string LadderElementSendRecvMsgBasic = "LadderElement_SendRecvMsgBasic";
        public const string LadderElementSendRecvSMS = "LadderElement_SendRecvSMS";
        public const string LadderElementRtcFunctionBlock = "LadderElement_RtcFunctionBlock";

        public const string LadderElementDataLoggingBlock = "LadderElement_DataLogging";

        public const string LadderElementMcPowerAtv = "LadderElement_McPowerAtv";
        public const string LadderElementMcResetAtv = "LadderElement_McResetAtv";
        public const string LadderElementMcJogAtv = "LadderElement_McJogAtv";
        public const string LadderElementMcMoveVelAtv = "LadderElement_McMoveVelAtv";
        public const string LadderElementMcStopAtv = "LadderElement_McStopAtv";
        public const string LadderElementMcReadStatusAtv = "LadderElement_McReadStatusAtv";
        public const string LadderElementMcReadMotionStateAtv = "LadderElement_McReadMotionStateAtv";

        public const string ProgramEditorToolbar = "ProgramEditorToolbar";
        public const string LadderButtonManageRungs = "LadderButton_ManageRungs";
        public const string LadderButtonBranchingMode = "LadderButton_BranchingMode";
        public const string LadderButtonSelection = "LadderButton_Selection";
        public const string LadderButtonContact = "LadderButton_Contact";
        public const string LadderButtonCompareBlock = "LadderButton_ComparBlock";
        public const string LadderButtonXor = "LadderButton_XOR";
        public const string LadderButtonFunctionBlock = "LadderButton_FunctionBlock";
        public const string LadderButtonCoil = "LadderButton_Coil";
        public const string LadderButtonOperationBlock = "LadderButton_OperationBlock";
        public const string LadderButtonOther = "LadderButton_Other";
        public const string LadderButtonGrafcetStep = "LadderButton_GrafcetStep";
        #endregion

        #region Memory Management
        public const string MemoryManagement = "MemoryManagement";
        public const string RtcTime = "RtcTime";
        #endregion

        #region Check PLC
        public const string CheckPlc = "CheckPlc";
        #endregion

        #region ControllerUpdate
        public const string ControllerUpdate = "ControllerUpdate";
        #endregion

        #region Commisioning
        public const string CommissioningConnect = "Connect";
        #endregion

        #region Report
        public const string ReportPreview = "ReportPreview";
        public const string ReportPreviewBom = "ReportPreviewBom";
        #endregion

        #region Display Editor
        public const string DisplayScreenDescriptionSection = "DisplayScreenDescriptionSection";
        public const string DisplayGeneralPropertiesSection = "DisplayGeneralPropertiesSection";
        public const string DisplayPasswordProtectionSection = "DisplayPasswordProtectionSection";
        public const string DisplayPageConfigurationSection = "DisplayPageConfigurationSection";
        public const string DisplayPageElementsSection = "DisplayPageElementsSection";
        public const string DisplayPagePropertiesSection = "DisplayPagePropertiesSection";
        public const string DisplayButtonsDescriptionSection = "DisplayButtonsDescriptionSection";
        public const string DisplayFreeButtonAssignmentsSection = "DisplayFreeButtonAssignmentsSection";
        public const string DisplayF1F2ButtonAssignmentsSection = "DisplayF1F2ButtonAssignmentsSection";
        public const string DisplayAddPageSection = "DisplayAddPageSection";
        public const string DisplayDeletePageSection = "DisplayDeletePageSection";
        public const string DisplayExportPageSection = "DisplayExportPageSection";
        public const string DisplayImportPageSection = "DisplayImportPageSection";
        public const string DisplayActionsSection = "DisplayActionsSection";
        public const string DisplayAlarmsSection = "DisplayAlarmsSection";
        /// <summary>
        /// Also used directly by OpenSystemUserGuidesCommandExecute, so the chapter mapped to this
        /// id is what that command opens.
        /// </summary>
        public const string TvdaSection = "TvdaSection";
        #endregion

        #endregion

        #endregion Contextual help Sections

        /// <summary>
        /// Every element passed to SubscribeF1ToHelp, in order and including repeats. It is created
        /// on first subscription and shrunk only by ElementClosed. SubscribeFromMouseClick and
        /// UnsubscribeFromMouseClick iterate it, so it must already exist before either of them
        /// runs.
        /// </summary>
        private static List<FrameworkElement> _allRegisteredFrameworkElement;

        /// <summary>
        /// Maps an exact runtime type to the handler that supplies a section id for controls of
        /// that type. WalkUpVisualTree looks up current.GetType(), so a handler registered for a
        /// base type is not used for controls of a derived type.
        /// </summary>
        private static Dictionary<Type, EventHandler<HelpSectionEventArgs>> _sectionsEventDictionary = new Dictionary<Type, EventHandler<HelpSectionEventArgs>>();

        /// <summary>
        /// Dictionary associating the section to the help chapter for the M221
        /// </summary>
        private static Dictionary<string, string> _sectionToHelpChapterM221;

        /// <summary>
        /// Dictionary associating the section to the help chapter for the Xintu
        /// </summary>
        private static Dictionary<string, string> _sectionToHelpChapterXintu;

        /// <summary>
        /// adds in element all bindings and controls, propagate updates.
        /// </summary>
        /// <param name="element">The element.</param>
        public static void SubscribeF1ToHelp(this FrameworkElement element)
        {
            // Lazily creates the shared list; the element is appended without a duplicate check,
            // so subscribing it twice lists it twice.
            _allRegisteredFrameworkElement = _allRegisteredFrameworkElement ?? new List<FrameworkElement>();
            _allRegisteredFrameworkElement.Add(element);
            // F1 and Shift-F1 both go through KeyPressed, which uses the user's invert setting to
            // choose between plain help and the click-to-pick mode. Escape only leaves that mode,
            // and does nothing when it is off.
            element.InputBindings.Add(new KeyBinding(new RelayCommand(KeyF1Pressed), Key.F1, ModifierKeys.None));
            element.InputBindings.Add(new KeyBinding(new RelayCommand(KeyShiftF1Pressed), Key.F1, ModifierKeys.Shift));
            element.InputBindings.Add(new KeyBinding(new RelayCommand(CancelContextualHelp), Key.Escape, ModifierKeys.None));
            // Only windows and popups get a Closed hook, so only they are removed from the list
            // and clear the help mode when they close; other elements stay in the list.
            var window = element as Window;

            if(window != null)
            {
                window.Closed += ElementClosed;
            }

            var popup = element as Popup;

            if (popup != null)
            {
                popup.Closed += ElementClosed;
            }

            // Retried on each subscription while either map is null, which is the case while a
            // mapping file is absent. A file that exists but fails to load makes this call throw
            // InvalidOperationException.
            if (_sectionToHelpChapterM221 == null || _sectionToHelpChapterXintu == null)
            {
                InitializeSectionToHelpChapterDictionary();
            }
        }

        /// <summary>
        /// Loads the files containing mapping between section to be displayed and chapter in the help to be displayed
        /// </summary>
        /// <exception cref="InvalidOperationException">Impossible to load "+contectualHelpFile</exception>
        private static void InitializeSectionToHelpChapterDictionary()
        {
            // Both maps are replaced on every call. The check below runs only when both files were
            // found, so a missing file also silences the missing-entry warnings.
            _sectionToHelpChapterM221 = InitializeSectionToHelpChapterDictionary(M221ContextualFile);
            _sectionToHelpChapterXintu = InitializeSectionToHelpChapterDictionary(XintuContextualFile);
            if (_sectionToHelpChapterM221 != null && _sectionToHelpChapterXintu != null)
            {
                // Display a warning for each contextual section without help mapping in the contextual help files
                foreach (var field in typeof(HelpSubscriptionHelper).GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static))
                {
                    // GetFields with Public and Static also returns the public const fields, and
                    // GetValue(null) reads their string values. Any public static field added to
                    // this class is checked here and must hold a non-null string, because
                    // ContainsKey throws on a null key.
                    var fieldName = field.Name;
                    var section = field.GetValue(null) as string;
                    // A warning is logged only when the id is in neither file. An id mapped in one
                    // file but not the other passes silently, since LaunchHelp falls back to the
                    // other map.
                    if (!_sectionToHelpChapterM221.ContainsKey(section) && !_sectionToHelpChapterXintu.ContainsKey(section))
                    {
                        LoggerManager.Get("HelpSubscriptionHelper").LogWarn("Missing entry in a Contextual Help file: " + fieldName + " - " + section);
                    }
                }
            }
        }

        /// <summary>
        /// Loads the file containing mapping between section to be displayed and chapter in the help to be displayed
        /// </summary>
        /// <param name="contectualHelpFile"></param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">Impossible to load " + contectualHelpFile</exception>
        private static Dictionary<string, string> InitializeSectionToHelpChapterDictionary(string contectualHelpFile)
        {
            // Both mapping files are expected in the same folder; only the file name differs
            // between the two calls.
            var contextualHelpPath = Path.Combine(ApplicationPathHelper.GetMainHelpFilePath(false), contectualHelpFile);

            // Absence is not an error: null is returned, and the callers treat that mapping as
            // unavailable.
            if (File.Exists(contextualHelpPath))
            {
                var xmlData = new XmlDocumentSecure();
                try
                {
                    // The whole file is read into a string and then parsed with LoadXml; the
                    // reader is disposed by the using block whether or not parsing succeeds.
                    using (TextReader tr = new StreamReader(contextualHelpPath))
                    {
                        var xmlString = tr.ReadToEnd();
                        xmlData.LoadXml(xmlString);
                    }
                }
                catch (Exception)
                {
                    // Any read or parse failure is rethrown as InvalidOperationException naming
                    // only the file, without the original exception as its inner exception.
                    throw new InvalidOperationException("Impossible to load " + contectualHelpFile);
                }

                var tmpDico = new Dictionary<string, string>();

                var sectionEntryNodes = xmlData.SelectNodes("//Entry");
                foreach (XmlNode node in sectionEntryNodes)
                {
                    // The Id attribute becomes the key and the Section attribute becomes the
                    // value, which LaunchHelp passes to HelpExecute as the chapter. An Entry
                    // lacking either attribute makes this line throw NullReferenceException.
                    string id = node.Attributes["Id"].Value;
                    string sectionName = node.Attributes["Section"].Value;

                    // The first Entry for an id wins and later ones are only logged. For example,
                    // two Entry elements with Id Timer keep the chapter from the earlier one in
                    // document order.
                    if (!tmpDico.ContainsKey(id))
                    {
                        tmpDico.Add(id, sectionName);
                    }
                    else
                    {
                        LoggerManager.Get("HelpSubscriptionHelper").LogWarn("Duplicate entry in " + contectualHelpFile + ": " + id);
                    }
                }

                return tmpDico;
            }

            return null;
        }


        /// <summary>
        /// Registers the type.
        /// </summary>
        /// <param name="type">The type.</param>
        /// <param name="handler">The handler.</param>
        public static void RegisterType(Type type, EventHandler<HelpSectionEventArgs> handler)
        {
            // Assigning by index replaces any handler already registered for the same type, so the
            // last registration wins.
            _sectionsEventDictionary = _sectionsEventDictionary ?? new Dictionary<Type, EventHandler<HelpSectionEventArgs>>();
            _sectionsEventDictionary[type] = handler;
        }

        /// <summary>
        /// Elements the closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The System.EventArgs instance containing the event data.</param>
        private static void ElementClosed(object sender, EventArgs e)
        {
            var window = sender as Window;

            if (window != null)
            {
                window.Closed -= ElementClosed;
            }

            var popup = sender as Popup;

            if (popup != null)
            {
                popup.Closed -= ElementClosed;
            }

            // If the help mode is on, CancelContextualHelp turns it off and detaches the click
            // handler from every listed element, including this one, before it leaves the list.
            // Without this step the removed element would keep the handler attached. Remove drops
            // only the first occurrence if the element was subscribed more than once.
            var element = sender as FrameworkElement;
            if (element != null)
            {
                CancelContextualHelp(sender);
                _allRegisteredFrameworkElement.Remove(element);
            }
        }

        /// <summary>
        /// Keys F1 pressed. If user hasn't reversed actions
        ///    - the F1 will open the alphanumeric help
        ///    - the shift-F1 will put the help cursor
        /// else
        ///    - it is reversed
        /// </summary>
        /// <param name="isInverted">if set to <c>true</c> [is inverted].</param>
        private static void KeyPressed(bool isInverted)
        {
            // With the invert setting false, F1 passes false, which matches, so help opens with no
            // section; Shift-F1 passes true, which differs, so the click-to-pick mode is toggled.
            // A true setting swaps the two keys.
            if (UserDataHelper.RetrieveInvertHelpShortcut() == isInverted)
            {
                StartHelpExecute(null, null);
            }
            else
            {
                StartUnderMouseHelpMode();
            }
        }

        /// <summary>
        /// KeyF1 Pressed in normal mode
        /// </summary>
        /// <param name="obj">The object.</param>
        private static void KeyF1Pressed(object obj)
        {
            KeyPressed(false);
        }

        /// <summary>
        /// KeyF1 Pressed in reverse mode
        /// </summary>
        /// <param name="obj">The object.</param>
        private static void KeyShiftF1Pressed(object obj)
        {
            KeyPressed(true);
        }

        /// <summary>
        /// Cancels the contextual help.
        /// </summary>
        /// <param name="obj">The object.</param>
        private static void CancelContextualHelp(object obj)
        {
            // The Help override cursor is the only record that the mode is on, so Escape has no
            // effect while any other cursor override or none is set.
            if (Mouse.OverrideCursor == Cursors.Help)
            {
                UnsubscribeFromMouseClick();
            }
        }

        /// <summary>
        /// Sets under mouse help mode.
        /// </summary>
        private static void StartUnderMouseHelpMode()
        {
            // Acts as a toggle: pressing the key again while the help cursor shows leaves the mode
            // without launching any help.
            if (Mouse.OverrideCursor != Cursors.Help)
            {
                SubscribeFromMouseClick();
            }
            else
            {
                UnsubscribeFromMouseClick();
            }
        }

        /// <summary>
        /// Handles the mouse left button down while the help cursor is active.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The MouseButtonEventArgs instance containing the event data.</param>
        private static void StartUnderMouseHelpHandler(object sender, MouseButtonEventArgs e)
        {
            // DirectlyOver gives the innermost element under the pointer, which may be a part
            // inside a template rather than the control the user sees. The visual tree walks below
            // widen the search from there. An element that is not a FrameworkElement becomes null
            // here.
            var control = Mouse.DirectlyOver as FrameworkElement;

            // Detaching first makes the mode one-shot: this click ends it whatever help is found.
            UnsubscribeFromMouseClick();

            // Marking the preview event handled keeps the click from reaching the control, so
            // picking help does not also press a button or change a selection.
            e.Handled = true;

            var baseUiElement = control.GetTopLevelElement();

            //Manage autocompletion case
            if ((baseUiElement is Popup) && !(control is TextBlock))
            {
                // The popup content is expected to be a Border wrapping a ListBox. If either cast
                // fails, no help is launched at all. A TextBlock inside a popup skips this branch
                // and goes through the visual tree search instead.
                var contentAsBorder = ((Popup)baseUiElement).Child as Border;

                if (contentAsBorder != null)
                {
                    var popupChildListBox = contentAsBorder.Child as ListBox;
                    if (popupChildListBox != null)
                    {
                        // Help is keyed by the list's selected item, not by the item under the
                        // pointer. A selection that is not a FunctionIntelliSenseDescriptor, or no
                        // selection, yields null, so help opens with no section.
                        LaunchHelp(popupChildListBox.SelectedItem is FunctionIntelliSenseDescriptor
                            ? ((FunctionIntelliSenseDescriptor)popupChildListBox.SelectedItem).HelpSectionId
                            : null);
                    }
                }
            }

            else
            {
                // A null or empty id from the search still launches help, just with an empty
                // chapter.
                var helpSection = FindSectionIdByControl(control);

                LaunchHelp(helpSection);
            }
        }

        /// <summary>
        /// Subscribes to left click.
        /// </summary>
        private static void SubscribeFromMouseClick()
        {
            // Setting OverrideCursor changes the cursor application-wide. It is also the value
            // that CancelContextualHelp, StartUnderMouseHelpMode and
            // OpenContextualHelpCommandExecute test to know the mode is on.
            // PreviewMouseLeftButtonDown tunnels from the root, so a handler on a window sees
            // clicks on its descendants before they do.
            Mouse.OverrideCursor = Cursors.Help;
            foreach (var frameworkElement in _allRegisteredFrameworkElement)
            {
                frameworkElement.PreviewMouseLeftButtonDown += StartUnderMouseHelpHandler;
            }
        }

        /// <summary>
        /// Unsubscribes from left click.
        /// </summary>
        private static void UnsubscribeFromMouseClick()
        {
            // Clearing the override restores each element's own cursor. Removing a handler that
            // was never added has no effect, so this also runs cleanly when the mode was already
            // off.
            Mouse.OverrideCursor = null;
            foreach (var frameworkElement in _allRegisteredFrameworkElement)
            {
                frameworkElement.PreviewMouseLeftButtonDown -= StartUnderMouseHelpHandler;
            }
        }

        /// <summary>
        /// Launches the help.
        /// </summary>
        /// <param name="section">The section.</param>
        public static void LaunchHelp(string section = null)
        {
            // When the current presenter is not a MainPresenter, nothing is shown at all.
            var presenter = PresenterHelper.Presenter as MainPresenter;

            if (presenter != null)
            {
                // helpChapter stays empty when section is null, when either mapping file was not
                // loaded, or when the id is in neither map. The CPU test below reads the current
                // project through the service locator and casts its PLC CPU to DeviceObject, so it
                // needs an open project whose CPU is a DeviceObject; otherwise the cast throws.
                string helpChapter = String.Empty;

                // Does the project targets an Xintu ?
                bool isXintuTargeted = CatalogHelper.IsXintuCpu(((DeviceObject)Microsoft.Practices.ServiceLocation.ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.HardwareConfiguration.Plc.Cpu).Reference);

                // Both maps are required even though one might be enough, so a single missing file
                // disables chapter lookup entirely.
                if (section != null && _sectionToHelpChapterM221 != null && _sectionToHelpChapterXintu != null)
                {
                    // The map for the project's CPU family is searched first and the other is the
                    // fallback. For example, with an Xintu CPU and an id found only in the M221
                    // file, the M221 chapter is used while HelpExecute is still told the target is
                    // Xintu.
                    var sectionToHelpChapterPriorityDictionnary = isXintuTargeted ? _sectionToHelpChapterXintu : _sectionToHelpChapterM221;
                    var sectionToHelpChapterOtherDictionnary = isXintuTargeted ? _sectionToHelpChapterM221 : _sectionToHelpChapterXintu;

                    if (sectionToHelpChapterPriorityDictionnary.ContainsKey(section))
                    {
                        helpChapter = sectionToHelpChapterPriorityDictionnary[section];
                    }
                    else if (sectionToHelpChapterOtherDictionnary.ContainsKey(section))
                    {
                        helpChapter = sectionToHelpChapterOtherDictionnary[section];
                    }
                }

                // isXintuTargeted is passed whether or not a chapter was found, including for the
                // empty chapter.
                presenter.HelpExecute(helpChapter, isXintuTargeted);
            }
        }

        /// <summary>
        /// Finds the section id depending on the control
        /// </summary>
        /// <param name="control"></param>
        /// <returns></returns>
        private static string FindSectionIdByControl(FrameworkElement control)
        {
            // The upward walk covers the control and its ancestors, using both the attached
            // property and the type handlers. Only when it finds nothing is the subtree below the
            // control searched.
            var sectionFoundFromUpTree = WalkUpVisualTree(control);

            if (String.IsNullOrEmpty(sectionFoundFromUpTree))
            {
                var childrenSectionList = new List<string>();
                WalkDownVisualTree(control, childrenSectionList);

                // Sections are collected in depth-first preorder, so Last() takes the last one
                // met. For example, a panel whose first visible child carries id A and whose
                // second carries id B gives B.
                if (childrenSectionList.Any())
                {
                    // Due to multiple switching of display type, prefer last clicked information.
                    sectionFoundFromUpTree =  childrenSectionList.Last();
                }
            }

            return sectionFoundFromUpTree;
        }

        /// <summary>
        /// Walks the up visual tree.
        /// </summary>
        /// <param name="current">The current.</param>
        /// <returns></returns>
        private static string WalkUpVisualTree(FrameworkElement current)
        {
            HelpSectionEventArgs answer;
            string helpSectionId = null;

            // The walk stops at the first non-empty id or when no FrameworkElement parent remains.
            // A parent that is a Visual but not a FrameworkElement therefore ends the walk early.
            while (current != null && String.IsNullOrEmpty(helpSectionId))
            {
                helpSectionId = HelpProperty.GetSectionForControl(current);

                EventHandler<HelpSectionEventArgs> handler;
                // A section set directly on the control takes precedence over a type handler
                // registered by RegisterType.
                if (string.IsNullOrEmpty(helpSectionId) && _sectionsEventDictionary.TryGetValue(current.GetType(), out handler))
                {
                    // The handler fills SectionId on the args; a null or empty result lets the
                    // walk continue to the parent.
                    answer = new HelpSectionEventArgs();
                    handler(current, answer);
                    helpSectionId = answer.SectionId;
                }

                // GetParent follows only the visual tree, so an element hosted in a Popup reaches
                // the popup's own root and stops there, not at the window that owns the popup.
                var currentParent = VisualTreeHelper.GetParent(current) as FrameworkElement;

                // if parent is the same instance, it's the top level element... no need to go further
                current = (currentParent == null || currentParent.Equals(current) ? null : currentParent);
            }

            return helpSectionId;
        }

        /// <summary>
        /// Walks the down visual tree.
        /// </summary>
        /// <param name="current">The current.</param>
        /// <param name="childrenSectionList">section list found in the down tree</param>
        private static void WalkDownVisualTree(FrameworkElement current,List<string> childrenSectionList)
        {
            // Only the attached property is read in this walk; handlers registered by RegisterType
            // are not consulted below the clicked control.
            if (current == null)
            {
                return;
            }

            // The starting control itself is checked again here, although WalkUpVisualTree found
            // no id on it through the same property.
            var helpSectionId = HelpProperty.GetSectionForControl(current);

            if (!string.IsNullOrEmpty(helpSectionId))
            {
                childrenSectionList.Add(helpSectionId);
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(current); i++)
            {
                var currentChild = VisualTreeHelper.GetChild(current, i) as FrameworkElement;

                // Children that are Hidden or Collapsed are skipped together with their whole
                // subtree, as are children that are not FrameworkElements. Ids on views that are
                // not visible therefore never compete with the visible one.
                if (currentChild != null && currentChild.Visibility == Visibility.Visible)
                {
                    WalkDownVisualTree(currentChild, childrenSectionList);
                }
            }
        }

        /// <summary>
        /// Gets the tm2 information section.
        /// </summary>
        /// <param name="moduleReference">The tm2 module reference.</param>
        /// <returns></returns>
        public static string GetTmHelpSection(string moduleReference)
        {
            // Inserts the reference into Hardware{0}AnalogIoSection; for example, X1 gives
            // HardwareX1AnalogIoSection, and a null reference gives HardwareAnalogIoSection.
            return string.Format(TmHardwareSectionFormat, moduleReference);
        }

        /// <summary>
        /// Gets the cartridge section.
        /// </summary>
        /// <param name="cartridgeReference">The cartridge reference.</param>
        /// <returns></returns>
        public static string GetCartridgeSection(string cartridgeReference)
        {
            // Same pattern with Cartridge{0}Section; for example, X1 gives CartridgeX1Section.
            // These composed ids are not constants, so the load-time missing-entry check never
            // covers them.
            return string.Format(CartridgeSectionFormat, cartridgeReference);
        }

        /// <summary>
        /// Get Help Alphanumeric
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The instance containing the event data.</param>
        public static void StartHelpExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Both arguments are ignored and no section is passed, so the chapter lookup is
            // skipped and HelpExecute receives an empty chapter.
            LaunchHelp();
        }

        /// <summary>
        /// Open help context command execute.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">EventArgs to manage this event.</param>
        public static void OpenContextualHelpCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Unlike StartUnderMouseHelpMode, this only enters the mode: running it while the help
            // cursor already shows leaves the mode on instead of toggling it off. It relies on
            // SubscribeF1ToHelp having run, since the list it walks is created there.
            if (Mouse.OverrideCursor != Cursors.Help)
            {
                SubscribeFromMouseClick();
            }
        }

        /// <summary>
        /// Method to execute to launch system user guides help.
        /// </summary>
        /// <param name="sender">The object that calls the command.</param>
        /// <param name="e">The event data that attaches to the command.</param>
        public static void OpenSystemUserGuidesCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The chapter opened is whatever the mapping files give for this id, with the usual
            // CPU-based preference and fallback; if neither file maps it, help opens with an empty
            // chapter.
            LaunchHelp(TvdaSection);
        }
    }
}
