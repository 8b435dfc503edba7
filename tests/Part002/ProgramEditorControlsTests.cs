/*
 * Checks the program editor's controllers against a freshly created default project. It covers the
 * Grafcet chart the workspace reports as selected, sending counter settings to a simulated
 * connected controller, and saving or discarding timer and fast counter configuration view models.
 * It also covers the validation message raised by a contact operand and the rung language switch.
 * Each test resolves the shared context and workspace from ServiceLocator.Current after
 * StartProject.CreateNew, and Dispose recreates the default project, so every test starts from the
 * same singleton state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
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
    /// The Grafcet editor, user functions and function blocks as the program editor's views call them: the Grafcet popup follows the
    /// workspace's chart (ProgramEditor), and the function block configuration panel
    /// (FunctionBlockConfigurationControl) edits, saves and sends block settings; on the services
    /// and the new project of the start.
    /// </summary>
    public class ProgramEditorControlsTests : IDisposable
    {
        private readonly ISoMachineBasicContext _context;
        private readonly ProgramWorkspaceController _workspace;

        /// <summary>
        /// Services are registered before the project is created and before anything is resolved
        /// from the locator. The cast to ProgramWorkspaceController relies on the factory
        /// registered on the first line.
        /// </summary>
        public ProgramEditorControlsTests()
        {
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            _context = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>();
            _workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
        }

        /// <summary>
        /// xUnit builds a new instance for every test and calls Dispose after it, so recreating the
        /// default project here undoes whatever controller or program a test left in the shared
        /// context.
        /// </summary>
        public void Dispose()
        {
            StartProject.CreateNew(StartProject.DefaultReference);
        }

        /// <summary>
        /// Read on every access rather than cached, so it follows the project that
        /// StartProject.CreateNew replaces inside a test, as the validation test does.
        /// </summary>
        private SoftwareConfiguration Software
        {
            get { return _context.CurrentProject.SoftwareConfiguration; }
        }

        /// <summary>
        /// Adding two steps and linking them gives the chart a transition. Selecting that
        /// transition as the workspace's POU controller is expected to publish its owning chart as
        /// SelectedGrafcetController, to clear it when another POU opens, and to restore it when
        /// the chart opens again.
        /// </summary>
        [Fact]
        public void ChartOfTheSelectedStepOrTransitionIsTheGrafcetShownInThePopup()
        {
            var main = Software.MastPous[0];
            var chart = _workspace.AddNewMastPou(LanguageType.Grafcet, -1);
            var workspace = _workspace;
            var grafcet = (GrafcetController)workspace.GetPouController(chart);
            grafcet.AddLinkStep(grafcet.AddStep(0, 0), grafcet.AddStep(2, 0));
            var transition = grafcet.GrafcetElementControllers.OfType<TransitionPouController>().First();
            var changes = new List<string>();
            // Every property name is recorded so the test can check that the change notification
            // was raised, not only that the property value changed.
            workspace.PropertyChanged += (s, e) => changes.Add(e.PropertyName);

            workspace.SelectedPouController = transition;
            Assert.Same(grafcet, workspace.SelectedGrafcetController);
            Assert.Contains("SelectedGrafcetController", changes);

            // MastPous[0] is the ladder program of the new project, not a chart, so the workspace
            // is expected to report no selected Grafcet controller while it is open.
            workspace.OpenPou(main);
            Assert.Null(workspace.SelectedGrafcetController);
            workspace.OpenPou(chart);
            Assert.Same(grafcet, workspace.SelectedGrafcetController);
        }

        /// <summary>
        /// Begin and End are called back to back, so each End waits for the request its Begin
        /// started. Without a connection the result reports failure; once a simulated controller is
        /// connected, the same request succeeds, the progress callback ends at 100, and the
        /// controller has received exactly the counter sent.
        /// </summary>
        [Fact]
        public void BlockSettingsAreSentOnlineOnlyToAConnectedController()
        {
            // The polling service is a shared instance, which is why the finally block clears the
            // simulated controllers, so that later tests do not find this test's controller
            // already connected.
            var link = ConnectionPollingService.Instance;
            var service = ServiceLocator.Current.GetInstance<IAsyncCodeGeneratorService>();
            var ladder = (IlLadderController)_workspace.GetPouController(Software.MastPous[0]);
            // Placing a counter block in column 1 of the selected rung and naming it %C3 is what
            // gives the software configuration a counter with that address. The next line finds it
            // with Single, which fails if there is none or more than one.
            ladder.SelectedRung.AddNewElement(new LadderCell { Row = 0, Column = 1, LadderProgramElement = new LadderProgramElement(ProgramElementTypes.CounterFunctionBlock), Connection = Connections.LeftConnected }, false).Descriptor = "%C3";
            var counter = Software.Counters.Single(c => c.Address == "%C3");

            // This request is made before any controller is connected and passes no progress
            // callback.
            var refused = service.EndSetConfigurationOnline(service.BeginSetOnlineConfiguration(_context.CurrentProject, new List<BasePlcObject> { counter }, null, null));
            Assert.False(refused.Success);

            var plc = new SimulatedController("PLC1", StartProject.DefaultReference);
            link.SimulateController(plc);
            try
            {
                // ScanDevices is expected to list the simulated controller first, and Connect
                // returns true when the link is made.
                Assert.True(link.Connect(link.ScanDevices()[0]));
                int done = 0;
                // The callback keeps only the last progress value reported, so 100 means the
                // transfer reported completion.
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

        /// <summary>
        /// A preset above TimerTM.MaxPreset marks the wrapping view model dirty and invalid, and
        /// saving it then leaves the timer's preset at 0, so an invalid edit writes nothing. A
        /// valid preset of 50 is written and clears DeepDirty, and BaseObject stays the template
        /// block rather than its inner timer.
        /// </summary>
        [Fact]
        public void TemplateBlockSavesTheSettingsOfItsInternalTimer()
        {
            var timer = new TimerTM(0);
            var template = new TemplateFunctionBlock { Type = ProgramElementTypes.UserFunctionBlockUsingTM, InternalFunctionBlock = timer };
            IDataConfigurationViewModel viewModel = new TemplateFunctionBlockConfigurationViewModel(template, new TimerViewModel(timer, 1));
            // Edits are made on the wrapped timer view model, and the outer view model's DeepDirty
            // and IsValid are expected to report them.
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

        /// <summary>
        /// A preset of 70000 needs more than a 16-bit word. The test expects this to be accepted
        /// while the fast counter is not configured, refused once it counts up, and accepted again
        /// with UseDoubleWord.
        /// </summary>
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
            // After CleanCurrentViewModel nothing is dirty and the entity still reads
            // NotConfigured, so none of the view model's edits reached fastCounter.
            viewModel.CleanCurrentViewModel();
            Assert.False(viewModel.DeepDirty);
            Assert.Equal(FastCounterConfigured.NotConfigured, fastCounter.Configured);
        }

        [Fact]
        public void MainValidationListsContactsNamingNoObjectOfTheProject()
        {
            // A controller without %I0.7 first, then the one the catalogue gives eight inputs and more.
            StartProject.CreateNew("JX-C10");
            // In the project just recreated with the other controller reference, the first MAST
            // POU is an IL/ladder unit whose selected rung receives the contact.
            var ladder = (IlLadderController)_workspace.GetPouController(Software.MastPous[0]);
            ladder.SelectedTool = new LadderProgramElement(ProgramElementTypes.LadderProgramInput);
            var contact = ladder.SelectedRung.AddNewElement(new LadderCell { Row = 0, Column = 0, LadderProgramElement = ladder.SelectedTool, Connection = Connections.LeftConnected }, false);
            // The concrete service types give the test access to the Messages list and to the
            // DisableValidation switch.
            var messages = (DebugMessageService)ServiceLocator.Current.GetInstance<IDebugMessageService>();
            var validation = (ProgramValidationService)ServiceLocator.Current.GetInstance<IProgramValidationService>();

            // The operand typed is a change of the rung: the program check runs on it.
            contact.Descriptor = "%I0.7";
            var message = Assert.Single(messages.Messages);
            Assert.Equal(MessageLevel.ERRORS, message.Level);
            Assert.Same(ladder.SelectedRung.Entity, message.Rung);
            // The rung's status icon (RungControl's statusIcon) shows its error.
            Assert.Equal(MessageLevel.ERRORS, ladder.SelectedRung.RungStatus);

            // While an editor previews a change (the Grafcet linking tool), its edits run no check.
            validation.DisableValidation = true;
            // The project's controller is changed while validation is off, and renaming the
            // contact then raises no new check, so the only message is still the same object.
            new HardwareConfigurationController().SetController("JM-C16R");
            contact.Descriptor = "%I0.6";
            validation.DisableValidation = false;
            Assert.Same(message, Assert.Single(messages.Messages));
            // One Undo reverts the last descriptor edit to %I0.7. Under the controller now in the
            // project that operand names an input, so the check run by the undo leaves no message
            // and the rung status returns to NoMessage.
            ServiceLocator.Current.GetInstance<ITransactionManager>().Undo();
            Assert.Equal("%I0.7", contact.Descriptor);
            Assert.Empty(messages.Messages);
            Assert.Equal(MessageLevel.NoMessage, ladder.SelectedRung.RungStatus);
        }

        /// <summary>
        /// Languages[0] is the language a new rung starts in. With CanConvert false, choosing
        /// Languages[1] leaves the rung in ladder; with CanConvert true, the same choice converts
        /// it and the selection sticks.
        /// </summary>
        [Fact]
        public void ChoosingTheOtherLanguageOfARungConvertsItOnlyWhileConversionIsAllowed()
        {
            var ladder = (IlLadderController)_workspace.GetPouController(Software.MastPous[0]);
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
