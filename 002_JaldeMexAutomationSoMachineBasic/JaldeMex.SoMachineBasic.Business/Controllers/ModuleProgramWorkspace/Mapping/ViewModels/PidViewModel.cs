/*
 * Edits the PID settings under grid-friendly names: Setpoint, ProportionalCoefficient,
 * IntegralActionCoefficient, DerivativeActionCoefficient, MinLimit and MaxLimit map onto the
 * object's SetPoint, Kp, Ti, Td, OutputMin and OutputMax. Validate checks each group against
 * Pid.Scale and returns the first fault. Store writes all six values back. CopyConfiguration takes
 * the settings from another controller's view model.
 */
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The settings of a PID controller, edited in the grid or its assistant: the set point and
    /// limits lie on the 0-10000 scale with the minimum below the maximum, ProportionalCoefficient is at least 1.
    /// </summary>
    public class PidViewModel : DataConfigurationViewModelBase<Pid>
    {
        public PidViewModel(Pid pid)
            : base(pid)
        {
        }

        public int Setpoint
        {
            // Each property keys its value by its own name, not by the object's member name, and
            // Validate tests these same names.
            get { return Get("Setpoint", Object.SetPoint); }
            set { Set("Setpoint", value, Object.SetPoint); }
        }

        public int ProportionalCoefficient
        {
            get { return Get("ProportionalCoefficient", Object.Kp); }
            set { Set("ProportionalCoefficient", value, Object.Kp); }
        }

        public int IntegralActionCoefficient
        {
            get { return Get("IntegralActionCoefficient", Object.Ti); }
            set { Set("IntegralActionCoefficient", value, Object.Ti); }
        }

        public int DerivativeActionCoefficient
        {
            get { return Get("DerivativeActionCoefficient", Object.Td); }
            set { Set("DerivativeActionCoefficient", value, Object.Td); }
        }

        public int MinLimit
        {
            get { return Get("MinLimit", Object.OutputMin); }
            set { Set("MinLimit", value, Object.OutputMin); }
        }

        public int MaxLimit
        {
            get { return Get("MaxLimit", Object.OutputMax); }
            set { Set("MaxLimit", value, Object.OutputMax); }
        }

        public override bool HasCopyableConfiguration
        {
            get { return true; }
        }

        protected override void CopyConfiguration(DataConfigurationViewModelBase<Pid> source)
        {
            // The source must be a PidViewModel. Each value goes through its setter rather than
            // into the object, which changes only in Store.
            var pid = (PidViewModel)source;
            Setpoint = pid.Setpoint;
            ProportionalCoefficient = pid.ProportionalCoefficient;
            IntegralActionCoefficient = pid.IntegralActionCoefficient;
            DerivativeActionCoefficient = pid.DerivativeActionCoefficient;
            MinLimit = pid.MinLimit;
            MaxLimit = pid.MaxLimit;
        }

        protected override string Validate(string propertyName)
        {
            // An empty name checks every group; a single name checks only its own group. Either
            // way, only the message of the first failing group is returned.
            var all = propertyName == string.Empty;
            if ((all || propertyName == "Setpoint") && (Setpoint < 0 || Setpoint > Pid.Scale))
            {
                return string.Format("The set point must be between 0 and {0}.", Pid.Scale);
            }
            if ((all || propertyName == "ProportionalCoefficient") && (ProportionalCoefficient < 1 || ProportionalCoefficient > Pid.Scale))
            {
                return string.Format("ProportionalCoefficient must be between 1 and {0}.", Pid.Scale);
            }
            // The integral and derivative coefficients share one check, so editing either one also
            // reports a fault in the other. The integral coefficient may reach twice the scale.
            if ((all || propertyName == "IntegralActionCoefficient" || propertyName == "DerivativeActionCoefficient") && (IntegralActionCoefficient < 0 || IntegralActionCoefficient > 2 * Pid.Scale || DerivativeActionCoefficient < 0 || DerivativeActionCoefficient > Pid.Scale))
            {
                return string.Format("IntegralActionCoefficient must be between 0 and {0}, DerivativeActionCoefficient between 0 and {1}.", 2 * Pid.Scale, Pid.Scale);
            }
            // Only the minimum's lower bound and the maximum's upper bound are tested directly;
            // MinLimit >= MaxLimit catches the rest. A minimum above the scale fails because the
            // maximum cannot exceed it, and equal limits fail as well.
            if ((all || propertyName == "MinLimit" || propertyName == "MaxLimit") && (MinLimit < 0 || MaxLimit > Pid.Scale || MinLimit >= MaxLimit))
            {
                return string.Format("The output limits must lie between 0 and {0}, the minimum below the maximum.", Pid.Scale);
            }
            return null;
        }

        protected override void Store()
        {
            base.Store();
            Object.SetPoint = Setpoint;
            Object.Kp = ProportionalCoefficient;
            Object.Ti = IntegralActionCoefficient;
            Object.Td = DerivativeActionCoefficient;
            Object.OutputMin = MinLimit;
            Object.OutputMax = MaxLimit;
        }
    }
}
