/*
 * Checks hardware configuration rules through the Business-level controllers, on a project created
 * for a given controller reference. The hardware controller is given a small view that answers
 * every question with Ok or true and remembers the CPU reference passed with incompatible
 * expansions, so commands that would prompt run straight through. Controllers for the analog
 * inputs, fast counters and a serial line scanner are built directly on the current CPU, and the
 * tests check their dirty tracking, their cancel, and the addresses that expansions get by
 * position. Dispose recreates the default project so later tests start clean.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleHardwareTree;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SerialLine;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// The rules the hardware configuration rests on, through the Business controllers the ModuleEditor
    /// presenters derive from.
    /// </summary>
    public class HardwareConfigurationTests : IDisposable
    {
        private readonly ISoMachineBasicContext _context;
        private readonly HardwareConfigurationController _hardware;
        private readonly View _view = new View();

        public HardwareConfigurationTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew("JM-C24TE");
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            // The view attached here receives the controller's prompts and reports, so no dialog
            // is shown.
            _hardware = new HardwareConfigurationController { AttachedView = _view };
        }

        /// <summary>The start's project again for the tests that follow.</summary>
        public void Dispose()
        {
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        /// <summary>
        /// Always read through the context, so the value reflects the current project after a CPU
        /// replacement.
        /// </summary>
        private PlcEntity Plc
        {
            get { return _context.CurrentProject.HardwareConfiguration.Plc; }
        }

        /// <summary>
        /// The add command's CanExecute is asserted first, so a refused add fails the test at this
        /// point rather than at a later count.
        /// </summary>
        private void Add(string reference)
        {
            _hardware.CatalogueReference = reference;
            Assert.True(_hardware.AddExtensionCommandCanExecute());
            _hardware.AddExtensionCommandExecute();
        }

        [Fact]
        public void AnalogChannelNeedsMinimumBelowMaximum()
        {
            // The CPU's analog input channels, with the first channel selected.
            var io = new IoController(Plc.Cpu, ConfigurationViewType.CpuAnalogInputs) { };
            io.SelectedItem = io.Items[0];
            // A minimum of 2000 is not below the channel's maximum, so the apply command is
            // disabled; cancel puts the minimum back to 0.
            io.SelectedItem.Minimum = 2000;
            Assert.False(io.ApplySelectedCommandCanExecute());
            io.CancelSelectedCommandExecute();
            Assert.Equal(0, io.SelectedItem.Minimum);
        }

        [Fact]
        public void CounterAssistantEditsAreTrackedUntilCleanedOrCancelled()
        {
            // The first fast counter starts with no deep dirty flag.
            var hsc = new HighSpeedCounterController(Plc.Cpu);
            var counter = hsc.Items[0];
            Assert.False(counter.DeepDirty);
            // Setting the type in the assistant marks the counter, the assistant and the counter's
            // deep state as dirty.
            counter.HscAdvancedViewModel.ViewModelType = HscViewModelTypeEnum.SINGLE;
            Assert.True(counter.Dirty && counter.HscAdvancedViewModel.DeepDirty && counter.DeepDirty);
            // CleanInDepth clears the dirty flags and leaves the counter's Type at SINGLE.
            counter.HscAdvancedViewModel.CleanInDepth();
            Assert.False(counter.DeepDirty);
            Assert.Equal(HscViewModelTypeEnum.SINGLE, counter.Type);
            // Cancel discards this edit and the earlier cleaned type as well: both the assistant
            // and the CPU entity's first counter are back to NotConfigured.
            counter.HscAdvancedViewModel.Preset = 10;
            counter.Cancel();
            Assert.Equal(HscViewModelTypeEnum.NotConfigured, counter.HscAdvancedViewModel.ViewModelType);
            Assert.Equal(HscViewModelTypeEnum.NotConfigured, Plc.Cpu.HighSpeedCounters[0].Type);
        }

        [Fact]
        public void IoScannerAssistantCancelRestoresTheCopyTakenAtOpening()
        {
            // The protocol passed makes the line's configuration an I/O scanner view model, which
            // the cast below relies on.
            var line = new SerialLineController(true, Plc, Plc.Cpu, Plc.SerialLineConfiguration, 1, Protocol.ModbusSerialLineIO);
            var scanner = (SerialLineProtocolIoScannerViewModel)line.SerialLineConfiguration;
            // Adds a device and takes its channels assistant; one channel with read length 2 is
            // the state to return to.
            var channels = scanner.AddDevice("Drive", 3).ChannelsAssistantViewModel;
            channels.AddChannelCommand.Execute(null);
            channels.Channels[0].ChannelAdvancedAssistantViewModel.ReadLength = 2;
            // The clone stored as ViewModelBase becomes the reference state: DeepDirty is false
            // right after, and Cancel later restores it.
            channels.ViewModelBase = (IoScannerChannelsAssistantViewModel)channels.Clone();
            Assert.False(channels.DeepDirty);
            channels.Channels[0].ChannelAdvancedAssistantViewModel.ReadLength = 4;
            channels.AddChannelCommand.Execute(null);
            Assert.True(channels.DeepDirty);
            // Cancel brings back read length 2 and drops the channel added after the clone,
            // leaving a single channel.
            channels.CancelChannelsAssistantCommand.Execute(null);
            Assert.False(channels.DeepDirty);
            Assert.Equal(2, channels.Channels[0].ChannelAdvancedAssistantViewModel.ReadLength);
            Assert.Single(channels.Channels);
        }

        [Fact]
        public void ReplacingCpuRemovesExpansionsItCannotTake()
        {
            // Three input expansions are added before the CPU is replaced.
            for (int i = 0; i < 3; i++)
            {
                Add("JM-X8DI");
            }
            _hardware.CatalogueReference = "JX-C10";
            // The replacement keeps two expansions, reports the new CPU's reference through
            // DisplayUncompatibleExpansion, and leaves the CPU with no Ethernet configuration.
            _hardware.ReplaceCpuCommandExecute();
            Assert.Equal(2, Plc.Extensions.Count);
            Assert.Equal("JX-C10", _view.UncompatibleCpu);
            Assert.Null(Plc.Cpu.EthernetConfiguration);
        }

        [Fact]
        public void MovingAndRemovingExpansionReaddressesModules()
        {
            // SelectedIndex 0 is the CPU and index n the nth expansion, so index 2 is the output
            // module added second.
            Add("JM-X8DI");
            Add("JM-X8DO");
            _hardware.SelectedIndex = 2;
            Assert.True(_hardware.MoveLeftCommandCanExecute());
            _hardware.MoveLeftCommandExecute();
            // Addresses follow position: the output module, moved to the first slot, now starts at
            // %Q1.0.
            Assert.Equal("%Q1.0", Plc.Extensions[0].DigitalOutputs[0].Address);
            _hardware.SelectedIndex = 0;
            // The CPU at index 0 cannot be removed.
            Assert.False(_hardware.RemoveDeviceCommandCanExecute());
            _hardware.SelectedIndex = 1;
            // Removing index 1, the output module, leaves the input module first and addressed
            // from %I1.0.
            _hardware.RemoveDeviceCommandExecute();
            Assert.Equal("%I1.0", Plc.Extensions.Single().DigitalInputs[0].Address);
        }

        /// <summary>
        /// Answers every prompt with Ok or true, reports the configuration as not applyable, and
        /// keeps only the CPU reference passed with incompatible expansions.
        /// </summary>
        private sealed class View : IModuleEditorView
        {
            public string UncompatibleCpu;

            public void Display(string message, string title, InformationLevel level) { }

            public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses) { return QuestionResponses.Ok; }

            public void DisplayUncompatibleExpansion(string cpuReference, IEnumerable<string> uncompatibleExpansions) { UncompatibleCpu = cpuReference; }

            public bool AskReplaceModuleLoosingSymbolOrCommentConfirmation(string sourceModuleRef, string destModuleRef) { return true; }

            public bool IsConfigurationApplyable() { return false; }

            public void AskApplyMappingChanges() { }

            public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false) { }
        }
    }
}
