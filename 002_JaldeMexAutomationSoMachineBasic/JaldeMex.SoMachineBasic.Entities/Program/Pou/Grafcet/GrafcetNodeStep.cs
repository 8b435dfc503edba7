namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// A step of the chart: one element before it, one after it, and its actions POU.
    /// </summary>
    public class GrafcetNodeStep : GrafcetElementBase<IGrafcetElement, IGrafcetElement>
    {
        private bool _isInitialStep;

        public GrafcetNodeStep()
            : base(GrafcetElementType.Step)
        {
            StepIlLadderPou = new GrafcetStepPou();
        }

        public GrafcetStepPou StepIlLadderPou { get; set; }

        public override string ElementName
        {
            get { return "X" + StepIlLadderPou.StepNumber; }
        }

        /// <summary>
        /// An initial step is active when the program starts.
        /// </summary>
        public bool IsInitialStep
        {
            get { return _isInitialStep; }
            set
            {
                if (_isInitialStep != value)
                {
                    _isInitialStep = value;
                    RaisePropertyChanged("IsInitialStep");
                }
            }
        }

        protected override IGrafcetElement CreateCopy()
        {
            var copy = new GrafcetNodeStep { IsInitialStep = IsInitialStep };
            copy.StepIlLadderPou.StepNumber = StepIlLadderPou.StepNumber;
            copy.StepIlLadderPou.Name = StepIlLadderPou.Name;
            return copy;
        }
    }
}
