/*
 * Builds the complete starting state of the program tree presenter. It creates two observable node
 * collections, one for the application branch and one for the toolbox branch, and fills them with
 * fixed ProgramTreeItemViewModel nodes. Each node is made from a parent (null at top level), a
 * localized header, a ProgramTreeItemType and a string key. Group nodes use
 * ProgramTreeItemType.Root and hold typed leaf children, while the task and watch list nodes are
 * kept in fields so that the Build methods called afterwards can fill them. Only after every node
 * exists and the Build methods have run does the constructor attach handlers to the workspace
 * controller, its watch list controller, the application context and two published events, all of
 * which share the fields declared in the other parts of this partial class.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.ServiceLocation;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramTree;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Monitoring;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.CopyService;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Program;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ProgramTreeView;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramTree.ViewModels;
    using JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources;
    using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;
    using SAS = JaldeMex.Automation.SoMachineBasic;
    using HardwareIcons = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.HardwareIcons;
    using LocalizationResources = JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Resources.LocalizationResources;
    
    /// <summary>
    /// Program Tree Presenter
    /// </summary>
    public partial class ProgramTreePresenter : ProgramTreeController, ITextBoxEditionMode, ICopyService
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramTreePresenter" /> class.
        /// </summary>
        public ProgramTreePresenter()
        {
            // Registers this instance, which implements ICopyService, with CopyManager. This
            // happens first, before any of the fields below are assigned.
            CopyManager.AddCopyService(this);

            // Resolves the workspace controller from the global Prism service locator, so a
            // locator provider must be configured before any presenter is created, and a failed
            // resolution throws here. Every subscription at the end of the constructor goes
            // through this instance, so it must be assigned before them.
            _programController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();

            // Holds the top-level nodes of the application branch. The insertion order below is
            // the order these seven roots hold in the collection: behavior, master task, fast
            // task, event task, free task, user functions, then user function blocks.
            _applicationItemsList = new ObservableCollection<ITreeNodeViewModel>();

            // The three sub-selection collections start empty rather than null, so the selection
            // handlers attached at the end of the constructor can add to or clear them straight
            // away.
            _subSelectedPous = new ObservableCollection<PouController>();

            _subSelectedRungs = new ObservableCollection<RungController>();

            _subSelectedWatchLists = new ObservableCollection<WatchListViewModel>();

            // the application treeview
            _cpuBehavior = new ProgramTreeItemViewModel(null, LocalizationResources.cpuBehaviorHeader, ProgramTreeItemType.Behavior, "Behavior");

            // The behavior node is added without IsExpanded being set, unlike the task nodes that
            // follow, so it keeps whatever default the view model gives it.
            _applicationItemsList.Add(_cpuBehavior);


            // Each task node is kept in a field because BuildMastPousTree and the other Build
            // methods called near the end need an existing parent to attach nodes to. None of the
            // application roots is given an icon in this constructor.
            _taskMast = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeTaskMastHeader, ProgramTreeItemType.MasterTask, "MasterTask");

            _applicationItemsList.Add(_taskMast);

            // The node is expanded after it has been added to the list. The same add-then-expand
            // pattern repeats for every task node below.
            _taskMast.IsExpanded = true;

            _taskFast = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeTaskFastHeader, ProgramTreeItemType.FastTask, "FastTask");

            _applicationItemsList.Add(_taskFast);

            _taskFast.IsExpanded = true;

            // The event task uses the key "Event", while the free and user function roots use keys
            // that start with "Task". Keys are passed exactly as written and are never derived
            // from the item type.
            _taskEvent = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeTaskEventHeader, ProgramTreeItemType.EventTask, "Event");

            _applicationItemsList.Add(_taskEvent);

            _taskEvent.IsExpanded = true;

            _taskFree = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeTaskFreeHeader, ProgramTreeItemType.TaskFree, "TaskFree");

            _applicationItemsList.Add(_taskFree);

            _taskFree.IsExpanded = true;

            // The user function and user function block roots use their own item types, not Root,
            // and are filled by BuildUserFunctionPousTree and BuildUserFunctionBlockPousTree.
            _taskUserFunctionPous = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeTaskUserFunctionHeader, ProgramTreeItemType.UserFunctionPous, "TaskUdf");

            _applicationItemsList.Add(_taskUserFunctionPous);

            _taskUserFunctionPous.IsExpanded = true;

            _taskUserFunctionBlockPous = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeTaskUserFunctionBlockHeader, ProgramTreeItemType.UserFunctionBlockPous, "TaskUdfb");

            _applicationItemsList.Add(_taskUserFunctionBlockPous);

            _taskUserFunctionBlockPous.IsExpanded = true;
            // the toolbox treeview
            _toolboxItemsList = new ObservableCollection<ITreeNodeViewModel>();

            // Debug is added as an anonymous top-level node. No field holds it, so later code can
            // reach it only by searching the toolbox collection.
            _toolboxItemsList.Add(new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeDebugHeader, ProgramTreeItemType.Debug, "ProgramDebug"));

            // WatchList
            _watchListsNode = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeWatchListsHeader, ProgramTreeItemType.WatchList, "WatchList")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_watchlist
            };
            // The watch list node is the second toolbox root, after Debug. It is held in a field
            // because BuildWatchListTree attaches its children later.
            _toolboxItemsList.Add(_watchListsNode);
            // Expanded, unlike the object groups that follow, which are either collapsed
            // explicitly or left at the default.
            _watchListsNode.IsExpanded = true;

            // Group nodes such as this one use ProgramTreeItemType.Root. The kind of object each
            // entry stands for is carried by the children's own types, here Bit, Word and
            // Constant.
            _simpleObjects = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeSimpleObjectsHeader, ProgramTreeItemType.Root, "MemoryObject")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_cube
            };

            _toolboxItemsList.Add(_simpleObjects);

            // Every child in this constructor passes as its parent the same node whose Children
            // collection it joins. Keeping these two in agreement is what links a leaf back to its
            // group.
            _simpleObjects.Children.Add(new ProgramTreeItemViewModel(_simpleObjects, LocalizationResources.lblMemorybits, ProgramTreeItemType.Bit, "MemoryBit")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_bit
            });

            _simpleObjects.Children.Add(new ProgramTreeItemViewModel(_simpleObjects, LocalizationResources.lblMemoryWords, ProgramTreeItemType.Word, "MemoryWord")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_word
            });

            // Constant words reuse the word icon, as do several system status entries below, so an
            // icon does not identify a single item type.
            _simpleObjects.Children.Add(new ProgramTreeItemViewModel(_simpleObjects, LocalizationResources.lblConstantwords, ProgramTreeItemType.Constant, "ConstantObject")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_word
            });

            // Collapsed explicitly, so the toolbox shows this group closed until the user opens
            // it.
            _simpleObjects.IsExpanded = false;

            // Unlike the other groups, the system group is filled before it is added to the
            // toolbox. Either order gives the same final tree; only the sequence of collection
            // change notifications differs.
            _systemObjects = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeSystemHeader, ProgramTreeItemType.Root, "SystemObject")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_system
            };

            // Five system leaves follow: system bits, system words, input status, output status
            // and I/O scanner status.
            _systemObjects.Children.Add(new ProgramTreeItemViewModel(_systemObjects, LocalizationResources.lblSystemBits, ProgramTreeItemType.SystemBit, "SystemBit")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_bit
            });

            _systemObjects.Children.Add(new ProgramTreeItemViewModel(_systemObjects, LocalizationResources.lblSystemWords, ProgramTreeItemType.SystemWord, "SystemWord")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_word
            });

            _systemObjects.Children.Add(new ProgramTreeItemViewModel(_systemObjects, LocalizationResources.lblInputStatus, ProgramTreeItemType.InputStatus, "InputStatus")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_word
            });

            _systemObjects.Children.Add(new ProgramTreeItemViewModel(_systemObjects, LocalizationResources.lblOutputStatus, ProgramTreeItemType.OutputStatus, "OutputStatus")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_word
            });

            _systemObjects.Children.Add(new ProgramTreeItemViewModel(_systemObjects, LocalizationResources.lblIoScannerStatus, ProgramTreeItemType.IoScannerStatus, "IoScannerStatusSection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_word
            });

            // Collapsed before the group is inserted, so it enters the toolbox already closed.
            _systemObjects.IsExpanded = false;

            _toolboxItemsList.Add(_systemObjects);

            // I/O group with seven leaves: digital inputs, digital outputs, analog inputs, analog
            // outputs, fast counters, high speed counters and pulse generators.
            _inputOutputObjects = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeIOHeader, ProgramTreeItemType.Root, "IoObject")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_io
            };

            _toolboxItemsList.Add(_inputOutputObjects);

            _inputOutputObjects.Children.Add(new ProgramTreeItemViewModel(_inputOutputObjects, LocalizationResources.lblDigitalInputs, ProgramTreeItemType.DigitalInput, "ProgramDigitalInput")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_digital_in
            });

            _inputOutputObjects.Children.Add(new ProgramTreeItemViewModel(_inputOutputObjects, LocalizationResources.lblDigitalOutputs, ProgramTreeItemType.DigitalOutput, "ProgramDigitalOutput")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_digital_out
            });

            _inputOutputObjects.Children.Add(new ProgramTreeItemViewModel(_inputOutputObjects, LocalizationResources.lblAnalogInputs, ProgramTreeItemType.AnalogInput, "ProgramAnalogInput")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_analog_in
            });

            _inputOutputObjects.Children.Add(new ProgramTreeItemViewModel(_inputOutputObjects, LocalizationResources.lblAnalogOutputs, ProgramTreeItemType.AnalogOutput, "ProgramAnalogOutput")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_analog_out
            });

            // Fast counters and high speed counters share the fast counter icon but carry
            // different item types, FastCounter and HighSpeedCounterSection.
            _inputOutputObjects.Children.Add(new ProgramTreeItemViewModel(_inputOutputObjects, LocalizationResources.lblFastCounters, ProgramTreeItemType.FastCounter, "FastCounter")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_fast_counter
            });

            _inputOutputObjects.Children.Add(new ProgramTreeItemViewModel(_inputOutputObjects, LocalizationResources.lblHighSpeedCounters, ProgramTreeItemType.HighSpeedCounterSection, "ProgramHighSeedCounterSection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_fast_counter
            });

            _inputOutputObjects.Children.Add(new ProgramTreeItemViewModel(_inputOutputObjects, LocalizationResources.lblPulseGenerators, ProgramTreeItemType.PulseTrainOutputSection, "ProgramPulseTrainOutputSection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_pulse_gen
            });

            // Collapsed after its children are added, the same end state as the simple object
            // group.
            _inputOutputObjects.IsExpanded = false;

            // Network group with eight leaves: output and input assemblies, input and holding
            // registers, then four I/O scanner entries covering digital and register inputs and
            // outputs.
            _networkObjects = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeNetworkHeader, ProgramTreeItemType.Root, "NetworkObjectsSection")
            {
                Icon = HardwareIcons.GlobalResources.TransparentMessage
            };

            _toolboxItemsList.Add(_networkObjects);

            _networkObjects.Children.Add(new ProgramTreeItemViewModel(_networkObjects, LocalizationResources.lblOutputAssemblyTree, ProgramTreeItemType.OutputAssemblySection, "OutputAssemblySection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_assembly_in
            });

            _networkObjects.Children.Add(new ProgramTreeItemViewModel(_networkObjects, LocalizationResources.lblInputAssemblyTree, ProgramTreeItemType.InputAssemblySection, "InputAssemblySection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_assembly_out
            });

            _networkObjects.Children.Add(new ProgramTreeItemViewModel(_networkObjects, LocalizationResources.lblInputRegisterTree, ProgramTreeItemType.InputRegisterSection, "InputRegisterSection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_input_register
            });

            _networkObjects.Children.Add(new ProgramTreeItemViewModel(_networkObjects, LocalizationResources.lblHoldingRegisterTree, ProgramTreeItemType.OutputRegisterSection, "OutputRegisterSection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_holding_register
            });

            _networkObjects.Children.Add(new ProgramTreeItemViewModel(_networkObjects, LocalizationResources.lblDigitalInputIoScannerTree, ProgramTreeItemType.DigitalInputIoScannerSection, "DigitalInputIoScannerSection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_digital_in
            });

            _networkObjects.Children.Add(new ProgramTreeItemViewModel(_networkObjects, LocalizationResources.lblDigitalOutputIoScannerTree, ProgramTreeItemType.DigitalOutputIoScannerSection, "DigitalOutputIoScannerSection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_digital_out
            });

            _networkObjects.Children.Add(new ProgramTreeItemViewModel(_networkObjects, LocalizationResources.lblRegisterInputIoScannerTree, ProgramTreeItemType.RegisterInputIoScannerSection, "RegisterInputIoScannerSection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_input_register
            });

            _networkObjects.Children.Add(new ProgramTreeItemViewModel(_networkObjects, LocalizationResources.lblRegisterOutputIoScannerTree, ProgramTreeItemType.RegisterOutputIoScannerSection, "RegisterOutputIoScannerSection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_holding_register
            });

            // Collapsed like the other object groups above it.
            _networkObjects.IsExpanded = false;

            // Function block group with twelve leaves. Neither this group nor any group added
            // after it in this constructor has IsExpanded set, so each keeps the view model's
            // default.
            _functionBlocks = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeFunctionBlocksHeader, ProgramTreeItemType.Root, "FunctionBlock")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_function
            };

            _toolboxItemsList.Add(_functionBlocks);

            _functionBlocks.Children.Add(new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblTimers, ProgramTreeItemType.Timer, "Timer")
            {
                Icon = HardwareIcons.GlobalResources.TransparentTimer
            });

            _functionBlocks.Children.Add(new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblCounters, ProgramTreeItemType.Counter, "Counter")
            {
                Icon = HardwareIcons.GlobalResources.TransparentCounter
            });

            _functionBlocks.Children.Add(new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblMsgs, ProgramTreeItemType.Message, "Msg")
            {
                Icon = HardwareIcons.GlobalResources.TransparentMessage
            });

            _functionBlocks.Children.Add(new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblRegisters, ProgramTreeItemType.Register, "Register")
            {
                Icon = HardwareIcons.GlobalResources.TransparentRegister
            });

            _functionBlocks.Children.Add(new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblDrumRegisters, ProgramTreeItemType.Drum, "Drum")
            {
                Icon = HardwareIcons.GlobalResources.TransparentDrum
            });

            _functionBlocks.Children.Add(new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblShiftBitRegisters, ProgramTreeItemType.ShiftBitRegister, "ShiftBitRegister")
            {
                Icon = HardwareIcons.GlobalResources.TransparentShiftBitRegister
            });

            _functionBlocks.Children.Add(new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblStepCounters, ProgramTreeItemType.StepCounter, "StepCounter")
            {
                Icon = HardwareIcons.GlobalResources.TransparentStepCounter
            });

            _functionBlocks.Children.Add(new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblScheduleBlocks, ProgramTreeItemType.ScheduleBlock, "ScheduleBlock")
            {
                Icon = HardwareIcons.GlobalResources.TransparentScheduleBlock
            });

            _functionBlocks.Children.Add(new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblRtcFunctionBlock, ProgramTreeItemType.RtcFunctionBlock, "RtcFunctionBlockConfiguration")
            {
                Icon = HardwareIcons.GlobalResources.TransparentRtc
            });

            _functionBlocks.Children.Add(new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblPID, ProgramTreeItemType.Pid, "Pid")
            {
                Icon = HardwareIcons.GlobalResources.TransparentPID
            });

            // The data logging entry takes its header from the tooltipDataLogging resource instead
            // of an lbl resource, and that string is the one shown as its header.
            _functionBlocks.Children.Add(new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.tooltipDataLogging, ProgramTreeItemType.DataLogging, "DataLogging")
            {
                Icon = HardwareIcons.GlobalResources.TransparentDatalogging
            });

            _functionBlocks.Children.Add(new ProgramTreeItemViewModel(_functionBlocks, LocalizationResources.lblGrafcetSteps, ProgramTreeItemType.GrafcetStepsSection, "GrafcetStepsSection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_grafcet
            });

            // PTO is the only group here with nested groups. It holds one leaf for motion task
            // tables, followed by two Root subgroups for motion and administrative blocks.
            _ptoObjects = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreePtoObjectsHeader, ProgramTreeItemType.Root, "PtoSection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_Pto
            };

            _toolboxItemsList.Add(_ptoObjects);

            // This leaf has no object initializer, so it keeps whatever icon the constructor gives
            // it, unlike the leaves below that clear theirs.
            _ptoObjects.Children.Add(new ProgramTreeItemViewModel(_ptoObjects, LocalizationResources.lblMotionTaskTables, ProgramTreeItemType.MotionTaskTablesConfiguration, "MotionTaskTablesConfiguration"));

            // This subgroup is held in a local, not a field, so once the constructor returns it
            // can be reached only through _ptoObjects.Children. Its parent argument is
            // _ptoObjects, which places it one level below the PTO root.
            var ptoMotionObject = new ProgramTreeItemViewModel(_ptoObjects, LocalizationResources.dataTreePtoMotionObjectsHeader, ProgramTreeItemType.Root, "PtoMotionSection")
            {
                Icon = HardwareIcons.GlobalResources.TransparentPtoMotion
            };
            _ptoObjects.Children.Add(ptoMotionObject);

            // Setting Icon = null in the object initializer runs after the constructor, so it
            // overwrites any icon the constructor may have set. Each of these nine motion leaves
            // therefore ends up with no icon.
            ptoMotionObject.Children.Add(new ProgramTreeItemViewModel(ptoMotionObject, LocalizationResources.lblMotionTaskPto, ProgramTreeItemType.McMotionTaskPtoConfiguration, "McMotionTaskPtoConfiguration") { Icon = null });
            ptoMotionObject.Children.Add(new ProgramTreeItemViewModel(ptoMotionObject, LocalizationResources.lblPowerPto, ProgramTreeItemType.McPowerPtoConfiguration, "McPowerPtoConfiguration") { Icon = null });
            ptoMotionObject.Children.Add(new ProgramTreeItemViewModel(ptoMotionObject, LocalizationResources.lblMoveVelocityPto, ProgramTreeItemType.McMoveVelocityPtoConfiguration, "McMoveVelocityPtoConfiguration") { Icon = null });
            ptoMotionObject.Children.Add(new ProgramTreeItemViewModel(ptoMotionObject, LocalizationResources.lblMoveRelativePto, ProgramTreeItemType.McMoveRelativePtoConfiguration, "McMoveRelativePtoConfiguration") { Icon = null });
            ptoMotionObject.Children.Add(new ProgramTreeItemViewModel(ptoMotionObject, LocalizationResources.lblMoveAbsolutePto, ProgramTreeItemType.McMoveAbsolutePtoConfiguration, "McMoveAbsolutePtoConfiguration") { Icon = null });
            ptoMotionObject.Children.Add(new ProgramTreeItemViewModel(ptoMotionObject, LocalizationResources.lblHomePto, ProgramTreeItemType.McHomePtoConfiguration, "McHomePtoConfiguration") { Icon = null });
            ptoMotionObject.Children.Add(new ProgramTreeItemViewModel(ptoMotionObject, LocalizationResources.lblSetPositionPto, ProgramTreeItemType.McSetPositionPtoConfiguration, "McSetPositionPtoConfiguration") { Icon = null });
            ptoMotionObject.Children.Add(new ProgramTreeItemViewModel(ptoMotionObject, LocalizationResources.lblStopPto, ProgramTreeItemType.McStopPtoConfiguration, "McStopPtoConfiguration") { Icon = null });
            ptoMotionObject.Children.Add(new ProgramTreeItemViewModel(ptoMotionObject, LocalizationResources.lblHaltPto, ProgramTreeItemType.McHaltPtoConfiguration, "McHaltPtoConfiguration") { Icon = null });

            // The administrative subgroup is built the same way: it is held in a local, parented
            // to _ptoObjects and added after the motion subgroup, so it is the third child of the
            // PTO root.
            var ptoAdminObjects = new ProgramTreeItemViewModel(_ptoObjects, LocalizationResources.dataTreePtoAdministrativeObjectsHeader, ProgramTreeItemType.Root, "PtoAdminSection")
            {
                Icon = HardwareIcons.GlobalResources.TransparentPtoAdministrative
            };
            _ptoObjects.Children.Add(ptoAdminObjects);

            // Ten administrative leaves follow, and each has its icon cleared in the same way as
            // the motion leaves.
            ptoAdminObjects.Children.Add(new ProgramTreeItemViewModel(ptoAdminObjects, LocalizationResources.lblReadActualVelocityPto, ProgramTreeItemType.McReadActualVelocityPtoConfiguration, "McReadActualVelocityPtoConfiguration") { Icon = null });
            ptoAdminObjects.Children.Add(new ProgramTreeItemViewModel(ptoAdminObjects, LocalizationResources.lblReadActualPositionPto, ProgramTreeItemType.McReadActualPositionPtoConfiguration, "McReadActualPositionPtoConfiguration") { Icon = null });
            ptoAdminObjects.Children.Add(new ProgramTreeItemViewModel(ptoAdminObjects, LocalizationResources.lblReadStsPto, ProgramTreeItemType.McReadStsPtoConfiguration, "McReadStsPtoConfiguration") { Icon = null });
            ptoAdminObjects.Children.Add(new ProgramTreeItemViewModel(ptoAdminObjects, LocalizationResources.lblReadMotionStatePto, ProgramTreeItemType.McReadMotionStatePtoConfiguration, "McReadMotionStatePtoConfiguration") { Icon = null });
            ptoAdminObjects.Children.Add(new ProgramTreeItemViewModel(ptoAdminObjects, LocalizationResources.lblReadAxisErrorPto, ProgramTreeItemType.McReadAxisErrorPtoConfiguration, "McReadAxisErrorPtoConfiguration") { Icon = null });
            ptoAdminObjects.Children.Add(new ProgramTreeItemViewModel(ptoAdminObjects, LocalizationResources.lblResetPto, ProgramTreeItemType.McResetPtoConfiguration, "McResetPtoConfiguration") { Icon = null });
            ptoAdminObjects.Children.Add(new ProgramTreeItemViewModel(ptoAdminObjects, LocalizationResources.lblTouchProbePto, ProgramTreeItemType.McTouchProbePtoConfiguration, "McTouchProbePtoConfiguration") { Icon = null });
            ptoAdminObjects.Children.Add(new ProgramTreeItemViewModel(ptoAdminObjects, LocalizationResources.lblAbortTriggerPto, ProgramTreeItemType.McAbortTriggerPtoConfiguration, "McAbortTriggerPtoConfiguration") { Icon = null });
            ptoAdminObjects.Children.Add(new ProgramTreeItemViewModel(ptoAdminObjects, LocalizationResources.lblReadParameterPto, ProgramTreeItemType.McReadParameterPtoConfiguration, "McReadParameterPtoConfiguration") { Icon = null });
            ptoAdminObjects.Children.Add(new ProgramTreeItemViewModel(ptoAdminObjects, LocalizationResources.lblWriteParameterPto, ProgramTreeItemType.McWriteParameterPtoConfiguration, "McWriteParameterPtoConfiguration") { Icon = null });

            // drive objects
            _driveObjects = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeDriveObjectsHeader, ProgramTreeItemType.Root, "DriveSection")
            {
                Icon = HardwareIcons.GlobalResources.Drive
            };

            // Drive group with eight leaves. The first is the drive configuration itself, and the
            // other seven are drive motion and status blocks, all with icons cleared.
            _toolboxItemsList.Add(_driveObjects);

            _driveObjects.Children.Add(new ProgramTreeItemViewModel(_driveObjects, LocalizationResources.lblDrive, ProgramTreeItemType.DriveConfiguration, "DriveConfiguration") { Icon = null });
            _driveObjects.Children.Add(new ProgramTreeItemViewModel(_driveObjects, LocalizationResources.lblMcPowerAtv, ProgramTreeItemType.McPowerAtvConfiguration, "McPowerAtvConfiguration") { Icon = null });
            _driveObjects.Children.Add(new ProgramTreeItemViewModel(_driveObjects, LocalizationResources.lblMcJogAtv, ProgramTreeItemType.McJogAtvConfiguration, "McJogAtvConfiguration") { Icon = null });
            _driveObjects.Children.Add(new ProgramTreeItemViewModel(_driveObjects, LocalizationResources.lblMcMoveVelAtv, ProgramTreeItemType.McMoveVelAtvConfiguration, "McMoveVelAtvConfiguration") { Icon = null });
            _driveObjects.Children.Add(new ProgramTreeItemViewModel(_driveObjects, LocalizationResources.lblMcStopAtv, ProgramTreeItemType.McStopAtvConfiguration, "McStopAtvConfiguration") { Icon = null });
            _driveObjects.Children.Add(new ProgramTreeItemViewModel(_driveObjects, LocalizationResources.lblMcReadStatusAtv, ProgramTreeItemType.McReadStatusAtvConfiguration, "McReadStatusAtvConfiguration") { Icon = null });
            _driveObjects.Children.Add(new ProgramTreeItemViewModel(_driveObjects, LocalizationResources.lblMcReadMotionStateAtv, ProgramTreeItemType.McReadMotionStateAtvConfiguration, "McReadMotionStateAtvConfiguration") { Icon = null });
            _driveObjects.Children.Add(new ProgramTreeItemViewModel(_driveObjects, LocalizationResources.lblMcResetAtv, ProgramTreeItemType.McResetAtvConfiguration, "McResetAtvConfiguration") { Icon = null });

            // Communication group with five leaves, icons cleared: read, write and write-read
            // variable blocks, a send-receive message block and an SMS send-receive block.
            _comObjects = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeComObjectsHeader, ProgramTreeItemType.Root, "FbCommSection")
            {
                Icon = HardwareIcons.GlobalResources.TransparentCom
            };

            _toolboxItemsList.Add(_comObjects);

            _comObjects.Children.Add(new ProgramTreeItemViewModel(_comObjects, LocalizationResources.lblReadVarBasic, ProgramTreeItemType.ReadVarBasicConfiguration, "ReadVarBasicConfiguration") { Icon = null });
            _comObjects.Children.Add(new ProgramTreeItemViewModel(_comObjects, LocalizationResources.lblWriteVarBasic, ProgramTreeItemType.WriteVarBasicConfiguration, "WriteVarBasicConfiguration") { Icon = null });
            _comObjects.Children.Add(new ProgramTreeItemViewModel(_comObjects, LocalizationResources.lblWriteReadVarBasic, ProgramTreeItemType.WriteReadVarBasicConfiguration, "WriteReadVarBasicConfiguration") { Icon = null });
            _comObjects.Children.Add(new ProgramTreeItemViewModel(_comObjects, LocalizationResources.lblSendRecvMsgBasic, ProgramTreeItemType.SendRecvMsgBasicConfiguration, "SendRecvMsgBasicConfiguration") { Icon = null });
            _comObjects.Children.Add(new ProgramTreeItemViewModel(_comObjects, LocalizationResources.lblSendRecvMsgSMS, ProgramTreeItemType.SendRecvSMSConfiguration, "SendRecvSMSConfiguration") { Icon = null });

            // This root has no children in this constructor and reuses the communication icon. It
            // is kept in a field so that other code can attach nodes to it.
            _toolsUserFunctionBlockPous = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeToolsUserFunctionBlockHeader, ProgramTreeItemType.Root, "ToolsUdfb")
            {
                Icon = HardwareIcons.GlobalResources.TransparentCom
            };

            _toolboxItemsList.Add(_toolsUserFunctionBlockPous);

            // Cross references, element properties, symbol list and memory consumption are single
            // top-level nodes with their own item types, not Root groups.
            _crossReferences = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeCrossReferencesHeader, ProgramTreeItemType.CrossReferences, "CrossReferences")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_crossreference
            };

            _toolboxItemsList.Add(_crossReferences);

            // Element properties is the second anonymous toolbox node after Debug, so it too is
            // reachable only through the collection.
            _toolboxItemsList.Add(new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeElementPropertiesHeader, ProgramTreeItemType.ElementProperties, "ElementPropertiesSection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_elementProperties
            });

            _symbols = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeSymbolListHeader, ProgramTreeItemType.SymbolEntities, "SymbolList")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_symbollist
            };

            _toolboxItemsList.Add(_symbols);

            // The symbol list node gets no children here. Collapsing it keeps it closed if other
            // code later adds children.
            _symbols.IsExpanded = false;

            _memoryConsumption = new ProgramTreeItemViewModel(null, LocalizationResources.dataTreeMemoryConsumptionHeader, ProgramTreeItemType.MemoryConsumptionViewSection, "MemoryConsumptionViewSection")
            {
                Icon = HardwareIcons.GlobalResources.SoMa_memory_consumption
            };

            // Fifteen top-level toolbox nodes exist at this point: Debug, watch lists, the eight
            // object and block groups, the tools user function block root, cross references,
            // element properties, symbols and memory consumption.
            _toolboxItemsList.Add(_memoryConsumption);

            // The Build methods must run after the task and watch list fields are assigned,
            // because those fields are their parents. They also run before any handler below is
            // attached, so changes they cause are not delivered to these handlers.
            BuildMastPousTree();
            BuildFastPouTree();
            BuildEventPousTree();
            BuildFreePousTree();
            BuildUserFunctionPousTree();
            BuildUserFunctionBlockPousTree();
            // The watch list tree is built last among the trees, after all six application
            // branches are filled.
            BuildWatchListTree();

            // Subscriptions begin only once both trees are complete, so a handler that fires
            // immediately finds every node field and collection assigned.
            SubscribeToProjectHandlers();
            // Each += in this constructor keeps the presenter reachable from its publisher for as
            // long as that publisher lives, because the constructor adds no matching -=.
            ApplicationContext.PropertyChanged += ApplicationContextOnPropertyChanged;

            _programController.PropertyChanged += ProgramControllerPropertyChanged;
            // The handler for the controller's selected POU collection is attached before
            // InitSelectedPouHandler runs, so any change that call makes to that collection is
            // also delivered to it.
            _programController.SelectedPouControllers.CollectionChanged += OnProgramControllerSelectedPousCollectionChanged;

            // WatchList
            _programController.WatchListController.SelectedWatchLists.CollectionChanged += OnSelectedWatchListsCollectionChanged;
            
            // Runs after both controller subscriptions are in place.
            InitSelectedPouHandler();
            
            // The watch list controller's property and selection handlers are attached before
            // InitSelectedWatchlistHandler runs, mirroring the POU order above.
            _programController.WatchListController.PropertyChanged += WatchListControllerPropertyChanged;
            InitSelectedWatchlistHandler();

            // Prism's ThreadOption.UIThread is passed for the view-changed handler, so it runs on
            // the UI thread and can touch bound tree collections even when the event is published
            // from another thread.
            PresenterHelper.Suscribe<ProgramWorkspaceViewChangedEvent, ProgramTreeSelectionChangeEventArgs>(OnViewChanged, ThreadOption.UIThread);
            // ThreadOption.PublisherThread runs the shift-selection handler synchronously on the
            // publishing thread, so the publisher continues only after this handler returns.
            PresenterHelper.Suscribe<ProgramTreeShiftSelectionEvent, ProgramTreeShiftSelectionEventArgs>(OnShiftSelectionEventTriggered, ThreadOption.PublisherThread);
        }
        
    }
}
