using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;

namespace JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder
{
    /// <summary>
    /// The Ladder elements of a rung.
    /// </summary>
    public class LadderElementsCollection : ObservableCollectionExtended<LadderEntity>
    {
    }
}
