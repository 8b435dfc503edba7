using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.FunctionBlocks;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The settings of a drive block: the drive it commands and, for the moving kinds, the speed
    /// and direction.
    /// </summary>
    public class DriveViewModel : FbConfigurationViewModelBase
    {
        public DriveViewModel(IFunctionBlock functionBlock)
            : base(functionBlock)
        {
        }

        public int Axis
        {
            get { return GetValueOrDefault<int>("Axis"); }
            set { SetValueIfAny("Axis", value); }
        }

        public int Velocity
        {
            get { return GetValueOrDefault<int>("Velocity"); }
            set { SetValueIfAny("Velocity", value); }
        }

        public int Direction
        {
            get { return GetValueOrDefault<int>("Direction"); }
            set { SetValueIfAny("Direction", value); }
        }
    }
}
