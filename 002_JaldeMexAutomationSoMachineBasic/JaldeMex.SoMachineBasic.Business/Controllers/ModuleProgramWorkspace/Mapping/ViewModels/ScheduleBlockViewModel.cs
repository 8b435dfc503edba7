using System;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.Mapping.ViewModels
{
    /// <summary>
    /// The settings of a schedule block. An enabled block needs a day of the week and an output
    /// bit; its dates must exist in a leap year and its times lie within a day.
    /// </summary>
    public class ScheduleBlockViewModel : DataConfigurationViewModelBase<ScheduleBlock>
    {
        private static readonly Regex OutputPattern = new Regex(@"^%(M\d+|Q\d+\.\d+)$", RegexOptions.IgnoreCase);

        public ScheduleBlockViewModel(ScheduleBlock scheduleBlock)
            : base(scheduleBlock)
        {
        }

        public bool Enabled
        {
            get { return Get("Enabled", Object.Enabled); }
            set { Set("Enabled", value, Object.Enabled); }
        }

        public int StartMonth
        {
            get { return Get("StartMonth", Object.StartMonth); }
            set { Set("StartMonth", value, Object.StartMonth); }
        }

        public int StartDay
        {
            get { return Get("StartDay", Object.StartDay); }
            set { Set("StartDay", value, Object.StartDay); }
        }

        public int EndMonth
        {
            get { return Get("EndMonth", Object.EndMonth); }
            set { Set("EndMonth", value, Object.EndMonth); }
        }

        public int EndDay
        {
            get { return Get("EndDay", Object.EndDay); }
            set { Set("EndDay", value, Object.EndDay); }
        }

        public TimeSpan StartTime
        {
            get { return Get("StartTime", Object.StartTime); }
            set { Set("StartTime", value, Object.StartTime); }
        }

        public TimeSpan EndTime
        {
            get { return Get("EndTime", Object.EndTime); }
            set { Set("EndTime", value, Object.EndTime); }
        }

        public int Days
        {
            get { return Get("Days", Object.Days); }
            set { Set("Days", value, Object.Days); }
        }

        public string Output
        {
            get { return Get("Output", Object.Output); }
            set { Set("Output", value, Object.Output); }
        }

        public bool IsDaySet(DayOfWeek day)
        {
            return (Days & (1 << (int)day)) != 0;
        }

        public void SetDay(DayOfWeek day, bool on)
        {
            Days = on ? Days | (1 << (int)day) : Days & ~(1 << (int)day);
        }

        public override bool HasCopyableConfiguration
        {
            get { return true; }
        }

        protected override void CopyConfiguration(DataConfigurationViewModelBase<ScheduleBlock> source)
        {
            var block = (ScheduleBlockViewModel)source;
            Enabled = block.Enabled;
            StartMonth = block.StartMonth;
            StartDay = block.StartDay;
            EndMonth = block.EndMonth;
            EndDay = block.EndDay;
            StartTime = block.StartTime;
            EndTime = block.EndTime;
            Days = block.Days;
            Output = block.Output;
        }

        protected override string Validate(string propertyName)
        {
            var all = propertyName == string.Empty;
            if ((all || propertyName.StartsWith("Start") || propertyName.StartsWith("End"))
                && (!IsDate(StartMonth, StartDay) || !IsDate(EndMonth, EndDay)))
            {
                return "The start and end dates must be days of the year.";
            }
            if ((all || propertyName.EndsWith("Time")) && (!IsTime(StartTime) || !IsTime(EndTime)))
            {
                return "The start and end times must lie within a day.";
            }
            if ((all || propertyName == "Output") && !string.IsNullOrEmpty(Output) && !OutputPattern.IsMatch(Output))
            {
                return string.Format("{0} is not a memory or output bit.", Output);
            }
            if ((all || propertyName == "Enabled") && Enabled && (Days == 0 || string.IsNullOrEmpty(Output)))
            {
                return "An enabled schedule needs a day of the week and an output bit.";
            }
            return null;
        }

        protected override void Store()
        {
            base.Store();
            Object.Enabled = Enabled;
            Object.StartMonth = StartMonth;
            Object.StartDay = StartDay;
            Object.EndMonth = EndMonth;
            Object.EndDay = EndDay;
            Object.StartTime = StartTime;
            Object.EndTime = EndTime;
            Object.Days = Days;
            Object.Output = Output;
        }

        private static bool IsDate(int month, int day)
        {
            return month >= 1 && month <= 12 && day >= 1 && day <= DateTime.DaysInMonth(2000, month);
        }

        private static bool IsTime(TimeSpan time)
        {
            return time >= TimeSpan.Zero && time < TimeSpan.FromDays(1);
        }
    }
}
