using JaldeMex.Automation.SoMachineBasic.Business.Controllers.GraphicBase.Entity.Items;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.Property;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace.UserLabels;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// A box of the header or footer that shows a button caption: the text itself, or the text of
    /// the user label the caption names.
    /// </summary>
    public class ContentBoxViewModel : DisplayGraphicsBaseViewModel
    {
        public ContentBoxViewModel(ButtonTextProperty text)
            : base(ToolsType.ContentBox)
        {
            Text = text;
        }

        public ButtonTextProperty Text { get; private set; }

        public string DisplayedText
        {
            get
            {
                if (!Text.IsLabel)
                {
                    return Text.Value;
                }
                string labelText;
                return UserLabelManagerViewModel.Instance.TryGetText(Text.Value, out labelText) ? labelText : Text.Value;
            }
        }
    }
}
