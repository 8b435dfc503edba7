namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The power budget of an I/O bus: capacities, consumptions and what remains.
    /// </summary>
    public class ConsumptionController : ModuleEditorController, JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel.IReleaseEvent
    {
        protected readonly IoBusConsumption _ioBusConsumption;

        public ConsumptionController(IoBusConsumption ioBusConsumption)
        {
            _ioBusConsumption = ioBusConsumption;
            Services.HardwareErrorManagementService.Instance.ConfigurationChanged += OnConfigurationChanged;
        }

        /// <summary>
        /// Stops following the configuration.
        /// </summary>
        public void UnsubscribeEvent()
        {
            Services.HardwareErrorManagementService.Instance.ConfigurationChanged -= OnConfigurationChanged;
        }

        /// <summary>
        /// The figures are computed again into the same consumption: every value is read anew.
        /// </summary>
        private void OnConfigurationChanged(object sender, System.EventArgs e)
        {
            RaisePropertyChanged(null);
        }

        public int Remaining5V
        {
            get { return _ioBusConsumption.Power5VCapacities - _ioBusConsumption.Power5VTotalConsumption; }
        }

        public int Remaining24V
        {
            get { return _ioBusConsumption.Power24VCapacities - _ioBusConsumption.Power24VTotalConsumption; }
        }
    }
}
