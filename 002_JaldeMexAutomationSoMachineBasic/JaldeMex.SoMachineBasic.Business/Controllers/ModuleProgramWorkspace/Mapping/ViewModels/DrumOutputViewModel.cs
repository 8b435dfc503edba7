/*
 * Binds one step/output cell of a drum grid to its drum: the cell keeps only its coordinates and
 * reads and writes the set state through the drum.
 */
namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// One output of one step of a drum: set or not.
    /// </summary>
    public class DrumOutputViewModel
    {
        private readonly DrumViewModel _drum;

        public DrumOutputViewModel(DrumViewModel drum, int step, int output)
        {
            _drum = drum;
            Step = step;
            Output = output;
        }

        public int Step { get; private set; }

        public int Output { get; private set; }

        public bool IsSet
        {
            // Nothing is cached, so the value always comes from the drum.
            get { return _drum.IsStepOutputSet(Step, Output); }
            set { _drum.SetStepOutput(Step, Output, value); }
        }
    }
}
