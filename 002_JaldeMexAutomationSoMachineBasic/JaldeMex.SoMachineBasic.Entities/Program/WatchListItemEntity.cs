/*
 * Pairs an address with a symbol as two plain text properties.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.Program
{
    public class WatchListItemEntity
    {
        public string Address { get; set; }

        public string Symbol { get; set; }
    }
}
