namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleAskPassword
{
    /// <summary>
    /// The password prompt: gives the typed password and closes unlocked or cancelled.
    /// </summary>
    public interface IPasswordView
    {
        string GetUserPassword();

        void Unlock();

        void Cancel();
    }
}
