using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The steps of a drum as rows of output check boxes, as its assistant and the online form
    /// edit them; each change is an edit of the drum's row.
    /// </summary>
    public class DrumAdvancedViewModel
    {
        public DrumAdvancedViewModel(DrumViewModel drum)
        {
            Drum = drum;
            Steps = Enumerable.Range(0, JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Drum.MaxSteps)
                .Select(step => (IList<DrumOutputViewModel>)Enumerable.Range(0, DrumViewModel.OutputCount).Select(output => new DrumOutputViewModel(drum, step, output)).ToList())
                .ToList();
        }

        /// <summary>The drum's row.</summary>
        public DrumViewModel Drum { get; private set; }

        /// <summary>For each step, its 16 outputs.</summary>
        public IList<IList<DrumOutputViewModel>> Steps { get; private set; }
    }
}
