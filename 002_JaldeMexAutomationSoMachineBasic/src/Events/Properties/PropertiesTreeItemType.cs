namespace JaldeMex.Automation.SoMachineBasic.UI.DisplayModules.Events.Properties
{
    /// <summary>
    /// Types of the elements in the project preferences tree.
    /// </summary>
    public enum PropertiesTreeItemType
    {
        /// <summary>
        /// None is the first member and so the default value of a field of this type, standing for
        /// no preferences tree element kind.
        /// </summary>
        None,
        UserInformations,
        CompanyInformations,
        ProjectInformations,
        ProjectProtection,
        ApplicationProtection
    }
}
