using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.GraphicBase.Entity.Items;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCompareProjects;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleReport;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;
using JaldeMex.Automation.SoMachineBasic.Display.UserLabelsInterfaces;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using Xunit;

namespace Tests.Part002
{
    /// <summary>
    /// Part 002, rules of jobs 30 (compare projects) and 31 (display pages), through the Business
    /// controllers that the presenters call.
    /// </summary>
    public class DisplayReportCompareTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "drc" + Guid.NewGuid().ToString("N"));

        public DisplayReportCompareTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        private static ProjectDescriptor Project(string name, string il, ManagementLevel level = ManagementLevel.AnalogIOLevel)
        {
            var project = new ProjectDescriptor { Name = name, ManagementLevel = level };
            var pou = new IlLadderPou { Name = "Main" };
            var rung = new RungEntity { Name = "Rung0" };
            foreach (var line in il.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                rung.InstructionLines.Add(new InstructionLineEntity { InstructionLine = line });
            }
            pou.RungEntities.Add(rung);
            project.SoftwareConfiguration.MastPous.Add(pou);
            return project;
        }

        [Fact]
        public void Job31_XyGraphPagesNeedDisplayStep3()
        {
            var project = Project("P", "LD %I0.0");
            var controller = new DisplayApplicationController(project);
            controller.AddPage(TemplateFactory.CreateTemplate(TemplateType.TEMPLATE_MENU));
            controller.AddPage(TemplateFactory.CreateTemplate(TemplateType.TEMPLATE_RICHXY_INIT));
            Assert.Equal(2, controller.ComputePageListWithFunctionalLevel(ManagementLevel.AnalogIOLevel).Count());
            Assert.Single(controller.ComputePageListWithFunctionalLevel(ManagementLevel.DigitalIOLevel));
            Assert.Empty(controller.ComputePageListWithFunctionalLevel(ManagementLevel.DefaultLevel));
        }

        [Fact]
        public void Job31_HmiPageLimit()
        {
            var controller = new DisplayApplicationController(Project("P", ""));
            for (int i = 0; i < DisplayApplicationController.MaxHmiPages; i++)
            {
                controller.AddPage(TemplateFactory.CreateTemplate(TemplateType.TEMPLATE_KEYPAD));
            }
            Assert.False(controller.CanAddPage);
            Assert.False(controller.AddPage(TemplateFactory.CreateTemplate(TemplateType.TEMPLATE_KEYPAD)));
        }

        [Fact]
        public void Job31_TemplatePageKeepsFooterAndAlarmActionFollowsLevel()
        {
            var project = Project("P", "");
            var previous = SoMachineBasicContext.Instance.CurrentProject;
            SoMachineBasicContext.Instance.CurrentProject = project;
            try
            {
                var controller = new DisplayApplicationController(project);
                var menu = (MenuTemplate)TemplateFactory.CreateTemplate(TemplateType.TEMPLATE_MENU);
                controller.AddPage(menu);
                // The header and footer come from the template and are not saved.
                Assert.Empty(project.DisplayConfiguration.Pages[0].Elements);
                var reloaded = new DisplayApplicationController(project).Pages.Single();
                Assert.IsType<MenuTemplate>(reloaded);
                Assert.IsType<FooterViewModel>(reloaded.Elements[1]);

                menu.AddOrUpdateAlarmAction();
                var alarm = menu.Events.Single(e => e.IsButtonEvent(ButtonId.AlarmVisu));
                Assert.Equal(ActionType.ShowAlarms, alarm.ActionSelector.TypeAction);
                project.ManagementLevel = ManagementLevel.DigitalIOLevel;
                menu.AddOrUpdateAlarmAction();
                Assert.Equal(ActionType.None, alarm.ActionSelector.TypeAction);
            }
            finally
            {
                SoMachineBasicContext.Instance.CurrentProject = previous;
            }
        }

        [Fact]
        public void Job31_PageNameAndButtonCaptionRules()
        {
            var page = TemplateFactory.CreateTemplate(TemplateType.TEMPLATE_MENU);
            var pages = new[] { page, TemplateFactory.CreateTemplate(TemplateType.TEMPLATE_MONITOR) };
            Assert.False(DisplayApplicationController.IsValidPageName(pages, page, pages[1].PageName.ToLowerInvariant()));
            Assert.False(DisplayApplicationController.IsValidPageName(pages, page, " "));
            Assert.True(DisplayApplicationController.IsValidPageName(pages, page, page.PageName));

            var caption = new ButtonTextProperty(ApplicationOwnerType.R1, "TooLongText");
            Assert.False(caption.IsTextValid);
            Assert.Equal(DeviceMessageLevel.Error, caption.Messages.Single().Level);
            caption.Value = "Start";
            Assert.True(caption.IsTextValid);
            caption.Value = "A\tB";
            Assert.False(caption.IsTextValid);
        }

        [Fact]
        public void Job31_UserLabelTranslationsExportAndImport()
        {
            var config = new UserLabelsConfiguration();
            var en = new UserLabelsLanguage { Code = "EN", IsActivated = true };
            en.Texts["L1"] = "Start";
            config.Languages.Add(en);
            var manager = new UserLabelManagerViewModel { TranslationsFilePath = Path.Combine(_dir, "labels.csv") };
            manager.Update(config);
            manager.ExportTranslations(TranslationFileFormat.Csv, new[] { UserLabelLanguageCode.EN, UserLabelLanguageCode.FR });
            File.WriteAllText(manager.TranslationsFilePath, File.ReadAllText(manager.TranslationsFilePath).Replace("L1;Start;", "L1;Start;Marche"));

            manager.ImportTranslations(TranslationFileFormat.Csv, new[] { UserLabelLanguageCode.FR });
            Assert.Equal("Marche", manager.Languages[UserLabelLanguageCode.FR].Texts["L1"]);
            Assert.Equal("Marche", config.Languages.Single(l => l.Code == "FR").Texts["L1"]);
            Assert.True(config.Languages.Single(l => l.Code == "EN").IsActivated);
        }

        [Fact]
        public void Job30_CompareProjectsAndExportDifferences()
        {
            var pc = Project("A", "LD %I0.0\nST %Q0.0");
            var plc = Project("A", "LD %I0.1\nST %Q0.0\nEND");
            plc.SoftwareConfiguration.MastTask.Period = 20;
            var view = new View { Path = Path.Combine(_dir, "diff.csv") };
            var controller = new Compare(pc, plc) { AttachedView = view };

            Assert.False(controller.AreProjectsEqual);
            Assert.Equal(3, controller.MastIlLines.Count);
            Assert.Equal(new[] { false, true, false }, controller.MastIlLines.Select(l => l.AreEqual()));
            Assert.Equal("20", controller.SoftwareDifferences.Single(d => !d.AreEqual()).Value2);

            Assert.True(controller.CanExport());
            controller.Export();
            var lines = File.ReadAllLines(view.Path);
            Assert.Equal("Section,Item,Line,Pc,Plc,Equal", lines[0]);
            Assert.Contains("IL,Main/Rung0,3,,END,False", lines);

            Assert.True(new Compare(pc, pc).AreProjectsEqual);
        }

        [Fact]
        public void Job30_ExportCancelledOrFailingWritesNothing()
        {
            var view = new View();
            var controller = new Compare(Project("A", "LD %I0.0"), Project("B", "LD %I0.0")) { AttachedView = view };
            controller.Export();
            Assert.Empty(view.Messages);

            view.Path = Path.Combine(_dir, "missing", "diff.csv");
            controller.Export();
            Assert.Equal(InformationLevel.Error, view.Messages.Single());
        }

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
                return enumeration.ToString();
            }

            public string SaveToFilePath()
            {
                return Path;
            }
        }
    }
}
