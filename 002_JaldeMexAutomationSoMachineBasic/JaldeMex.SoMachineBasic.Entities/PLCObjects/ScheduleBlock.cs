using System;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects
{
    /// <summary>
    /// A schedule block %SCHi: it sets its output bit on the chosen days of the week, between the
    /// start and end dates of the year and the start and end times of the day.
    /// </summary>
    public class ScheduleBlock : BasePlcObject
    {
        public ScheduleBlock(int index)
        {
            Index = index;
            Address = "%SCH" + index;
            StartMonth = 1;
            StartDay = 1;
            EndMonth = 12;
            EndDay = 31;
            EndTime = new TimeSpan(23, 59, 0);
        }

        public bool Enabled { get; set; }

        public int StartMonth { get; set; }

        public int StartDay { get; set; }

        public int EndMonth { get; set; }

        public int EndDay { get; set; }

        public TimeSpan StartTime { get; set; }

        public TimeSpan EndTime { get; set; }

        /// <summary>
        /// The days of the week, one bit each from Sunday (bit 0).
        /// </summary>
        public int Days { get; set; }

        /// <summary>
        /// The bit set while the schedule is active (%Mi or %Qx.y).
        /// </summary>
        public string Output { get; set; }

        public override bool IsObjectByDefault()
        {
            return base.IsObjectByDefault() && !Enabled && Days == 0 && string.IsNullOrEmpty(Output);
        }
    }
}
