using System;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProperties
{
    public interface IModulePropertiesView
    {
        void AskApplyChanges();

        void AlertBadPasswordConfirmation();

        void AlertBadPasswordExpression(int minLenght, int maxLenght);

        /// <summary>
        /// Prompts for a password until the verifier accepts it or the user gives up; true when
        /// accepted.
        /// </summary>
        bool AskPassword(PasswordType type, Func<string, bool> passwordVerifier);

        void AlertApplicationNotProtected();
    }
}
