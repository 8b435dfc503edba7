using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels.EntityViewModels
{
    /// <summary>
    /// Base of the edited copies of an analog input or output of a device.
    /// </summary>
    public abstract class AnalogIOViewModel : DataObjectViewModel
    {
        protected AnalogIOViewModel(IoObject baseObject)
            : base(baseObject)
        {
        }
    }
}
