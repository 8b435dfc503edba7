namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Commissioning
{
    /// <summary>
    /// Types of the elements in the commissioning tree.
    /// </summary>
    public enum CommissioningTreeItemType
    {
        /// <summary>
        /// None is the first member and so the default value, meaning no tree element kind has been
        /// set.
        /// </summary>
        None,
        Connection,
        FirmwareUpdate,
        MemoryManagement,
        CheckPlc,
        RtcTime
    }
}
