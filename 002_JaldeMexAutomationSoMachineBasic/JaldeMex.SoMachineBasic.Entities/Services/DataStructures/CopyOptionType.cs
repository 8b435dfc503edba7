/*
 * Declares CopyOptionType, an enumeration with no named members; its default is 0.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Services.DataStructures
{
    public enum CopyOptionType
    {
    }
}
