namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common
{
    /// <summary>
    /// The presenter of the hardware tree, which publishes the item the user selects.
    /// </summary>
    public interface IHardwareTreePresenter
    {
        void PublishSelectionChange();
    }
}
