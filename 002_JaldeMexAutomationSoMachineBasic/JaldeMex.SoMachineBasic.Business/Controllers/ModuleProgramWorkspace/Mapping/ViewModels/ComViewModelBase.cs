/*
 * Base of the communication block view models: four settings they all share, each kept through the
 * inherited GetValue and SetValue under its own property name.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks.Enums;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The settings shared by the communication blocks: serial line, slave, timeout (in 100 ms)
    /// and object type.
    /// </summary>
    public abstract class ComViewModelBase : FbConfigurationViewModelBase
    {
        protected ComViewModelBase(IFunctionBlock functionBlock)
            : base(functionBlock)
        {
        }

        /// <summary>
        /// Each key string equals its property's name and must stay in step with it when the
        /// property is renamed.
        /// </summary>
        public int Link
        {
            get { return GetValue<int>("Link"); }
            set { SetValue("Link", value); }
        }

        public int Id
        {
            get { return GetValue<int>("Id"); }
            set { SetValue("Id", value); }
        }

        public int Timeout
        {
            get { return GetValue<int>("Timeout"); }
            set { SetValue("Timeout", value); }
        }

        public FBComObjTypeParameterEnums ObjType
        {
            get { return GetValue<FBComObjTypeParameterEnums>("ObjType"); }
            set { SetValue("ObjType", value); }
        }
    }
}
