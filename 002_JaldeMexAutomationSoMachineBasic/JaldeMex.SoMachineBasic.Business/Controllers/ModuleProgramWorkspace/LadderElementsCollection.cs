using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Collections;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace
{
    /// <summary>
    /// The elements of a rung as the ladder editor shows them.
    /// </summary>
    public class LadderElementsCollection : ObservableCollectionExtended<LadderElementViewModel>
    {
        public LadderElementsCollection(IEnumerable<LadderElementViewModel> items)
            : base(items)
        {
        }
    }
}
