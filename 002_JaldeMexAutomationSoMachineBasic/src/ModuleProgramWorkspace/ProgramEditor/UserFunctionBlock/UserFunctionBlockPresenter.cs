/*
 * Extends the user function presenter for user function blocks. Besides the inherited commands, it
 * tracks the selected UserFunctionBlockPouController and exposes commands that add and delete
 * block inputs and outputs. Its override of UpdateCurrentUserFunctionController first lets the
 * base class refresh its own controller, then takes the block controller from the same workspace
 * selection and calls Update on it. The new commands follow the base pattern: each is created
 * lazily and reads the current block controller every time it runs.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.UserFunctionBlock
{
    using System.Windows.Input;
    using Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
    using Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunctionBlock;
    using CustomerSoftware.Pace.ShellToolkit.ViewModel;
    using Microsoft.Practices.ServiceLocation;
    using Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor;
    using Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.UserFunction;

    public sealed class UserFunctionBlockPresenter : UserFunctionPresenter
    {
        /// <summary>
        /// Held separately from the base UserFunctionController and, like it, replaced only when
        /// the selected POU is of this type.
        /// </summary>
        private UserFunctionBlockPouController _currentUserFunctionBlockPouController;

        public UserFunctionBlockPouController UserFunctionBlockController
        {
            get
            {
                return _currentUserFunctionBlockPouController;
            }

            set
            {
                if (_currentUserFunctionBlockPouController != value)
                {
                    _currentUserFunctionBlockPouController = value;
                    this.OnPropertyChanged("UserFunctionBlockController");
                }
            }
        }

        public UserFunctionBlockPresenter()
        {
            // The base constructor has already dispatched to the override below, so this call runs
            // it a second time. The base part removes and re-adds the same handler, leaving one
            // subscription, the setter sees no change, and Update is called on the block
            // controller again.
            this.UpdateCurrentUserFunctionController();
        }

        /// <summary>
        /// Backing fields for the block commands; each is created on the first read of its property
        /// and reused afterwards.
        /// </summary>
        private ICommand _addNewFunctionBlockInputCommand;
        private ICommand _addNewFunctionBlockOutputCommand;
        private ICommand _deleteFunctionBlockInputCommand;
        private ICommand _deleteFunctionBlockOutputCommand; 

        public ICommand AddNewFunctionBlockInputCommand
        {
            get
            {
                // As in the base class, the can-execute check returns false while no block
                // controller is set, and the lambdas read the current controller each time they
                // run.
                return this._addNewFunctionBlockInputCommand ??
                       (this._addNewFunctionBlockInputCommand = new RelayCommand(
                                                                 () => this.UserFunctionBlockController.AddNewFunctionBlockInputExecute(),
                                                                 () =>
                                                                 this.UserFunctionBlockController != null &&
                                                                 this.UserFunctionBlockController.AddNewFunctionBlockInputCanExecute()));
            }
        }

        public ICommand AddNewFunctionBlockOutputCommand
        {
            get
            {
                return this._addNewFunctionBlockOutputCommand ??
                       (this._addNewFunctionBlockOutputCommand = new RelayCommand(
                                                                 () => this.UserFunctionBlockController.AddNewFunctionBlockOutputExecute(),
                                                                 () =>
                                                                 this.UserFunctionBlockController != null &&
                                                                 this.UserFunctionBlockController.AddNewFunctionBlockOutputCanExecute()));
            }
        }

        public ICommand DeleteFunctionBlockInputCommand
        {
            get
            {
                // Input and output deletion take an int command parameter, which is forwarded
                // unchanged to the controller's check and delete methods.
                return this._deleteFunctionBlockInputCommand ??
                       (this._deleteFunctionBlockInputCommand =
                        new RelayCommand<int>(i => this.UserFunctionBlockController.DeleteFunctionBlockInputExecute(i),
                                                 i =>
                                                 this.UserFunctionBlockController != null &&
                                                 this.UserFunctionBlockController.DeleteFunctionBlockInputCanExecute(i)));
            }
        }

        public ICommand DeleteFunctionBlockOutputCommand
        {
            get
            {
                return this._deleteFunctionBlockOutputCommand ??
                       (this._deleteFunctionBlockOutputCommand =
                        new RelayCommand<int>(i => this.UserFunctionBlockController.DeleteFunctionBlockOutputExecute(i),
                                                 i =>
                                                 this.UserFunctionBlockController != null &&
                                                 this.UserFunctionBlockController.DeleteFunctionBlockOutputCanExecute(i)));
            }
        }

        public override void UpdateCurrentUserFunctionController()
        {
            base.UpdateCurrentUserFunctionController();

            // Examines the same SelectedPouController the base just looked at. If it isn't a
            // UserFunctionBlockPouController, the previous block controller stays, and no event
            // subscription is made for the block controller in any case.
            UserFunctionBlockPouController currentUserFunctionPouController =
                this._programWorkspaceController.SelectedPouController as UserFunctionBlockPouController;
            if (currentUserFunctionPouController != null)
            {
                this.UserFunctionBlockController = currentUserFunctionPouController;
                // Update runs on every sync, including when the same block controller is selected
                // again.
                currentUserFunctionPouController.Update();
            }
        }
    }
}
