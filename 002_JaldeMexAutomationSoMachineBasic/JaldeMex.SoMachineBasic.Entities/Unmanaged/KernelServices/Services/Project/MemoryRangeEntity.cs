/*
 * Declares MemoryRangeEntity, a class that has no members of its own.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Unmanaged.KernelServices.Services.Project
{
    public class MemoryRangeEntity
    {
    }
}
