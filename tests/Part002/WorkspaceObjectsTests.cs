using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Debug;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Program;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Events;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.Program;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, jobs 15-24 (mapping, symbols, watch lists, trace, monitoring, program messages):
    /// through the Business controllers that the presenters derive from or call.
    /// </summary>
    public class WorkspaceObjectsTests
    {
        private readonly Context _context = new Context();

        [Fact]
        public void ProgramMessagesFollowTheServiceWithTheirPouAndRungAndWaitWhileAProjectLoads()
        {
            var rung = new RungEntity { Name = "", RungIndex = 3 };
            var pou = new IlLadderPou { Name = "Main" };
            pou.RungEntities.Add(rung);
            _context.CurrentProject.SoftwareConfiguration.Pous.Add(pou);
            var service = new DebugMessageService();
            var controller = new ProgramDebugController(service, _context);
            DebugMessageType shown = DebugMessageType.All;
            service.OnDebugMessageActivated += (s, e) => shown = e.DebugMessageType;

            service.Messages.Add(new DebugMessage(MessageLevel.Warning, "unused output", rung));
            service.Messages.Add(new DebugMessage(MessageLevel.ERRORS, "bad operand", rung));

            Assert.Equal(2, controller.Messages.Count);
            var error = controller.Messages[1];
            Assert.Equal("Main", error.FirstGroupName);
            Assert.Equal("Rung 3", error.SecondGroupName);
            Assert.True(error.SectionRank > controller.Messages[0].SectionRank);
            Assert.False(service.IsValidForCompilation);

            _context.CurrentProject.RaiseNewProjectLoading(new ProjectLoadedEventArgs());
            service.Messages.Clear();
            Assert.Equal(2, controller.Messages.Count);
            _context.CurrentProject.RaiseNewProjectLoaded(new ProjectLoadedEventArgs());
            service.Messages.Add(new DebugMessage(MessageLevel.Warning, "w", null));
            Assert.Single(controller.Messages);
            Assert.Equal(string.Empty, controller.Messages[0].FirstGroupName);

            service.ActivateErrorMessage();
            Assert.Equal(DebugMessageType.Error, shown);
        }

        private sealed class Context : ISoMachineBasicContext
        {
            public IApplicationContext ApplicationContext { get; } = new ApplicationContext();

            public ProjectDescriptor CurrentProject { get; } = new ProjectDescriptor();

            public PlcObjects PlcObjects { get; } = new PlcObjects();
        }
    }
}
