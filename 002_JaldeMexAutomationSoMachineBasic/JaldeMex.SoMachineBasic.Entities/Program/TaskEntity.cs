namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    /// <summary>
    /// The settings of a task of the program (MAST or FAST).
    /// </summary>
    public class TaskEntity : EntityId
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public TaskScanMode ScanMode { get; set; }

        /// <summary>
        /// Period in ms, used when the task is periodic.
        /// </summary>
        public int Period { get; set; }

        /// <summary>
        /// Watchdog period in ms.
        /// </summary>
        public int WatchdogPeriod { get; set; }

        /// <summary>
        /// The free POU (subroutine) this task runs, when it runs one (FAST and event tasks).
        /// </summary>
        public int? SubroutineNumber { get; set; }

        public TaskEntity Clone()
        {
            return (TaskEntity)MemberwiseClone();
        }

        /// <summary>
        /// Takes every setting of another task but its identity.
        /// </summary>
        public void CopyFrom(TaskEntity other)
        {
            Name = other.Name;
            Description = other.Description;
            ScanMode = other.ScanMode;
            Period = other.Period;
            WatchdogPeriod = other.WatchdogPeriod;
        }

        public bool HasSameSettings(TaskEntity other)
        {
            return other != null && Name == other.Name && Description == other.Description
                && ScanMode == other.ScanMode && Period == other.Period && WatchdogPeriod == other.WatchdogPeriod;
        }
    }
}
