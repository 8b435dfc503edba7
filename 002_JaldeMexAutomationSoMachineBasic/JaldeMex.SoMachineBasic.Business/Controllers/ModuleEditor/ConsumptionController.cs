namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// The power budget of an I/O bus: capacities, consumptions and what remains.
    /// </summary>
    public class ConsumptionController : ModuleEditorController
    {
        protected readonly IoBusConsumption _ioBusConsumption;

        public ConsumptionController(IoBusConsumption ioBusConsumption)
        {
            _ioBusConsumption = ioBusConsumption;
        }

        public IoBusConsumption IoBusConsumption
        {
            get { return _ioBusConsumption; }
        }

        public int Remaining5V
        {
            get { return _ioBusConsumption.Power5VCapacities - _ioBusConsumption.Power5VTotalConsumption; }
        }

        public int Remaining24V
        {
            get { return _ioBusConsumption.Power24VCapacities - _ioBusConsumption.Power24VTotalConsumption; }
        }

        public bool IsOverloaded
        {
            get { return _ioBusConsumption.IsOverloaded; }
        }
    }
}
