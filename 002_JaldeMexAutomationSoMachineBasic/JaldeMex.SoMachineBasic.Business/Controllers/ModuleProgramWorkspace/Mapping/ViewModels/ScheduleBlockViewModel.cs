/*
 * Edits a schedule block: whether it runs, start and end dates as month and day, start and end
 * times of day, a bit mask of weekdays and an output bit. The seven weekday properties are views
 * on the Days mask through IsDaySet and SetDay. Validate checks, in order, the dates, the times,
 * the output address and what an enabled block needs. Store writes every setting back to the
 * block.
 */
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
        /// <summary>
        /// The whole text must be %M followed by digits, or %Q with two numbers joined by a dot,
        /// ignoring case; %M12 and %Q0.3 pass, while %MW0 and %Q0 do not.
        /// </summary>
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

        /// <summary>The time of day the schedule starts, under the name the online grid gives it.</summary>
        public TimeSpan StartDate
        {
            // Kept in the block's StartTime. Validate relies on the Start and End prefixes and the
            // Date suffix of these property names.
            get { return Get("StartDate", Object.StartTime); }
            set { Set("StartDate", value, Object.StartTime); }
        }

        /// <summary>The time of day the schedule ends, under the name the online grid gives it.</summary>
        public TimeSpan EndDate
        {
            get { return Get("EndDate", Object.EndTime); }
            set { Set("EndDate", value, Object.EndTime); }
        }

        public int Days
        {
            get { return Get("Days", Object.Days); }
            set { Set("Days", value, Object.Days); }
        }

        public string OutputBit
        {
            get { return Get("OutputBit", Object.Output); }
            set { Set("OutputBit", value, Object.Output); }
        }

        /// <summary>The days of the week, one check box each in the online grid.</summary>
        public bool Monday
        {
            get { return IsDaySet(DayOfWeek.Monday); }
            set { SetDay(DayOfWeek.Monday, value); }
        }

        public bool Tuesday
        {
            get { return IsDaySet(DayOfWeek.Tuesday); }
            set { SetDay(DayOfWeek.Tuesday, value); }
        }

        public bool Wednesday
        {
            get { return IsDaySet(DayOfWeek.Wednesday); }
            set { SetDay(DayOfWeek.Wednesday, value); }
        }

        public bool Thursday
        {
            get { return IsDaySet(DayOfWeek.Thursday); }
            set { SetDay(DayOfWeek.Thursday, value); }
        }

        public bool Friday
        {
            get { return IsDaySet(DayOfWeek.Friday); }
            set { SetDay(DayOfWeek.Friday, value); }
        }

        public bool Saturday
        {
            get { return IsDaySet(DayOfWeek.Saturday); }
            set { SetDay(DayOfWeek.Saturday, value); }
        }

        public bool Sunday
        {
            get { return IsDaySet(DayOfWeek.Sunday); }
            set { SetDay(DayOfWeek.Sunday, value); }
        }

        public bool IsDaySet(DayOfWeek day)
        {
            // The bit number is the DayOfWeek value, from Sunday 0 to Saturday 6. Example: Monday
            // and Friday set give 2 + 32 = 34.
            return (Days & (1 << (int)day)) != 0;
        }

        public void SetDay(DayOfWeek day, bool on)
        {
            // Clearing ANDs with the complement of the day's bit, so the other days stay set. The
            // day's own property is raised because DayOfWeek names match the property names.
            Days = on ? Days | (1 << (int)day) : Days & ~(1 << (int)day);
            OnPropertyChanged(day.ToString());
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
            StartDate = block.StartDate;
            EndDate = block.EndDate;
            // Copies the whole mask at once, not day by day.
            Days = block.Days;
            OutputBit = block.OutputBit;
        }

        protected override string Validate(string propertyName)
        {
            var all = propertyName == string.Empty;
            // Any Start or End name triggers this date check, so editing a time also reports bad
            // dates, and a date fault hides any time fault.
            if ((all || propertyName.StartsWith("Start") || propertyName.StartsWith("End"))
                && (!IsDate(StartMonth, StartDay) || !IsDate(EndMonth, EndDay)))
            {
                return "The start and end dates must be days of the year.";
            }
            if ((all || propertyName.EndsWith("Date")) && (!IsTime(StartDate) || !IsTime(EndDate)))
            {
                return "The start and end times must lie within a day.";
            }
            // A blank output bit passes here; only an enabled block requires one.
            if ((all || propertyName == "OutputBit") && !string.IsNullOrEmpty(OutputBit) && !OutputPattern.IsMatch(OutputBit))
            {
                return string.Format("{0} is not a memory or output bit.", OutputBit);
            }
            // Checked only when Enabled itself is validated or everything is, so clearing the
            // output bit of an enabled block is not reported under OutputBit.
            if ((all || propertyName == "Enabled") && Enabled && (Days == 0 || string.IsNullOrEmpty(OutputBit)))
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
            Object.StartTime = StartDate;
            Object.EndTime = EndDate;
            Object.Days = Days;
            Object.Output = OutputBit;
        }

        private static bool IsDate(int month, int day)
        {
            // 2000 is a leap year, so 29 February is accepted; month 4 with day 31 fails.
            return month >= 1 && month <= 12 && day >= 1 && day <= DateTime.DaysInMonth(2000, month);
        }

        private static bool IsTime(TimeSpan time)
        {
            // Midnight is allowed, but a full 24 hours or a negative span is not.
            return time >= TimeSpan.Zero && time < TimeSpan.FromDays(1);
        }
    }
}
