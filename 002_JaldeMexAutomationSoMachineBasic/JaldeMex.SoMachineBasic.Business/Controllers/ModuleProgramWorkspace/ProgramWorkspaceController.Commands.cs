using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// Commands of the program editor's toolbar: new units opened in the editor, and the editor's
    /// display modes.
    /// </summary>
    public partial class ProgramWorkspaceController
    {
        private bool _isFullScreen;
        private bool _areRungsInformationsHidden;

        /// <summary>Adds a new IL/Ladder unit at the end of the MAST task and opens it.</summary>
        public void AddNewMastPouCommandExecute()
        {
            OpenPou(AddNewMastPou(LanguageType.IlLadder, -1));
        }

        /// <summary>Adds a new Grafcet unit at the end of the MAST task and opens it.</summary>
        public void AddNewGrafcetMastPouCommandExecute()
        {
            OpenPou(AddNewMastPou(LanguageType.Grafcet, -1));
        }

        /// <summary>Adds a new subroutine, with the first number free, and opens it.</summary>
        public void AddNewFreePouCommandExecute()
        {
            OpenPou(AddNewFreePou(LanguageType.IlLadder, -1));
        }

        /// <summary>Adds a new user function and opens it.</summary>
        public void AddNewUserFunctionPouExecute()
        {
            OpenPou(AddNewUserFunctionPou(LanguageType.IlLadder, -1));
        }

        /// <summary>The program editor fills the window.</summary>
        public bool IsFullScreen
        {
            get { return _isFullScreen; }
            private set { _isFullScreen = value; RaisePropertyChanged("IsFullScreen"); }
        }

        public void SetFullScreenExecute()
        {
            IsFullScreen = !IsFullScreen;
        }

        /// <summary>The rungs show only their program, without their name and comment.</summary>
        public bool AreRungsInformationsHidden
        {
            get { return _areRungsInformationsHidden; }
            private set { _areRungsInformationsHidden = value; RaisePropertyChanged("AreRungsInformationsHidden"); }
        }

        public void ShowHideRungsInformations()
        {
            AreRungsInformationsHidden = !AreRungsInformationsHidden;
        }

        /// <summary>Logs an error of the workspace.</summary>
        public void LogError(string message)
        {
            Common.CommonCore.Log.LoggerManager.Get(GetType().Name).LogError(message);
        }

        public bool UnlockUserFunctionCanExecute()
        {
            var userFunction = SelectedPouController as Program.Pou.UserFunction.UserFunctionPouController;
            return userFunction != null && userFunction.IsLocked && !ApplicationContext.IsLocked;
        }

        /// <summary>Lifts the lock of the user function shown, unless the project itself is protected.</summary>
        public void UnlockUserFunctionExecute()
        {
            if (UnlockUserFunctionCanExecute())
            {
                SelectedPouController.IsLocked = false;
            }
        }
    }
}
