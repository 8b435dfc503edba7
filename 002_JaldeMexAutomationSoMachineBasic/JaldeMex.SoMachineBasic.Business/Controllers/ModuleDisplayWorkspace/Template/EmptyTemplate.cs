using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Enum;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserAction;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings.Display;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.Display.NavigationStuffActionFile.Enum;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Template
{
    /// <summary>
    /// A page made from a template: a header (element 0), a footer with the R1 to R4 buttons
    /// (element 1), and the captions and actions of its other buttons.
    /// </summary>
    public class EmptyTemplate : DisplayPage
    {
        private readonly Dictionary<ButtonId, ButtonTextProperty> _buttons = new Dictionary<ButtonId, ButtonTextProperty>();

        public EmptyTemplate(TemplateType templateId, ApplicationOwnerType owner = ApplicationOwnerType.HMI)
            : base(templateId, owner)
        {
            Header = new HeaderViewModel(DisplaySettings.DisplayWidth);
            Footer = new FooterViewModel(DisplaySettings.DisplayHeight - 8, DisplaySettings.DisplayWidth);
            Elements.Add(Header);
            Elements.Add(Footer);
            _buttons[ButtonId.R1] = Footer.R1TextProperty;
            _buttons[ButtonId.R2] = Footer.R2TextProperty;
            _buttons[ButtonId.R3] = Footer.R3TextProperty;
            _buttons[ButtonId.R4] = Footer.R4TextProperty;
            foreach (var button in _buttons.Keys)
            {
                Events.Add(new DisplayPageEvent(button));
            }
        }

        public HeaderViewModel Header { get; private set; }

        public FooterViewModel Footer { get; private set; }

        /// <summary>
        /// The button that opens the alarms on this page.
        /// </summary>
        protected virtual ButtonId AlarmButton
        {
            get { return ButtonId.AlarmVisu; }
        }

        /// <summary>
        /// Sets a button's caption, as a label key or as a plain text; the button and its event
        /// are made when the page has none yet.
        /// </summary>
        public void SetButtonCaption(ButtonId buttonId, bool isButtonCaptionLabel, string buttonCaption)
        {
            ButtonTextProperty caption;
            if (!_buttons.TryGetValue(buttonId, out caption))
            {
                caption = new ButtonTextProperty(ApplicationOwnerType.Page, string.Empty);
                _buttons[buttonId] = caption;
                Events.Add(new DisplayPageEvent(buttonId));
            }
            caption.IsLabel = isButtonCaptionLabel;
            caption.Value = buttonCaption;
        }

        /// <summary>
        /// Gives the alarm button the action that shows the alarms when the project's level has
        /// display step 3, and no action below it.
        /// </summary>
        public void AddOrUpdateAlarmAction()
        {
            var evt = Events.FirstOrDefault(item => item.IsButtonEvent(AlarmButton));
            if (evt == null)
            {
                evt = new DisplayPageEvent(AlarmButton);
                Events.Add(evt);
            }
            var project = SoMachineBasicContext.Instance.CurrentProject;
            bool step3 = project != null && project.ManagementLevel.SupportsDisplayStep3();
            evt.ActionSelector.TypeAction = step3 ? ActionType.ShowAlarms : ActionType.None;
        }
    }
}
