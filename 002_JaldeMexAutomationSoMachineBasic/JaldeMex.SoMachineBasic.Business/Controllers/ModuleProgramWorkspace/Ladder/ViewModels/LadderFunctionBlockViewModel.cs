using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Ladder.ViewModels
{
    /// <summary>
    /// A function block of a rung (timer, counter, user block...): its descriptor names the
    /// block instance, whose configuration the block shows.
    /// </summary>
    public class LadderFunctionBlockViewModel : DeviceBasedLadderElementViewModel
    {
        public LadderFunctionBlockViewModel(LadderEntity entity, IRungController parentRung)
            : base(entity, parentRung)
        {
            // Another instance may have other inputs and outputs: the block is laid out again.
            PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "Descriptor" || e.PropertyName == "ElementType")
                {
                    OnPropertyChanged("Size");
                }
            };
        }
    }
}
