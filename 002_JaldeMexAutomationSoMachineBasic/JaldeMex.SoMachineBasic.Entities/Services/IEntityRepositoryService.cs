/*
 * Declares IEntityRepositoryService, an interface with no members to implement.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Services
{
    public interface IEntityRepositoryService
    {
    }
}
