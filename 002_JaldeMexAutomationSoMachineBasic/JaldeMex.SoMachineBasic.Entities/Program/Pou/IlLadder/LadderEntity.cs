namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    public class LadderEntity
    {
    }
}
