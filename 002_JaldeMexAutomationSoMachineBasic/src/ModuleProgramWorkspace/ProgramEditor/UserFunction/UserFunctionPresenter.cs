/*
 * Presents the user function POU currently selected in the program workspace to the properties
 * view and exposes that POU's operations as commands. The constructor resolves the workspace
 * controller, subscribes to its PropertyChanged event and syncs once. Each later
 * SelectedPouController notification repeats that sync, which moves this presenter's own
 * subscription to the newly selected user function controller. Each command is created on first
 * access and forwards to whatever controller is current when it is invoked, reporting that it
 * can't run while none is set. When that controller reports a Properties change, the connection
 * presenter's ForceNextCompilation is called, and UnsubscribeEvent detaches both subscriptions.
 */
namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleProgramWorkspace.ProgramEditor.UserFunction
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Windows.Input;
    using Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace;
    using Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Program.Pou.UserFunction;
    using Automation.SoMachineBasic.UI.Presenters.SharedPresenters;
    using Common.CommonCore;
    using CustomerSoftware.Pace.ShellToolkit.ViewModel;
    using Microsoft.Practices.ServiceLocation;

    using JaldeMex.Automation.SoMachineBasic.Common.CommonResources;

    public class UserFunctionPresenter : INotifyPropertyChanged, IReleaseEvent
    {
        #region Private and protected fields

        /// <summary>
        /// The _connection presenter
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
            Justification = "Will be used in GetItemController")]
        protected readonly ConnectionPresenter _connectionPresenter;

        /// <summary>
        /// The _program workspace controller
        /// </summary>
        [SuppressMessage("Microsoft.Performance", "CA1823:AvoidUnusedPrivateFields",
            Justification = "Will be used in GetItemController")]
        protected readonly IProgramWorkspaceController _programWorkspaceController;

        /// <summary>
        /// The current user function POU controller
        /// </summary>
        private UserFunctionPouController _currentUserFunctionPouController;

        /// <summary>
        /// Backing fields for the command properties below; each stays null until its property is
        /// first read, then holds the one instance returned from then on.
        /// </summary>
        private ICommand _addNewUserFunctionObject;

        private ICommand _deleteUserFunctionObjectCommand;

        private ICommand _moveUpUserFunctionObjectCommand;

        private ICommand _moveDoUserFunctionObjectCommand;
        private ICommand _addNewReturnValue;
        private ICommand _deleteReturnValueCommand;
        private ICommand _applyUserFunctionPropertiesCommand;
        private ICommand _cancelUserFunctionPropertiesCommand;

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [property: SuppressMessage("Microsoft.Security", 
            "CA2109:ReviewVisibleEventHandlers"), 
            SuppressMessage(
            "Microsoft.Performance", 
            "CA1823:AvoidUnusedPrivateFields")]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Public and internal properties

        /// <summary>
        /// Null until UpdateCurrentUserFunctionController first finds a user function POU selected;
        /// after that this class only replaces it with another controller and never clears it.
        /// </summary>
        public UserFunctionPouController UserFunctionController
        {
            get
            {
                return _currentUserFunctionPouController;
            }

            set
            {
                // Setting the controller already held raises no PropertyChanged, so bindings only
                // refresh on a real switch.
                if (_currentUserFunctionPouController != value)
                {
                    _currentUserFunctionPouController = value;
                    this.OnPropertyChanged("UserFunctionController");
                }
            }
        }

        /// <summary>
        /// Gets the add new user function object.
        /// </summary>
        public ICommand AddNewUserFunctionObject
        {
            get
            {
                // The lambdas read UserFunctionController on every call rather than capturing its
                // value, so this cached command keeps working after the selected controller
                // changes; the can-execute check returns false while no controller is set.
                return this._addNewUserFunctionObject ??
                       (this._addNewUserFunctionObject = new RelayCommand(
                                                                 () => this.UserFunctionController.AddNewUserFunctionObjectExecute(),
                                                                 () =>
                                                                 this.UserFunctionController != null &&
                                                                 this.UserFunctionController.AddNewUserFunctionObjectCanExecute()));
            }
        }

        /// <summary>
        /// Gets the delete user function object command.
        /// </summary>
        public ICommand DeleteUserFunctionObjectCommand
        {
            get
            {
                // The command parameter arrives as a string and is passed unchanged to both the
                // can-execute check and the delete call; the two move commands below take their
                // parameter the same way.
                return this._deleteUserFunctionObjectCommand ??
                       (this._deleteUserFunctionObjectCommand =
                        new RelayCommand<string>(address => this.UserFunctionController.DeleteUserFunctionObjectExecute(address),
                                                 address =>
                                                 this.UserFunctionController != null &&
                                                 this.UserFunctionController.DeleteUserFunctionObjectCanExecute(address)));
            }
        }

        /// <summary>
        /// Gets the move up user function object command.
        /// </summary>
        public ICommand MoveUpUserFunctionObjectCommand
        {
            get
            {
                return this._moveUpUserFunctionObjectCommand ??
                       (this._moveUpUserFunctionObjectCommand =
                        new RelayCommand<string>(address => this.UserFunctionController.MoveUpUserFunctionObjectExecute(address),
                                                 address =>
                                                 this.UserFunctionController != null &&
                                                 this.UserFunctionController.MoveUpUserFunctionObjectCanExecute(address)));
            }
        }

        /// <summary>
        /// Gets the move down user function object command.
        /// </summary>
        public ICommand MoveDoUserFunctionObjectCommand
        {
            get
            {
                return this._moveDoUserFunctionObjectCommand ??
                       (this._moveDoUserFunctionObjectCommand =
                        new RelayCommand<string>(address => this.UserFunctionController.MoveDoUserFunctionObjectExecute(address),
                                                 address =>
                                                 this.UserFunctionController != null &&
                                                 this.UserFunctionController.MoveDoUserFunctionObjectCanExecute(address)));
            }
        }

        public ICommand AddNewReturnValue
        {
            get
            {
                return this._addNewReturnValue ??
                       (this._addNewReturnValue = new RelayCommand(
                                                                 () => this.UserFunctionController.AddNewReturnValueExecute(),
                                                                 () =>
                                                                 this.UserFunctionController != null &&
                                                                 this.UserFunctionController.AddNewReturnValueCanExecute()));
            }

        }

        public ICommand DeleteReturnValueCommand
        {
            get
            {
                // Unlike the object commands, return value deletion takes an int parameter, which
                // is passed unchanged to the controller's check and delete methods.
                return this._deleteReturnValueCommand ??
                       (this._deleteReturnValueCommand =
                        new RelayCommand<int>(i => this.UserFunctionController.DeleteReturnValueExecute(i),
                                                 i =>
                                                 this.UserFunctionController != null &&
                                                 this.UserFunctionController.DeleteReturnValueCanExecute(i)));
            }
        }

        public ICommand ApplyUserFunctionPropertiesCommand
        {
            get
            {
                // Apply passes true as the controller method's only argument, while cancel below
                // passes none.
                return this._applyUserFunctionPropertiesCommand ??
                       (this._applyUserFunctionPropertiesCommand = new RelayCommand(
                                                                 () => this.UserFunctionController.ApplyUserFunctionPropertiesExecute(true),
                                                                 () =>
                                                                 this.UserFunctionController != null &&
                                                                 this.UserFunctionController.ApplyUserFunctionPropertiesCanExecute()));
            }
        }

        public ICommand CancelUserFunctionPropertiesCommand
        {
            get
            {
                return this._cancelUserFunctionPropertiesCommand ??
                       (this._cancelUserFunctionPropertiesCommand = new RelayCommand(
                                                                 () => this.UserFunctionController.CancelUserFunctionPropertiesExecute(),
                                                                 () =>
                                                                 this.UserFunctionController != null &&
                                                                 this.UserFunctionController.CancelUserFunctionPropertiesCanExecute()));
            }
        }
        #endregion

        #region Public and internal methods
        /// <summary>
        /// Initializes a new instance of the <see cref="UserFunctionPresenter"/> class.
        /// </summary>
        public UserFunctionPresenter()
        {
            // The service locator has to be configured before this presenter is built, because the
            // workspace controller is resolved here and subscribed to at once.
            this._programWorkspaceController = ServiceLocator.Current.GetInstance<IProgramWorkspaceController>();
            this._programWorkspaceController.PropertyChanged += this.OnProgramWorkspaceControllerPropertyChanged;

            this._connectionPresenter = ConnectionPresenter.Instance;

            // Syncs once up front so that a user function already selected when the view is
            // created is shown without waiting for a selection change.
            this.UpdateCurrentUserFunctionController();
        }

        /// <summary>
        /// Virtual so that a derived presenter can pick up its own controller type from the same
        /// selection. When the selected POU is not a UserFunctionPouController, nothing changes:
        /// the previous controller stays set and subscribed.
        /// </summary>
        public virtual void UpdateCurrentUserFunctionController()
        {
            UserFunctionPouController userFunctionPouController =
                this._programWorkspaceController.SelectedPouController as UserFunctionPouController;
            if (userFunctionPouController != null)
            {
                // The old controller's handler is removed before the switch, so only the current
                // controller can force a compilation. If the same controller is selected again,
                // removing and re-adding the handler still leaves exactly one subscription.
                if (this.UserFunctionController != null)
                {
                    this.UserFunctionController.PropertyChanged -= this.OnUserFunctionControllerPropertyChanged;
                }

                this.UserFunctionController = userFunctionPouController;

                this.UserFunctionController.PropertyChanged += this.OnUserFunctionControllerPropertyChanged;
            }
        }

        private void OnUserFunctionControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to the controller's Properties forces the next compilation; every
            // other property notification is ignored.
            if (e.PropertyName == "Properties")
            {
                this._connectionPresenter.ForceNextCompilation();
            }
        }

        private void OnProgramWorkspaceControllerPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Two notifications matter here: SelectedPouController resyncs the controller, while
            // SelectedPouControllerChanging calls AskApplyMappingChanges on the workspace
            // controller's attached view.
            if (e.PropertyName == "SelectedPouController")
                this.UpdateCurrentUserFunctionController();

            else if (e.PropertyName.Equals("SelectedPouControllerChanging"))
                this._programWorkspaceController.AttachedView.AskApplyMappingChanges();
        }

        /// <summary>
        /// Triggers the change notification for the specified property name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means that a handler removed on another thread
            // between the null check and the call can't cause a null reference.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        /// <summary>
        /// Detaches both handlers this presenter attached. Until this runs, the workspace
        /// controller's event keeps a reference to this presenter; afterwards, selection changes
        /// are no longer followed. UserFunctionController is left as it is.
        /// </summary>
        public virtual void UnsubscribeEvent()
        {
            this._programWorkspaceController.PropertyChanged -= this.OnProgramWorkspaceControllerPropertyChanged;

            if (this.UserFunctionController != null)
            {
                this.UserFunctionController.PropertyChanged -= this.OnUserFunctionControllerPropertyChanged;
            }
        }
    }
}
