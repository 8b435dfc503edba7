namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// A convergence in AND, several parallel branches before and one element after.
    /// </summary>
    public class GrafcetAndJunction : GrafcetElementBase<System.Collections.ObjectModel.ObservableCollection<IGrafcetElement>, IGrafcetElement>
    {
        public GrafcetAndJunction()
            : base(GrafcetElementType.AndJunction)
        {
        }

        protected override IGrafcetElement CreateCopy()
        {
            return new GrafcetAndJunction();
        }
    }
}
