namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// A convergence in OR, several alternative branches before and one step after.
    /// </summary>
    public class GrafcetOrJunction : GrafcetElementBase<System.Collections.ObjectModel.ObservableCollection<IGrafcetElement>, IGrafcetElement>
    {
        public GrafcetOrJunction()
            : base(GrafcetElementType.OrJunction)
        {
        }

        protected override IGrafcetElement CreateCopy()
        {
            return new GrafcetOrJunction();
        }
    }
}
