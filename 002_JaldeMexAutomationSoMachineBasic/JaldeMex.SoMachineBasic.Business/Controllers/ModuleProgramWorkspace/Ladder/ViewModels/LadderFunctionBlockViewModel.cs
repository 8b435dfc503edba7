using JaldeMex.Automation.SoMachineBasic.Business.ProgramValidation.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.IlLadder;
using JaldeMex.Automation.SoMachineBasic.Entities.Program.Pou.UserFunctionBlock;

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

        /// <summary>
        /// The faults of the block: an empty or unknown instance, and a block of a user function
        /// block whose template has no address (I/O variable) in the block's program.
        /// </summary>
        public new ValidationState ValidationState
        {
            get
            {
                var operand = base.ValidationState;
                var state = operand == DeviceBasedLadderElementValidationStates.EmptyDescriptor ? ValidationState.EmptyDescriptor
                    : operand == DeviceBasedLadderElementValidationStates.UnknownObject ? ValidationState.UnknownObject : ValidationState.Valid;
                var template = BaseObject as TemplateFunctionBlock;
                if (template != null && string.IsNullOrEmpty(template.TemplateAddress))
                {
                    state |= ValidationState.TemplateFBMissingIoVariable;
                }
                return state;
            }
        }
    }
}
