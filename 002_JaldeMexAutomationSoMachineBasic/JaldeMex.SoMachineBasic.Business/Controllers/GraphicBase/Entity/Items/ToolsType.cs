namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.GraphicBase.Entity.Items
{
    /// <summary>
    /// The tools of the display page editor: the pointer selects, the others place an element.
    /// </summary>
    public enum ToolsType
    {
        Pointer,
        Text,
        Button,
        Value,
        Image,
        Header,
        Footer,
        ContentBox,
        Page
    }
}
