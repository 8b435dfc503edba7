namespace JaldeMex.Automation.SoMachineBasic.Entities.ProjectProperties
{
    /// <summary>
    /// What a password protects.
    /// </summary>
    public enum PasswordType
    {
        Protection,
        Download,
        ReadImage,
        LockedProject,
        DecryptProject,
        UdfLocked
    }
}
