namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// A divergence in AND, one element before and several parallel branches after.
    /// </summary>
    public class GrafcetAndFork : GrafcetElementBase<IGrafcetElement, System.Collections.ObjectModel.ObservableCollection<IGrafcetElement>>
    {
        public GrafcetAndFork()
            : base(GrafcetElementType.AndFork)
        {
        }

        protected override IGrafcetElement CreateCopy()
        {
            return new GrafcetAndFork();
        }
    }
}
