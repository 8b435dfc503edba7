namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// A transition of the chart between one element before and one after, with its condition POU.
    /// </summary>
    public class GrafcetTransition : GrafcetElementBase<IGrafcetElement, IGrafcetElement>
    {
        public GrafcetTransition()
            : base(GrafcetElementType.Transition)
        {
            TransitionPou = new GrafcetTransitionPou();
        }

        public GrafcetTransitionPou TransitionPou { get; set; }

        protected override IGrafcetElement CreateCopy()
        {
            return new GrafcetTransition();
        }
    }
}
