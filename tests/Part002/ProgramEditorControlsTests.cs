using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.Grafcet;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UndoRedo;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.SimpleObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder.LadderProgram;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Jobs 12, 13 and 18 as the program editor's views call them: the Grafcet popup follows the
    /// workspace's chart (ProgramEditor), and the function block configuration panel
    /// (FunctionBlockConfigurationControl) edits, saves and sends block settings.
    /// </summary>
    public class ProgramEditorControlsTests : IDisposable
    {
        private readonly ISoMachineBasicContext _context;

        public ProgramEditorControlsTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
        }

        private static ProgramWorkspaceController Workspace
        {
            get { return (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>(); }
        }

        public void Dispose()
        {
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        [Fact]
        public void ChartOfTheSelectedStepOrTransitionIsTheGrafcetShownInThePopup()
        {
            var chart = new GrafcetPou { Name = "Seq" };
            var main = new IlLadderPou { Name = "Main" };
            _context.CurrentProject.SoftwareConfiguration.Pous.Add(chart);
            _context.CurrentProject.SoftwareConfiguration.Pous.Add(main);
            var workspace = Workspace;
            var grafcet = (GrafcetController)workspace.GetPouController(chart);
            grafcet.AddLinkStep(grafcet.AddStep(0, 0), grafcet.AddStep(2, 0));
            var transition = grafcet.GrafcetElementControllers.OfType<TransitionPouController>().First();
            var changes = new List<string>();
            workspace.PropertyChanged += (s, e) => changes.Add(e.PropertyName);

            workspace.SelectedPouController = transition;
            Assert.Same(grafcet, workspace.SelectedGrafcetController);
            Assert.Contains("SelectedGrafcetController", changes);

            workspace.OpenPou(main);
            Assert.Null(workspace.SelectedGrafcetController);
            workspace.OpenPou(chart);
            Assert.Same(grafcet, workspace.SelectedGrafcetController);
        }

        [Fact]
        public void BlockSettingsAreSentOnlineOnlyToAConnectedController()
        {
            var link = ConnectionPollingService.Instance;
            var service = new AsyncCodeGeneratorService();
            var counter = new Counter(3);

            var refused = service.EndSetConfigurationOnline(service.BeginSetOnlineConfiguration(_context.CurrentProject, new List<BasePlcObject> { counter }, null, null));
            Assert.False(refused.Success);

            var plc = new SimulatedController("PLC1", "CPU24");
            link.SimulateController(plc);
            try
            {
                Assert.True(link.Connect(link.ScanDevices()[0]));
                int done = 0;
                var sent = service.EndSetConfigurationOnline(service.BeginSetOnlineConfiguration(_context.CurrentProject, new List<BasePlcObject> { counter }, p => done = p, null));
                Assert.True(sent.Success);
                Assert.Equal(100, done);
                Assert.Equal(new[] { "%C3" }, plc.OnlineConfiguredObjects);
            }
            finally
            {
                link.ClearSimulatedControllers();
            }
        }

        [Fact]
        public void TemplateBlockSavesTheSettingsOfItsInternalTimer()
        {
            var timer = new TimerTM(0);
            var template = new TemplateFunctionBlock { Type = ProgramElementTypes.UserFunctionBlockUsingTM, InternalFunctionBlock = timer };
            IDataConfigurationViewModel viewModel = new TemplateFunctionBlockConfigurationViewModel(template, new TimerViewModel(timer, 1));
            var concrete = (TimerViewModel)viewModel.ConcreteViewModel;

            concrete.Preset = TimerTM.MaxPreset + 1;
            Assert.True(viewModel.DeepDirty);
            Assert.False(viewModel.IsValid);
            viewModel.SaveCurrentViewModel();
            Assert.Equal(0, timer.Preset);

            concrete.Preset = 50;
            viewModel.SaveCurrentViewModel();
            Assert.Equal(50, timer.Preset);
            Assert.False(viewModel.DeepDirty);
            Assert.Same(template, viewModel.BaseObject);
        }

        [Fact]
        public void FastCounterPresetFitsItsWordSizeOnceConfigured()
        {
            var fastCounter = new FastCounter(0);
            var viewModel = new FastCounterViewModel(fastCounter) { Preset = 70000 };
            Assert.True(viewModel.IsValid);

            viewModel.Configured = FastCounterConfigured.UpCounter;
            Assert.False(viewModel.IsValid);
            viewModel.UseDoubleWord = true;
            Assert.True(viewModel.IsValid);
            viewModel.CleanCurrentViewModel();
            Assert.False(viewModel.DeepDirty);
            Assert.Equal(FastCounterConfigured.NotConfigured, fastCounter.Configured);
        }

        [Fact]
        public void MainValidationListsContactsNamingNoObjectOfTheProject()
        {
            StartProject.CreateNew("JM-C16R");
            var workspace = Workspace;
            var pou = new IlLadderPou { Name = "Main" };
            _context.CurrentProject.SoftwareConfiguration.Pous.Add(pou);
            var ladder = (IlLadderController)workspace.GetPouController(pou);
            ladder.AddNewRungCommandExecute();
            ladder.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramInput);
            var contact = ladder.SelectedRung.AddNewElement(new LadderCell { Row = 0, Column = 0, LadderProgramElement = ladder.SelectedTool, Connection = Connections.LeftConnected }, false);
            contact.Descriptor = "%I0.12";
            var messages = new DebugMessageService();
            var validation = new ProgramValidationService(workspace, messages);

            validation.RunMainValidation();
            var message = Assert.Single(messages.Messages);
            Assert.Equal(MessageLevel.ERRORS, message.Level);
            Assert.Same(ladder.SelectedRung.Entity, message.Rung);

            _context.CurrentProject.HardwareConfiguration.Plc.Cpu = (CpuDeviceObject)CatalogHelper.CreateDevice("JM-C24TE", 0);
            validation.DisableValidation = true;
            validation.ValidateConsistency(contact, ladder.SelectedRung);
            Assert.Single(messages.Messages);
            validation.DisableValidation = false;
            validation.ValidateConsistency(contact, ladder.SelectedRung);
            Assert.Empty(messages.Messages);
        }

        [Fact]
        public void ChoosingTheOtherLanguageOfARungConvertsItOnlyWhileConversionIsAllowed()
        {
            var workspace = Workspace;
            var pou = new IlLadderPou { Name = "Main" };
            _context.CurrentProject.SoftwareConfiguration.Pous.Add(pou);
            var ladder = (IlLadderController)workspace.GetPouController(pou);
            ladder.AddNewRungCommandExecute();
            var rung = ladder.SelectedRung;
            Assert.Equal(RungController.Languages[0], rung.SelectedLanguage);

            rung.CanConvert = false;
            rung.SelectedLanguage = RungController.Languages[1];
            Assert.True(rung.IsLadderSelected);

            rung.CanConvert = true;
            rung.SelectedLanguage = RungController.Languages[1];
            Assert.False(rung.IsLadderSelected);
            Assert.Equal(RungController.Languages[1], rung.SelectedLanguage);
        }
    }
}
