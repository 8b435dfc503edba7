/*
 * Exercises display pages, user label translations and the project compare through the business
 * controllers the presenters call. Each test starts from a fresh project with the start's services
 * registered and its own temporary folder, removed in Dispose. POUs are edited by inserting IL
 * lines through the workspace's controllers, as the editor would. Compare tests go through a small
 * subclass that exposes the protected export commands and a fake view that records message levels
 * and returns a fixed save path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.GraphicBase.Entity.Items;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCompareProjects;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.IL;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport;
using JaldeMex.Automation.SoMachineBasic.Business.Services.Project;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using JaldeMex.Automation.SoMachineBasic.Start;
using Microsoft.Practices.ServiceLocation;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, rules of the project compare and the display pages, through the Business
    /// controllers that the presenters call.
    /// </summary>
    public class DisplayReportCompareTests : IDisposable
    {
        /// <summary>
        /// A new folder per test, since xUnit creates a class instance for each test.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "drc" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Resolved after registration, so it is the instance the project's own code uses.
        /// </summary>
        private readonly ProgramWorkspaceController _workspace;

        /// <summary>The start's services and new project; the pages and POUs are added by the program's own code.</summary>
        public DisplayReportCompareTests()
        {
            Directory.CreateDirectory(_dir);
            StartServices.Register(() => new ProgramWorkspaceController());
            StartProject.CreateNew(StartProject.DefaultReference);
            // The lookup must follow the registration above, or the service locator has no
            // workspace controller to return.
            _workspace = (ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
        }

        /// <summary>The start's project again for the tests that follow.</summary>
        public void Dispose()
        {
            StartProject.CreateNew(StartProject.DefaultReference);
            Directory.Delete(_dir, true);
        }

        private static ProjectDescriptor Project
        {
            get { return SoMachineBasicContext.Instance.CurrentProject; }
        }

        /// <summary>Writes a new first line in the POU's first rung, as the IL editor does.</summary>
        private InstructionLineViewModel WriteLine(PouBase pou, string text)
        {
            // The inserted line comes back so a test can change its text later and see the compare
            // react.
            var line = ((IlLadderController)_workspace.GetPouController(pou)).Rungs[0].InsertNewLine(null, 0);
            line.InstText = text;
            return line;
        }

        [Fact]
        public void XyGraphPagesNeedDisplayStep3()
        {
            // The functional level filters pages: the analog level keeps both, the digital level
            // keeps one and the default level none.
            var controller = new DisplayApplicationController(Project);
            controller.AddPage(TemplateFactory.CreateTemplate(TemplateType.TEMPLATE_MENU));
            controller.AddPage(TemplateFactory.CreateTemplate(TemplateType.TEMPLATE_RICHXY_INIT));
            Assert.Equal(2, controller.ComputePageListWithFunctionalLevel(ManagementLevel.AnalogIOLevel).Count());
            Assert.Single(controller.ComputePageListWithFunctionalLevel(ManagementLevel.DigitalIOLevel));
            Assert.Empty(controller.ComputePageListWithFunctionalLevel(ManagementLevel.DefaultLevel));
        }

        [Fact]
        public void HmiPageLimit()
        {
            var controller = new DisplayApplicationController(Project);
            // The return values are not checked here; only the state after the limit is asserted.
            for (int i = 0; i < DisplayApplicationController.MaxHmiPages; i++)
            {
                controller.AddPage(TemplateFactory.CreateTemplate(TemplateType.TEMPLATE_KEYPAD));
            }
            Assert.False(controller.CanAddPage);
            // Past the limit the add is refused and reported by returning false.
            Assert.False(controller.AddPage(TemplateFactory.CreateTemplate(TemplateType.TEMPLATE_KEYPAD)));
        }

        [Fact]
        public void TemplatePageKeepsFooterAndAlarmActionFollowsLevel()
        {
            var project = Project;
            var controller = new DisplayApplicationController(project);
            var menu = (MenuTemplate)TemplateFactory.CreateTemplate(TemplateType.TEMPLATE_MENU);
            controller.AddPage(menu);
            // The header and footer come from the template and are not saved.
            Assert.Empty(project.DisplayConfiguration.Pages[0].Elements);
            var reloaded = new DisplayApplicationController(project).Pages.Single();
            Assert.IsType<MenuTemplate>(reloaded);
            Assert.IsType<FooterViewModel>(reloaded.Elements[1]);

            menu.AddOrUpdateAlarmAction();
            // The same event object is updated in place by the second call, so the variable still
            // sees the change.
            var alarm = menu.Events.Single(e => e.IsButtonEvent(ButtonId.AlarmVisu));
            Assert.Equal(ActionType.ShowAlarms, alarm.ActionSelector.TypeAction);
            // At the default level the alarm button shows alarms; at the digital level the same
            // call sets its action to none.
            project.ManagementLevel = ManagementLevel.DigitalIOLevel;
            menu.AddOrUpdateAlarmAction();
            Assert.Equal(ActionType.None, alarm.ActionSelector.TypeAction);
        }

        [Fact]
        public void PageNameAndButtonCaptionRules()
        {
            var page = TemplateFactory.CreateTemplate(TemplateType.TEMPLATE_MENU);
            var pages = new[] { page, TemplateFactory.CreateTemplate(TemplateType.TEMPLATE_MONITOR) };
            // A new page is named after its template type.
            Assert.Equal("TEMPLATE_MONITOR", pages[1].PageName);
            // Names clash regardless of case, blank names are refused and a page may keep its own
            // name.
            Assert.False(DisplayApplicationController.IsValidPageName(pages, page, pages[1].PageName.ToLowerInvariant()));
            Assert.False(DisplayApplicationController.IsValidPageName(pages, page, " "));
            Assert.True(DisplayApplicationController.IsValidPageName(pages, page, page.PageName));

            // Too long a caption is invalid with a single error message; a short one is valid and
            // a tab makes it invalid again.
            var caption = new ButtonTextProperty(ApplicationOwnerType.R1, "TooLongText");
            Assert.False(caption.IsTextValid);
            Assert.Equal(DeviceMessageLevel.Error, caption.Messages.Single().Level);
            caption.Value = "Start";
            Assert.True(caption.IsTextValid);
            caption.Value = "A\tB";
            Assert.False(caption.IsTextValid);
        }

        [Fact]
        public void UserLabelTranslationsExportAndImport()
        {
            // The configuration starts with English only, and the manager is loaded from it.
            var config = new UserLabelsConfiguration();
            var en = new UserLabelsLanguage { Code = "EN", IsActivated = true };
            en.Texts["L1"] = "Start";
            config.Languages.Add(en);
            var manager = new UserLabelManagerViewModel { TranslationsFilePath = Path.Combine(_dir, "labels.csv") };
            manager.Update(config);
            manager.ExportTranslations(TranslationFileFormat.Csv, new[] { UserLabelLanguageCode.EN, UserLabelLanguageCode.FR });
            // The export leaves the French column empty after the English text, so this replace
            // fills in the French translation for label L1.
            File.WriteAllText(manager.TranslationsFilePath, File.ReadAllText(manager.TranslationsFilePath).Replace("L1;Start;", "L1;Start;Marche"));

            // Importing French only writes the text into the manager and adds the language to the
            // configuration, while English stays activated.
            manager.ImportTranslations(TranslationFileFormat.Csv, new[] { UserLabelLanguageCode.FR });
            Assert.Equal("Marche", manager.Languages[UserLabelLanguageCode.FR].Texts["L1"]);
            Assert.Equal("Marche", config.Languages.Single(l => l.Code == "FR").Texts["L1"]);
            Assert.True(config.Languages.Single(l => l.Code == "EN").IsActivated);
        }

        [Fact]
        public void CompareSeesEveryPouOfTheTaskAndTheModulesAndExportsTheDifferences()
        {
            // One line in the default MAST POU and one in a POU appended to the MAST task.
            WriteLine(Project.SoftwareConfiguration.MastPous[0], "LD %I0.0");
            var line = WriteLine(_workspace.AddNewMastPou(LanguageType.IlLadder, -1), "LD %I0.1");
            // The copy plays the controller side and must compare equal to the PC before any
            // change.
            var plc = ProjectDescriptorUtils.CopyApplication(Project);
            Assert.True(new Compare(Project, plc).AreProjectsEqual);

            line.InstText = "LD %I0.2";
            // The line edit and the extension module are made after the copy, so both exist only
            // on the PC side.
            var hardware = new HardwareConfigurationController { CatalogueReference = "JM-X8DI" };
            hardware.AddExtensionCommandExecute();
            var view = new View { Path = Path.Combine(_dir, "diff.csv") };
            var controller = new Compare(Project, plc) { AttachedView = view };

            Assert.False(controller.AreProjectsEqual);
            var changed = controller.MastIlLines.Single(l => !l.AreEqual());
            // Line1 is the PC text and Line2 the controller's, under the appended POU's name.
            Assert.Equal(new[] { "POU 2", "LD %I0.2", "LD %I0.1" }, new[] { changed.PouName, changed.Line1, changed.Line2 });
            Assert.Equal("JM-X8DI", controller.HardwareDifferences.Single(d => !d.AreEqual()).Value1);

            Assert.True(controller.CanExport());
            controller.Export();
            var lines = File.ReadAllLines(view.Path);
            // The CSV holds a header, one row per compared item and, for IL rows, the line number,
            // both texts and whether they match.
            Assert.Equal("Section,Item,Line,Pc,Plc,Equal", lines[0]);
            Assert.Contains("Software,MAST POU 2,,IlLadder ,IlLadder ,True", lines);
            Assert.Contains(lines, l => l.StartsWith("IL,POU 2/", StringComparison.Ordinal) && l.EndsWith(",1,LD %I0.2,LD %I0.1,False", StringComparison.Ordinal));
        }

        [Fact]
        public void ExportCancelledOrFailingWritesNothing()
        {
            var view = new View();
            // The project is compared with itself, so only the export's outcome matters here.
            var controller = new Compare(Project, Project) { AttachedView = view };
            // With no path set the fake view returns null, treated as a cancel that shows no
            // message.
            controller.Export();
            Assert.Empty(view.Messages);

            view.Path = Path.Combine(_dir, "missing", "diff.csv");
            // A path in a folder that does not exist makes the write fail, reported as a single
            // error message.
            controller.Export();
            Assert.Equal(InformationLevel.Error, view.Messages.Single());
        }

        /// <summary>
        /// Fixes the side names and exposes the protected export command and its check.
        /// </summary>
        private class Compare : CompareProjectsController
        {
            public Compare(ProjectDescriptor p1, ProjectDescriptor p2)
                : base(p1, "Pc", p2, "Plc")
            {
            }

            public bool CanExport()
            {
                return ExportCommandCanExecute();
            }

            public void Export()
            {
                ExportCommandExecute();
            }
        }

        /// <summary>
        /// Messages records only the level of each displayed message; questions are always answered
        /// Cancel.
        /// </summary>
        private class View : ICompareProjectsView
        {
            public string Path { get; set; }

            public List<InformationLevel> Messages { get; } = new List<InformationLevel>();

            public void Display(string message, string title, InformationLevel level)
            {
                Messages.Add(level);
            }

            public QuestionResponses Ask(string message, string title, InformationLevel level, QuestionResponses possibleResponses)
            {
                return QuestionResponses.Cancel;
            }

            public void ShowReportMessages(IEnumerable<ReportMessage> messages, string reportName, bool allowSave = false)
            {
            }

            public string GetEnumStringValue(Enum enumeration)
            {
                // Enum names come from ToString, so export rows show them as declared.
                return enumeration.ToString();
            }

            public string SaveToFilePath()
            {
                // Null means the save was cancelled.
                return Path;
            }
        }
    }
}
