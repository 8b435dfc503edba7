using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.GraphicBase.Entity.Items;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// The pages of a project's display application and the rules of their editing: the limit of
    /// HMI pages, unique names and ids, the elements placed on pages, the functional level and
    /// saving to the project.
    /// </summary>
    public class DisplayApplicationController
    {
        public const int MaxHmiPages = 100;
        public const int MaxPageNameLength = 56;

        private readonly ProjectDescriptor _project;

        public DisplayApplicationController(ProjectDescriptor project)
        {
            _project = project;
            Pages = new ObservableCollection<DisplayPage>(project.DisplayConfiguration.Pages.Select(DisplayPage.FromModel));
        }

        public ObservableCollection<DisplayPage> Pages { get; private set; }

        public bool CanAddPage
        {
            get { return Pages.Count(p => p.ApplicationOwner == ApplicationOwnerType.HMI) < MaxHmiPages; }
        }

        /// <summary>
        /// Adds a page made by the caller, with the next id and a name not yet used; false when it
        /// is an HMI page and the HMI page limit is reached.
        /// </summary>
        public bool AddPage(DisplayPage page)
        {
            if (page.ApplicationOwner == ApplicationOwnerType.HMI && !CanAddPage)
            {
                return false;
            }
            page.Id = Pages.Count == 0 ? 1 : Pages.Max(p => p.Id) + 1;
            page.PageName = UniqueName(page.PageName);
            Pages.Add(page);
            Save();
            return true;
        }

        /// <summary>
        /// A page name is valid when it is not empty, not too long, and no other page of the list
        /// has it (case ignored).
        /// </summary>
        public static bool IsValidPageName(IEnumerable<DisplayPage> pages, DisplayPage page, string newName)
        {
            return !string.IsNullOrWhiteSpace(newName) && newName.Length <= MaxPageNameLength
                && !pages.Any(p => p != page && string.Equals(p.PageName, newName, StringComparison.OrdinalIgnoreCase));
        }

        public bool RemovePage(DisplayPage page)
        {
            bool removed = Pages.Remove(page);
            if (removed)
            {
                Save();
            }
            return removed;
        }

        public bool RemoveElement(DisplayPage page, DisplayGraphicsBaseViewModel element)
        {
            bool removed = page.RemoveElement(element);
            if (removed)
            {
                Save();
            }
            return removed;
        }

        /// <summary>
        /// The pages the functional level offers: the XY graph init and finish pages need display
        /// step 3; below step 1 there is no display application.
        /// </summary>
        public IEnumerable<DisplayPage> ComputePageListWithFunctionalLevel(ManagementLevel level)
        {
            if (!level.SupportsDisplayStep1())
            {
                return Enumerable.Empty<DisplayPage>();
            }
            return Pages.Where(p => level.SupportsDisplayStep3() || !IsStep3Only(p));
        }

        /// <summary>
        /// Writes the pages to the project's display configuration.
        /// </summary>
        public void Save()
        {
            var models = new ObservableCollection<KP_Page>();
            foreach (var page in Pages)
            {
                page.SaveToModel();
                models.Add(page.Model);
            }
            _project.DisplayConfiguration.Pages = models;
            _project.DisplayConfiguration.ClearAllSerializer();
        }

        private static bool IsStep3Only(DisplayPage page)
        {
            return page.TemplateId == TemplateType.TEMPLATE_RICHXY_INIT || page.TemplateId == TemplateType.TEMPLATE_RICHXY_FINISH;
        }

        private string UniqueName(string baseName)
        {
            string name = baseName;
            for (int i = 1; Pages.Any(p => string.Equals(p.PageName, name, StringComparison.OrdinalIgnoreCase)); i++)
            {
                name = string.Format(CultureInfo.InvariantCulture, "{0}_{1}", baseName, i);
            }
            return name;
        }
    }
}
