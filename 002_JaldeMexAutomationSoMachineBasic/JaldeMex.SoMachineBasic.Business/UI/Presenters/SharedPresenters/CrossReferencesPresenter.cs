/*
 * Gives the cross references view its search and replace commands over the program workspace's
 * CrossReferencesController. Each command is created on first read and reused afterwards.
 */
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.UI.Presenters.SharedPresenters
{
    /// <summary>
    /// The cross references of the program workspace, with the search and replace commands of
    /// its view.
    /// </summary>
    public class CrossReferencesPresenter : CrossReferencesController
    {
        private ICommand _searchCommand;
        private ICommand _replaceCommand;

        /// <summary>
        /// Resolves the workspace controller through the service locator and casts it to
        /// ProgramWorkspaceController. A registered implementation of any other type throws
        /// InvalidCastException here.
        /// </summary>
        public CrossReferencesPresenter()
            : base((ProgramWorkspaceController)ServiceLocator.Current.GetInstance<IProgramWorkspaceController>())
        {
        }

        public ICommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchCommandExecute, SearchCommandCanExecute)); }
        }

        public ICommand ReplaceCommand
        {
            get { return _replaceCommand ?? (_replaceCommand = new RelayCommand(ReplaceCommandExecute, ReplaceCommandCanExecute)); }
        }
    }
}
