namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.ModuleCommissioning.RtcTimeManagement
{
    using System.Windows.Input;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.RtcTime;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

    /// <summary>
    /// Controller that is managing the RTC time.
    /// </summary>
    public class RtcTimePresenter : RtcTimeController
    {

        /// <summary>
        /// Command to execute to update the PLC with the time PC.
        /// </summary>
        private ICommand _applyCommand;

        /// <summary>
        /// Gets the apply command to execute to update the PLC with the time PC.
        /// </summary>
        public ICommand ApplyCommand
        {
            get
            {
                if (this._applyCommand == null)
                {
                    // Built on first access, so the view receives one instance. The CanExecute
                    // check decides when Apply is enabled.
                    this._applyCommand = new RelayCommand(base.ApplyCommandExecute, base.ApplyCommandCanExecute);
                }

                return this._applyCommand;
            }
        }

        /// <summary>
        /// Called when [View loaded].
        /// </summary>
        /// <param name="rtcTimeView">The RTC time view.</param>
        public void OnViewLoaded(IRtcTimeView rtcTimeView)
        {
            // Each load replaces the attached view, so the most recently loaded RTC view receives
            // callbacks.
            this.AttachedView = rtcTimeView;
            this.ReadPlcTime();
        }
    }
}
