/*
 * Adds an export command to the project comparison controller, which the constructor sets up from
 * two project descriptors and their prefixes.
 */
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCompareProjects;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCompareProjects
{
    public class CompareProjectsPresenter : CompareProjectsController
    {
        private ICommand _exportCommand;
        public CompareProjectsPresenter(ProjectDescriptor project1, string prefix1, ProjectDescriptor project2, string prefix2)
            : base(project1, prefix1, project2, prefix2)
        {
        }

        public ICommand ExportCommand
        {
            // Created on first read and reused afterwards. It wires the base controller's
            // ExportCommandExecute and ExportCommandCanExecute into a RelayCommand.
            get { return _exportCommand ?? (_exportCommand = new RelayCommand(ExportCommandExecute, ExportCommandCanExecute)); }
        }
    }
}
