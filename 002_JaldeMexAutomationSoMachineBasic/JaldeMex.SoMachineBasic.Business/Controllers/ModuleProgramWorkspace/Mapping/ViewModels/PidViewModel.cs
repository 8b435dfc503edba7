using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The settings of a PID controller, edited in the grid or its assistant: the set point and
    /// limits lie on the 0-10000 scale with the minimum below the maximum, Kp is at least 1.
    /// </summary>
    public class PidViewModel : DataConfigurationViewModelBase<Pid>
    {
        public PidViewModel(Pid pid)
            : base(pid)
        {
        }

        public int SetPoint
        {
            get { return Get("SetPoint", Object.SetPoint); }
            set { Set("SetPoint", value, Object.SetPoint); }
        }

        public int Kp
        {
            get { return Get("Kp", Object.Kp); }
            set { Set("Kp", value, Object.Kp); }
        }

        public int Ti
        {
            get { return Get("Ti", Object.Ti); }
            set { Set("Ti", value, Object.Ti); }
        }

        public int Td
        {
            get { return Get("Td", Object.Td); }
            set { Set("Td", value, Object.Td); }
        }

        public int OutputMin
        {
            get { return Get("OutputMin", Object.OutputMin); }
            set { Set("OutputMin", value, Object.OutputMin); }
        }

        public int OutputMax
        {
            get { return Get("OutputMax", Object.OutputMax); }
            set { Set("OutputMax", value, Object.OutputMax); }
        }

        public override bool HasCopyableConfiguration
        {
            get { return true; }
        }

        protected override void CopyConfiguration(DataConfigurationViewModelBase<Pid> source)
        {
            var pid = (PidViewModel)source;
            SetPoint = pid.SetPoint;
            Kp = pid.Kp;
            Ti = pid.Ti;
            Td = pid.Td;
            OutputMin = pid.OutputMin;
            OutputMax = pid.OutputMax;
        }

        protected override string Validate(string propertyName)
        {
            var all = propertyName == string.Empty;
            if ((all || propertyName == "SetPoint") && (SetPoint < 0 || SetPoint > Pid.Scale))
            {
                return string.Format("The set point must be between 0 and {0}.", Pid.Scale);
            }
            if ((all || propertyName == "Kp") && (Kp < 1 || Kp > Pid.Scale))
            {
                return string.Format("Kp must be between 1 and {0}.", Pid.Scale);
            }
            if ((all || propertyName == "Ti" || propertyName == "Td") && (Ti < 0 || Ti > 2 * Pid.Scale || Td < 0 || Td > Pid.Scale))
            {
                return string.Format("Ti must be between 0 and {0}, Td between 0 and {1}.", 2 * Pid.Scale, Pid.Scale);
            }
            if ((all || propertyName == "OutputMin" || propertyName == "OutputMax") && (OutputMin < 0 || OutputMax > Pid.Scale || OutputMin >= OutputMax))
            {
                return string.Format("The output limits must lie between 0 and {0}, the minimum below the maximum.", Pid.Scale);
            }
            return null;
        }

        protected override void Store()
        {
            base.Store();
            Object.SetPoint = SetPoint;
            Object.Kp = Kp;
            Object.Ti = Ti;
            Object.Td = Td;
            Object.OutputMin = OutputMin;
            Object.OutputMax = OutputMax;
        }
    }
}
