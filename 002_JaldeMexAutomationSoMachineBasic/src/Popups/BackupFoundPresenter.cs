/*
 * Exposes the base controller's delete and open actions as bindable commands, passing the map of
 * backup files to their project information straight to the base class. Each command pairs an
 * execute method with a can-execute method inherited from the base.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Input;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.Main;
using JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties;
using JaldeMex.Automation.SoMachineBasic.UI.Presenters.Common;


namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Popups
{
    public class BackupFoundPresenter : BackupFoundController
    {
        private ICommand _deleteCommand;
        private ICommand _openCommand;
        public BackupFoundPresenter(Dictionary<FileInfo, ProjectInformations> files) : base(files)
        {

        }

        public ICommand DeleteCommand
        {
            // Built on first read and cached, so bindings and the view's double-click handler
            // share one command instance.
            get { return _deleteCommand ??
                         (_deleteCommand = new RelayCommand(DeleteCommandExecute, DeleteCommandCanExecute)); }
        }

        public ICommand OpenCommand
        {
            get { return _openCommand ??
                         (_openCommand = new RelayCommand(OpenCommandExecute, OpenCommandCanExecute)); }
        }
    }
}
