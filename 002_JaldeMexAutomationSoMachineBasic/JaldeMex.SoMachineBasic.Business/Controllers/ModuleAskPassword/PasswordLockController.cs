using System;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleAskPassword
{
    /// <summary>
    /// Checks the password typed in the prompt with the caller's verifier: the prompt is unlocked
    /// only when the verifier accepts it; a rejected password leaves it open for another try.
    /// </summary>
    public class PasswordLockController : BaseController<IPasswordView>
    {
        private readonly Func<string, bool> _passwordVerifier;

        public PasswordLockController(Func<string, bool> passwordVerifier)
        {
            _passwordVerifier = passwordVerifier;
        }

        public void ApplyCommandExecute()
        {
            if (AttachedView == null)
            {
                return;
            }
            string password = AttachedView.GetUserPassword() ?? string.Empty;
            if (_passwordVerifier != null && _passwordVerifier(password))
            {
                AttachedView.Unlock();
            }
        }

        public void CancelCommandExecute()
        {
            if (AttachedView != null)
            {
                AttachedView.Cancel();
            }
        }
    }
}
