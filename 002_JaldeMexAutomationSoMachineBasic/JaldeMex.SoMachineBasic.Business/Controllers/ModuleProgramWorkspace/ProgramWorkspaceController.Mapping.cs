using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.MemoryObjects;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The mapping views: the rows (data objects) of the selected kind of object, the selected
    /// row, applying or cancelling their edits, memory allocation and new instance numbers.
    /// </summary>
    public partial class ProgramWorkspaceController
    {
        private ObservableCollection<IDataConfigurationViewModel> _allDataObjectsVm = new ObservableCollection<IDataConfigurationViewModel>();
        private IDataConfigurationViewModel _selectedDataObjectVm;
        private IDataConfigurationViewModel _copiedConfiguration;
        private string _searchText;
        private string _symbolText;
        private readonly ObservableCollection<IDataConfigurationViewModel> _selectedDataObjects = new ObservableCollection<IDataConfigurationViewModel>();

        public ObservableCollection<IDataConfigurationViewModel> AllDataObjectsVm
        {
            get { return _allDataObjectsVm; }
            private set
            {
                RaisePropertyChanged("AllDataObjectsVmChanging");
                _allDataObjectsVm = value;
                RaisePropertyChanged("AllDataObjectsVm");
            }
        }

        public IDataConfigurationViewModel SelectedDataObjectVm
        {
            get { return _selectedDataObjectVm; }
            set
            {
                _selectedDataObjectVm = value;
                RaisePropertyChanged("SelectedDataObjectVm");
                RaisePropertyChanged("SelectedPidVm");
                if (value != null && ProgramDataPropertiesView != null)
                {
                    ProgramDataPropertiesView.BringItemIntoView(value);
                }
            }
        }

        /// <summary>
        /// The properties panes, which show the row of the data object selected.
        /// </summary>
        public IProgramDataPropertiesView ProgramDataPropertiesView { get; private set; }

        public void UpdateProgramDataPropertiesView(IProgramDataPropertiesView view)
        {
            ProgramDataPropertiesView = view;
        }

        public PidViewModel SelectedPidVm
        {
            get { return SelectedDataObjectVm as PidViewModel; }
        }

        public bool IsLockedOrConnected
        {
            get { return ApplicationContext.IsLocked || ApplicationContext.IsConnected; }
        }

        /// <summary>
        /// While connected (and the project not locked), edited function block settings are sent
        /// to the controller when the project's functional level supports it; otherwise the
        /// mapping cannot be changed online.
        /// </summary>
        public bool CanSendConfigurationModificationOnline()
        {
            return ApplicationContext.IsConnected && !ApplicationContext.IsLocked && CurrentProject.ManagementLevel.SupportsModifConfigFbOnline();
        }

        /// <summary>
        /// Objects are dragged from the mapping grids into the program only while it can be edited.
        /// </summary>
        public bool IsDragAllowed
        {
            get { return !ApplicationContext.IsLocked && !ApplicationContext.OperationInProgress; }
        }

        /// <summary>
        /// The memory allocation of the program of the project open now.
        /// </summary>
        public MemoryAllocationController MemoryAllocation
        {
            get { return new MemoryAllocationController(CurrentProject.SoftwareConfiguration); }
        }

        /// <summary>
        /// Reserves the objects that the rungs of the program's IL/ladder units use; the lines of
        /// the watch lists look their objects up again.
        /// </summary>
        public void AllocateMemory()
        {
            MemoryAllocation.Allocate(CurrentProject.SoftwareConfiguration.Pous.OfType<Entities.Program.Pou.IlLadder.IlLadderPou>()
                .SelectMany(p => p.RungEntities).SelectMany(GetRungOperands).ToList());
            if (_watchListController != null)
            {
                foreach (var line in _watchListController.WatchLists.SelectMany(l => l.WatchListItemsViewModel))
                {
                    line.ResolveBaseObject();
                }
            }
        }

        /// <summary>
        /// The rows selected in the grid shown.
        /// </summary>
        public ObservableCollection<IDataConfigurationViewModel> SelectedDataObjects
        {
            get { return _selectedDataObjects; }
        }

        /// <summary>
        /// The address or symbol of the grid cell a command applies to (copy, search).
        /// </summary>
        public string SearchText
        {
            get { return _searchText; }
            set
            {
                _searchText = value;
                RaisePropertyChanged("SearchText");
            }
        }

        /// <summary>
        /// The symbol of the right-clicked cell, or empty.
        /// </summary>
        public string SymbolText
        {
            get { return _symbolText; }
            set
            {
                _symbolText = value;
                RaisePropertyChanged("SymbolText");
            }
        }

        public bool HasMappingChanges
        {
            get { return AllDataObjectsVm.Any(vm => vm.DeepDirty); }
        }

        /// <summary>
        /// Fills the rows with the objects of the selected mapping type; the previous rows stop
        /// following their objects.
        /// </summary>
        public void UpdateDataObjectsViewModel()
        {
            foreach (var old in AllDataObjectsVm)
            {
                old.UnsubscribeEvent();
            }
            var software = CurrentProject.SoftwareConfiguration;
            var cpu = CurrentProject.HardwareConfiguration.Plc.Cpu;
            IEnumerable<IDataConfigurationViewModel> rows;
            switch (SelectedMappingType)
            {
                case ProgramTreeItemType.Bit:
                    rows = software.MemoryBits.Select(o => Row(new PlcObjectViewModel(o)));
                    break;
                case ProgramTreeItemType.MemoryWord:
                    IEnumerable<BasePlcObject> words = SelectedMemoryType == MemoryTypeEnum.ConstantDoubleWords ? software.MemoryDoubleWords
                        : SelectedMemoryType == MemoryTypeEnum.ConstantMemoryFloats ? (IEnumerable<BasePlcObject>)software.MemoryFloats
                        : software.MemoryWords;
                    rows = words.Select(o => Row(new PlcObjectViewModel(o)));
                    break;
                case ProgramTreeItemType.GrafcetStepsSection:
                    rows = software.GrafcetSteps.Select(o => Row(new PlcObjectViewModel(o)));
                    break;
                case ProgramTreeItemType.SystemWord:
                    rows = software.SystemWords.Select(o => Row(new PlcObjectViewModel(o)));
                    break;
                case ProgramTreeItemType.SystemBit:
                    rows = software.SystemBits.Select(o => Row(new PlcObjectViewModel(o)));
                    break;
                case ProgramTreeItemType.Constant:
                    var constants = SelectedMemoryType == MemoryTypeEnum.ConstantDoubleWords ? software.ConstantDoubleWords
                        : SelectedMemoryType == MemoryTypeEnum.ConstantMemoryFloats ? software.ConstantMemoryFloats
                        : software.ConstantWords;
                    rows = constants.Select(o => Row(new ConstantWordViewModel(o)));
                    break;
                case ProgramTreeItemType.Timer:
                    var oneMsTimers = cpu == null ? 0 : cpu.TechnicalConfiguration.NumberOf1MsTimerBase;
                    rows = software.Timers.Select(o => Row(new TimerViewModel(o, oneMsTimers)));
                    break;
                case ProgramTreeItemType.Counter:
                    rows = software.Counters.Select(o => Row(new CounterViewModel(o)));
                    break;
                case ProgramTreeItemType.DigitalInput:
                    rows = Devices(cpu).SelectMany(d => d.DigitalInputs).Select(o => Row(new PlcObjectViewModel(o)));
                    break;
                case ProgramTreeItemType.DigitalOutput:
                    rows = Devices(cpu).SelectMany(d => d.DigitalOutputs).Select(o => Row(new PlcObjectViewModel(o)));
                    break;
                case ProgramTreeItemType.AnalogInput:
                    rows = Devices(cpu).SelectMany(d => d.AnalogInputs).Select(o => Row(new PlcObjectViewModel(o)));
                    break;
                case ProgramTreeItemType.AnalogOutput:
                    rows = Devices(cpu).SelectMany(d => d.AnalogOutputs).Select(o => Row(new PlcObjectViewModel(o)));
                    break;
                case ProgramTreeItemType.Drum:
                    rows = software.Drums.Select(o => Row(new DrumViewModel(o)));
                    break;
                case ProgramTreeItemType.Pid:
                    rows = software.Pids.Select(o => Row(new PidViewModel(o)));
                    break;
                case ProgramTreeItemType.ScheduleBlock:
                    rows = software.ScheduleBlocks.Select(o => Row(new ScheduleBlockViewModel(o)));
                    break;
                case ProgramTreeItemType.FastCounter:
                    rows = Devices(cpu).OfType<CpuDeviceObject>().SelectMany(c => c.FastCounters).Select(o => Row(new FastCounterViewModel(o)));
                    break;
                case ProgramTreeItemType.Hsc:
                    rows = Devices(cpu).OfType<CpuDeviceObject>().SelectMany(c => c.HighSpeedCounters).Select(o => Row(new PlcObjectViewModel(o)));
                    break;
                case ProgramTreeItemType.Pto:
                    rows = Devices(cpu).SelectMany(d => d.PulseTrainOutputs).Select(o => Row(new PulseGeneratorViewModel(o, false)));
                    break;
                case ProgramTreeItemType.MC_MotionTask_Tables:
                    rows = software.MotionTaskTables.Select(o => Row(new PlcObjectViewModel(o)));
                    break;
                case ProgramTreeItemType.Msg:
                    rows = software.MessageBlocks.Select(o => Row(new PlcObjectViewModel(o)));
                    break;
                case ProgramTreeItemType.Register:
                    rows = software.Registers.OfType<Register>().Select(o => Row(new RegisterViewModel(o)));
                    break;
                case ProgramTreeItemType.ShiftRegister:
                    rows = software.ShiftBitRegisters.Select(o => Row(new PlcObjectViewModel(o)));
                    break;
                case ProgramTreeItemType.StepCounter:
                    rows = software.StepCounters.Select(o => Row(new PlcObjectViewModel(o)));
                    break;
                case ProgramTreeItemType.InputWordM:
                case ProgramTreeItemType.InputRegisterSection:
                    rows = NetworkRows("%IWM");
                    break;
                case ProgramTreeItemType.OutputWordM:
                case ProgramTreeItemType.OutputRegisterSection:
                    rows = NetworkRows("%QWM");
                    break;
                case ProgramTreeItemType.InputWordE:
                case ProgramTreeItemType.OutputAssemblySection:
                    rows = NetworkRows("%IWE");
                    break;
                case ProgramTreeItemType.OutputWordE:
                case ProgramTreeItemType.InputAssemblySection:
                    rows = NetworkRows("%QWE");
                    break;
                case ProgramTreeItemType.InputStatus:
                    rows = WordRows(Devices(cpu).SelectMany(d => d.AnalogInputs).Select(i => "%IWS" + i.Address.Substring("%IW".Length)));
                    break;
                case ProgramTreeItemType.OutputStatus:
                    rows = WordRows(Devices(cpu).SelectMany(d => d.AnalogOutputs).Select(o => "%QWS" + o.Address.Substring("%QW".Length)));
                    break;
                case ProgramTreeItemType.IoScannerStatus:
                    rows = WordRows(ScannedDevices().Select((d, i) => "%IWNS" + i));
                    break;
                case ProgramTreeItemType.RegisterInputIoScannerSection:
                    rows = WordRows(ScannedDevices().SelectMany((d, i) => d.Channels.SelectMany((c, j) => Enumerable.Range(0, c.ReadLength).Select(k => string.Format("%IWN{0}.{1}.{2}", i, j, k)))));
                    break;
                case ProgramTreeItemType.RegisterOutputIoScannerSection:
                    rows = WordRows(ScannedDevices().SelectMany((d, i) => d.Channels.SelectMany((c, j) => Enumerable.Range(0, c.WriteLength).Select(k => string.Format("%QWN{0}.{1}.{2}", i, j, k)))));
                    break;
                default:
                    Entities.Program.ProgramElementTypes elementType;
                    var factory = ProgramTreeItemTypeHelper.TryGetProgramElementType(SelectedMappingType, out elementType)
                        ? FbConfigurationViewModelManager.Instance.GetFactory(SelectedMappingType)
                        : null;
                    rows = factory == null
                        ? Enumerable.Empty<IDataConfigurationViewModel>()
                        : software.FunctionBlocks.OfElementType(elementType).Select(fb => Row(factory.Create(fb)));
                    break;
            }
            AllDataObjectsVm = new ObservableCollection<IDataConfigurationViewModel>(rows);
            SelectedDataObjectVm = AllDataObjectsVm.FirstOrDefault();
        }

        /// <summary>
        /// Why the last apply wrote nothing (the first fault of an edited row), or null.
        /// </summary>
        public string MappingError { get; private set; }

        /// <summary>
        /// The mapping view follows the item selected in the program tree.
        /// </summary>
        public void UpdateSelectedMappingType()
        {
            SelectedMappingType = SelectedProgramTreeItemType;
            RaisePropertyChanged("SelectedMappingType");
        }

        public bool ApplyAllCommandCanExecute()
        {
            return HasMappingChanges;
        }

        /// <summary>
        /// Writes every edited row of the mapping view of that type to its object; nothing is
        /// written while one row is invalid.
        /// </summary>
        public void ApplyAllCommandExecute(ProgramTreeItemType mappingType)
        {
            if (mappingType != SelectedMappingType)
            {
                return;
            }
            var edited = AllDataObjectsVm.Where(vm => vm.DeepDirty).ToList();
            var invalid = edited.FirstOrDefault(vm => !vm.IsValid);
            MappingError = invalid == null ? null : invalid.Error;
            if (invalid == null)
            {
                edited.ForEach(vm => vm.Apply());
            }
            RaisePropertyChanged("MappingError");
            RaisePropertyChanged("HasMappingChanges");
        }

        public bool CancelAllCommandCanExecute()
        {
            return HasMappingChanges;
        }

        /// <summary>The edited row selected when it is of that kind and differs from its object, else null.</summary>
        private IDataConfigurationViewModel EditedSelected<T>() where T : class, IDataConfigurationViewModel
        {
            var vm = SelectedDataObjectVm as T;
            return vm != null && vm.DeepDirty ? vm : null;
        }

        /// <summary>Writes the selected row to its object when valid, else keeps its fault in MappingError.</summary>
        private void ApplySelected(IDataConfigurationViewModel vm)
        {
            if (vm == null)
            {
                return;
            }
            MappingError = vm.IsValid ? null : vm.Error;
            if (vm.IsValid)
            {
                vm.Apply();
            }
            RaisePropertyChanged("MappingError");
            RaisePropertyChanged("HasMappingChanges");
        }

        private void CancelSelected(IDataConfigurationViewModel vm)
        {
            if (vm != null)
            {
                vm.Cancel();
                MappingError = null;
                RaisePropertyChanged("HasMappingChanges");
            }
        }

        public bool ApplySelectedPidCommandCanExecute() { return EditedSelected<PidViewModel>() != null; }

        public void ApplySelectedPidCommandExecute() { ApplySelected(EditedSelected<PidViewModel>()); }

        public bool CancelSelectedPidCommandCanExecute() { return EditedSelected<PidViewModel>() != null; }

        public void CancelSelectedPidCommandExecute() { CancelSelected(EditedSelected<PidViewModel>()); }

        public bool ApplySelectedDrumCommandCanExecute() { return EditedSelected<DrumViewModel>() != null; }

        public void ApplySelectedDrumCommandExecute() { ApplySelected(EditedSelected<DrumViewModel>()); }

        public bool CancelSelectedDrumCommandCanExecute() { return EditedSelected<DrumViewModel>() != null; }

        public void CancelSelectedDrumCommandExecute() { CancelSelected(EditedSelected<DrumViewModel>()); }

        public void CancelAllCommandExecute(ProgramTreeItemType mappingType)
        {
            if (mappingType != SelectedMappingType)
            {
                return;
            }
            foreach (var vm in AllDataObjectsVm)
            {
                vm.Cancel();
            }
            MappingError = null;
            RaisePropertyChanged("HasMappingChanges");
        }

        public bool CopyFunctionBlockConfigurationCanExecute()
        {
            return SelectedDataObjects.Count == 1 && SelectedDataObjects[0].HasCopyableConfiguration;
        }

        /// <summary>
        /// Remembers the row whose address is the search text as the configuration to paste.
        /// </summary>
        public void CopyFunctionBlockConfigurationExecute()
        {
            _copiedConfiguration = AllDataObjectsVm.FirstOrDefault(vm => vm.BaseObject.Address == SearchText && vm.HasCopyableConfiguration)
                ?? _copiedConfiguration;
            RaisePropertyChanged("PasteFunctionBlockConfigurationCanExecute");
        }

        public bool PasteFunctionBlockConfigurationCanExecute()
        {
            return _copiedConfiguration != null && ApplicationContext.CanEditConfiguration
                && SelectedDataObjects.Any(vm => vm != _copiedConfiguration && vm.GetType() == _copiedConfiguration.GetType());
        }

        /// <summary>
        /// Gives the copied settings, as edits, to every selected row of the same kind.
        /// </summary>
        public void PasteFunctionBlockConfigurationExecute()
        {
            foreach (var row in SelectedDataObjects.ToList())
            {
                row.CopyConfigurationFrom(_copiedConfiguration);
            }
            RaisePropertyChanged("HasMappingChanges");
        }

        public bool CopyTextFromGridCommandCanExecute(string text)
        {
            return !string.IsNullOrEmpty(text);
        }

        /// <summary>
        /// Puts the text of a grid cell (an address or symbol) on the clipboard.
        /// </summary>
        public void CopyTextFromGridCommandExecute(string text)
        {
            System.Windows.Clipboard.SetText(text);
        }

        private IDataConfigurationViewModel Row<T>(DataConfigurationViewModelBase<T> row) where T : BasePlcObject
        {
            row.SymbolScope = Context.PlcObjects;
            return row;
        }

        /// <summary>
        /// Brings the network words in line with the controller's Ethernet services: the Modbus TCP
        /// server registers while it is enabled, the EtherNet/IP assemblies (the output assembly is
        /// received as %IWE, the input assembly sent as %QWE) while the adapter is enabled. Words
        /// beyond the counts stay only while they hold a symbol, comment or fallback value.
        /// </summary>
        public void UpdateNetworkObjects()
        {
            var cpu = CurrentProject.HardwareConfiguration.Plc.Cpu;
            var ethernet = cpu == null ? null : cpu.EthernetConfiguration;
            var modbus = ethernet == null || !ethernet.ModbusTcpSlave.Enabled ? null : ethernet.ModbusTcpSlave;
            var ethernetIp = ethernet == null || !ethernet.EthernetIpEntity.Enabled ? null : ethernet.EthernetIpEntity;
            ResizeNetworkWords("%IWM", modbus == null ? 0 : modbus.InputRegisterCount);
            ResizeNetworkWords("%QWM", modbus == null ? 0 : modbus.HoldingRegisterCount);
            ResizeNetworkWords("%IWE", ethernetIp == null ? 0 : ethernetIp.OutputAssemblySize);
            ResizeNetworkWords("%QWE", ethernetIp == null ? 0 : ethernetIp.InputAssemblySize);
        }

        private void ResizeNetworkWords(string prefix, int count)
        {
            var words = CurrentProject.SoftwareConfiguration.NetworkWords;
            var ofKind = words.Where(w => w.Address.StartsWith(prefix) && char.IsDigit(w.Address[prefix.Length])).ToList();
            foreach (var index in Enumerable.Range(0, count).Where(i => ofKind.All(w => w.Index != i)))
            {
                words.Add(new NetworkWord(prefix, index));
            }
            foreach (var word in ofKind)
            {
                word.IsAllocated = word.Index < count;
                if (!word.IsAllocated && word.IsObjectByDefault())
                {
                    words.Remove(word);
                }
            }
        }

        private IEnumerable<IDataConfigurationViewModel> NetworkRows(string prefix)
        {
            UpdateNetworkObjects();
            return CurrentProject.SoftwareConfiguration.NetworkWords
                .Where(w => w.Address.StartsWith(prefix) && char.IsDigit(w.Address[prefix.Length]))
                .OrderBy(w => w.Index)
                .Select(w => Row(new NetworkWordViewModel(w)));
        }

        /// <summary>
        /// The rows of the status words of the analog I/O (%IWSx.y, %QWSx.y) and of the I/O
        /// scanner's devices (%IWNSx), or of the words its channels read and write (%IWNx.y.z,
        /// %QWNx.y.z): each address is one network word of the project, made when first shown.
        /// </summary>
        private IEnumerable<IDataConfigurationViewModel> WordRows(IEnumerable<string> addresses)
        {
            var words = CurrentProject.SoftwareConfiguration.NetworkWords;
            var shown = new List<NetworkWord>();
            foreach (var address in addresses)
            {
                var word = words.FirstOrDefault(w => w.Address == address);
                if (word == null)
                {
                    var prefixLength = address.Length - address.Reverse().TakeWhile(char.IsDigit).Count();
                    word = new NetworkWord(address.Substring(0, prefixLength), int.Parse(address.Substring(prefixLength), System.Globalization.CultureInfo.InvariantCulture));
                    words.Add(word);
                }
                shown.Add(word);
            }
            return shown.Select(w => Row(new NetworkWordViewModel(w)));
        }

        /// <summary>
        /// The devices the I/O scanner reads and writes: those of the serial line that runs it,
        /// else the Modbus TCP remote servers.
        /// </summary>
        private IEnumerable<Entities.PLCObjects.SerialLine.SerialLineIoScannerDeviceEntity> ScannedDevices()
        {
            var plc = CurrentProject.HardwareConfiguration.Plc;
            var cpu = plc.Cpu;
            if (Entities.Helpers.IoScannerHelper.GetIoScannerDeviceIndex(CurrentProject) == Entities.Helpers.IoScannerHelper.SerialLineIndex)
            {
                return new[] { plc.SerialLineConfiguration, cpu == null ? null : cpu.AdditionalSerialLineConfiguration }
                    .Where(l => l != null && l.Protocol == Entities.PLCObjects.SerialLine.Protocol.ModbusSerialLineIO)
                    .SelectMany(l => l.Devices);
            }
            var ethernet = cpu == null ? null : cpu.EthernetConfiguration;
            return ethernet == null || ethernet.ModbusTcpSlave == null
                ? Enumerable.Empty<Entities.PLCObjects.SerialLine.SerialLineIoScannerDeviceEntity>()
                : ethernet.ModbusTcpSlave.RemoteServers;
        }

        private IEnumerable<DeviceObject> Devices(CpuDeviceObject cpu)
        {
            if (cpu != null)
            {
                yield return cpu;
            }
            foreach (var extension in CurrentProject.HardwareConfiguration.Plc.Extensions.Where(e => e != null))
            {
                yield return extension;
            }
        }
    }
}
