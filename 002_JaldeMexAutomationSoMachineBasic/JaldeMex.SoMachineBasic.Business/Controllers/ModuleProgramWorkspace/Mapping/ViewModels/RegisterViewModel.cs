/*
 * Edits the register's Type and writes it back on Store, after the base class has stored its own
 * settings.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Enums;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The configuration of a word register %Ri: FIFO or LIFO.
    /// </summary>
    public class RegisterViewModel : DataConfigurationViewModelBase<Register>
    {
        public RegisterViewModel(Register register)
            : base(register)
        {
        }

        public RegisterType Type
        {
            // The object's Type changes only in Store.
            get { return Get("Type", Object.Type); }
            set { Set("Type", value, Object.Type); }
        }

        protected override void Store()
        {
            base.Store();
            Object.Type = Type;
        }
    }
}
