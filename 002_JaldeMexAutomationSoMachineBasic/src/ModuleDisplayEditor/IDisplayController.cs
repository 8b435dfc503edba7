namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleDisplayEditor
{
    /// <summary>
    /// A controller of the display editor (page list or page editor): the sender of the display
    /// events, so that a controller can ignore its own.
    /// </summary>
    public interface IDisplayController
    {
    }
}
