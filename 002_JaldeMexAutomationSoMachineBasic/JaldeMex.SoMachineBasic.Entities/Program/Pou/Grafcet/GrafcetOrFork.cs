namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// A divergence in OR, one step before and several alternative transitions after.
    /// </summary>
    public class GrafcetOrFork : GrafcetElementBase<IGrafcetElement, System.Collections.ObjectModel.ObservableCollection<IGrafcetElement>>
    {
        public GrafcetOrFork()
            : base(GrafcetElementType.OrFork)
        {
        }

        protected override IGrafcetElement CreateCopy()
        {
            return new GrafcetOrFork();
        }
    }
}
