namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.CommonView
{
    /// <summary>
    /// A view of the display (HMI) editor.
    /// </summary>
    public interface IDisplayView : ICommonView
    {
    }
}
