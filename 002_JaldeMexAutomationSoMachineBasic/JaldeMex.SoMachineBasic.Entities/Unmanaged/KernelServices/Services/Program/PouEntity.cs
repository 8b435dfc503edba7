/*
 * Declares PouEntity, a class that has no members of its own.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Unmanaged.KernelServices.Services.Program
{
    public class PouEntity
    {
    }
}
