namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Report
{
    /// <summary>
    /// Types of the elements in the report presets tree.
    /// </summary>
    public enum ReportTreeItemType
    {
        /// <summary>
        /// None is the default value, so an unset report tree item reads as this member rather than
        /// as a real page.
        /// </summary>
        None,
        PageInformations,
        SubReportConfiguration,
        BooleanParameterConfiguration
    }
}
