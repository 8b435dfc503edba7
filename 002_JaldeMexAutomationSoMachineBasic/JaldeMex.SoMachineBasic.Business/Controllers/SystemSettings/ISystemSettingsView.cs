namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.SystemSettings
{
    public interface ISystemSettingsView
    {
        /// <summary>
        /// Asks whether pending changes are applied or dropped.
        /// </summary>
        void AskApplySettingsChanges();
    }
}
