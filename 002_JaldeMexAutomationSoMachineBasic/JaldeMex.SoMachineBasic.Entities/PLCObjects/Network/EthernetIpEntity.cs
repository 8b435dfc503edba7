/*
 * Holds the adapter settings as plain settable properties with no checks on their values; a new
 * adapter is disabled, as Enabled stays false.
 */
namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.Network
{
    /// <summary>
    /// EtherNet/IP adapter settings: the input and output assemblies.
    /// </summary>
    public class EthernetIpEntity
    {
        public EthernetIpEntity()
        {
            InputAssemblyInstance = 100;
            InputAssemblySize = 20;
            OutputAssemblyInstance = 150;
            OutputAssemblySize = 20;
        }

        /// <summary>
        /// Nothing here ties Enabled to the assembly values; they keep their settings while the
        /// adapter is disabled.
        /// </summary>
        public bool Enabled { get; set; }

        public int InputAssemblyInstance { get; set; }

        public int InputAssemblySize { get; set; }

        public int OutputAssemblyInstance { get; set; }

        public int OutputAssemblySize { get; set; }
    }
}
