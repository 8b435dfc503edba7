namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters
{
    /// <summary>
    /// Marks the presenters of the modules.
    /// </summary>
    public interface IBasePresenter
    {
    }
}
