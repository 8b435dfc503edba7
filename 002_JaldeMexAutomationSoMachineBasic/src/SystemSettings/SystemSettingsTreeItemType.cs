namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.SystemSettings
{
    /// <summary>
    /// Types of the elements in the system preferences tree.
    /// </summary>
    public enum SystemSettingsTreeItemType
    {
        /// <summary>
        /// None is the default value, standing for no system preferences page selected.
        /// </summary>
        None,
        General,
        LadderEditor,
        Configuration,
        Activation,
        SmartCoding
    }
}
