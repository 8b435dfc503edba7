namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.GraphicBase.Entity.Items
{
    /// <summary>
    /// Makes the element a tool places on a page; the pointer places none.
    /// </summary>
    public static class DisplayViewModelFactory
    {
        public static DisplayGraphicsBaseViewModel GetViewModel(ToolsType type)
        {
            return type == ToolsType.Pointer ? null : new DisplayGraphicsBaseViewModel(type);
        }
    }
}
