namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The memory reserved for one kind of object (%M, %TM, %C, ...).
    /// </summary>
    public class MemoryAllocationEntity
    {
        public AllocationModeEnum Allocation { get; set; }

        /// <summary>
        /// The number of objects reserved when the allocation is not automatic.
        /// </summary>
        public int ForcedCount { get; set; }

        /// <summary>
        /// The number of objects to reserve: the highest used index plus one when automatic
        /// (-1 when none is used), else the forced count.
        /// </summary>
        public int GetAllocatedCount(int highestUsedIndex)
        {
            return Allocation == AllocationModeEnum.Automatic ? highestUsedIndex + 1 : ForcedCount;
        }
    }
}
