using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.Grafcet
{
    /// <summary>
    /// The condition of a Grafcet transition: one rung of IL or Ladder ending with ENDT.
    /// </summary>
    public class GrafcetTransitionPou : IlLadderPou
    {
        public GrafcetTransitionPou()
            : base(PouType.Transition)
        {
        }
    }
}
