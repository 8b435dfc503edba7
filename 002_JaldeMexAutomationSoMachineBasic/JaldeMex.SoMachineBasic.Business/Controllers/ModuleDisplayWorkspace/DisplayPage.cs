/*
 * Holds one page of the display editor: its live elements, its button events and its settings. It
 * converts to and from a saved KP_Page model. SaveToModel builds a new model from the current
 * elements, and ExportPage calls it first so the export matches the page as it is now. FromModel
 * works the other way and uses a template-built page when the saved template parses to something
 * other than None. Name and password changes raise both the base notification and the page's
 * Changed event. Adding or removing an element raises only Changed.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.GraphicBase.Entity.Items;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.DataObject;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserAction;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore;
using JaldeMex.Automation.SoMachineBasic.Entities.Display;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// A page of the display application: its name, template, owner and elements; the property
    /// grid shows it like an element.
    /// </summary>
    public class DisplayPage : DisplayGraphicsBaseViewModel
    {
        private string _pageName;
        private bool _isPasswordProtected;

        /// <summary>
        /// Each page gets a new random PageGuid here. Model stays null until SaveToModel or
        /// FromModel sets it.
        /// </summary>
        public DisplayPage(TemplateType templateId, ApplicationOwnerType applicationOwner)
            : base(ToolsType.Page)
        {
            TemplateId = templateId;
            ApplicationOwner = applicationOwner;
            PageGuid = Guid.NewGuid();
            HelpText = string.Empty;
            Elements = new ObservableCollection<DisplayGraphicsBaseViewModel>();
            Events = new ObservableCollection<DisplayPageEvent>();
        }

        /// <summary>
        /// What the buttons of the page do.
        /// </summary>
        public ObservableCollection<DisplayPageEvent> Events { get; private set; }

        /// <summary>
        /// The page in the form written to an exported page file.
        /// </summary>
        public ExportPage ExportPage()
        {
            // SaveToModel runs first, so Model reflects the current elements and is never null at
            // this point. Each saved element then goes through Clone.
            SaveToModel();
            return new ExportPage { Name = PageName, Template = StringEnum.FirstName(TemplateId), Elements = Model.Elements.Select(e => e.Clone()).ToList() };
        }

        /// <summary>
        /// Raised on any change of the page: its name or its elements.
        /// </summary>
        public event PropertyChangedEventHandler Changed;

        public int Id { get; set; }

        public Guid PageGuid { get; set; }

        public TemplateType TemplateId { get; private set; }

        public bool IsTemplate
        {
            get { return TemplateId != TemplateType.None; }
        }

        public ApplicationOwnerType ApplicationOwner { get; set; }

        public bool IsReadOnly { get; set; }

        public string HelpText { get; set; }

        public string PageName
        {
            get { return _pageName; }
            set
            {
                // Writing the same name raises nothing, so listeners of Changed are not told about
                // writes that change nothing.
                if (_pageName == value)
                {
                    return;
                }
                _pageName = value;
                Raise("PageName");
            }
        }

        /// <summary>
        /// Returns PageName unchanged. NavigationViewModel uses this as the shown name of a
        /// destination.
        /// </summary>
        public string LocalizedPageName
        {
            get { return PageName; }
        }

        public bool IsPasswordProtected
        {
            get { return _isPasswordProtected; }
            set
            {
                if (_isPasswordProtected == value)
                {
                    return;
                }
                _isPasswordProtected = value;
                Raise("IsPasswordProtected");
            }
        }

        public ObservableCollection<DisplayGraphicsBaseViewModel> Elements { get; private set; }

        /// <summary>
        /// The saved form of the page, written by SaveToModel.
        /// </summary>
        public KP_Page Model { get; private set; }

        /// <summary>
        /// Raises Changed with "Elements" but not the base property notification. Calling
        /// Elements.Add directly, as FromModel does, raises no Changed at all.
        /// </summary>
        public void AddElement(DisplayGraphicsBaseViewModel element)
        {
            Elements.Add(element);
            var handler = Changed;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs("Elements"));
            }
        }

        public bool RemoveElement(DisplayGraphicsBaseViewModel element)
        {
            // Changed fires only when the element was found and removed. A missing element just
            // returns false.
            bool removed = Elements.Remove(element);
            if (removed)
            {
                var handler = Changed;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Elements"));
                }
            }
            return removed;
        }

        public void SaveToModel()
        {
            // The template is written through StringEnum.FirstName, while FromModel reads it back
            // with Enum.TryParse.
            var model = new KP_Page { Id = Id, Name = PageName, Template = StringEnum.FirstName(TemplateId) };
            // The header, footer and their boxes come from the template and are not saved.
            foreach (var element in Elements.Where(e => e.Type != ToolsType.Header && e.Type != ToolsType.Footer && e.Type != ToolsType.ContentBox))
            {
                model.Elements.Add(element.ToModel());
            }
            // Model is replaced only after every element has been converted, so a ToModel that
            // throws leaves the previous Model in place.
            Model = model;
        }

        /// <summary>
        /// Rebuilds a page from its saved form.
        /// </summary>
        public static DisplayPage FromModel(KP_Page model)
        {
            TemplateType template;
            // A template name that does not parse leaves template at the zero value of
            // TemplateType.
            System.Enum.TryParse(model.Template, out template);
            // A template page gets back its header and footer from its template.
            var page = template == TemplateType.None ? new DisplayPage(template, ApplicationOwnerType.HMI) : TemplateFactory.CreateTemplate(template);
            page.Id = model.Id;
            page.PageName = model.Name;
            foreach (var element in model.Elements)
            {
                ToolsType type;
                // An unknown element type likewise falls back to the zero value of ToolsType.
                System.Enum.TryParse(element.Type, out type);
                // Only the name, position and size are rebuilt into the live element. Any other
                // saved data stays only in Model.
                page.Elements.Add(new DisplayGraphicsBaseViewModel(type) { Name = element.Name, Left = element.Left, Top = element.Top, Width = element.Width, Height = element.Height });
            }
            // Model is the given object itself until the next SaveToModel replaces it.
            page.Model = model;
            return page;
        }

        /// <summary>
        /// Hides the base Raise so that the page's setters notify both the base property-change
        /// path and the page's Changed event.
        /// </summary>
        private new void Raise(string propertyName)
        {
            base.Raise(propertyName);
            var handler = Changed;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
