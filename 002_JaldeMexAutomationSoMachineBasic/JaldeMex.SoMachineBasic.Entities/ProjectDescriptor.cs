namespace JaldeMex.Automation.SoMachineBasic.Entities
{
    /// <summary>
    /// The project open in the application.
    /// </summary>
    public class ProjectDescriptor
    {
    }
}
