namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou
{
    public class GrafcetPou : PouBase
    {
        public GrafcetPou()
            : base(PouType.Grafcet)
        {
        }
    }
}
