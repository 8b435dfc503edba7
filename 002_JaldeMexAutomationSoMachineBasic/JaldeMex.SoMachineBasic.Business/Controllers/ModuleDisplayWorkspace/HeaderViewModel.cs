using JaldeMex.Automation.SoMachineBasic.Business.Controllers.GraphicBase.Entity.Items;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleDisplayWorkspace
{
    /// <summary>
    /// The title strip at the top of a page; it keeps its place.
    /// </summary>
    public class HeaderViewModel : DisplayGraphicsBaseViewModel
    {
        public HeaderViewModel(int width)
            : base(ToolsType.Header)
        {
            Width = width;
            Height = 8;
        }
    }
}
