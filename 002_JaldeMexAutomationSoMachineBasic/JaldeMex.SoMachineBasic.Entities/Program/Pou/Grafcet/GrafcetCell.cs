namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// The cell of the grid under the mouse, shown by the editor; it is not part of the chart.
    /// </summary>
    public class GrafcetCell : GrafcetElementBase<IGrafcetElement, IGrafcetElement>
    {
        public GrafcetCell()
            : base(GrafcetElementType.Cell)
        {
        }

        protected override IGrafcetElement CreateCopy()
        {
            return new GrafcetCell();
        }
    }
}
