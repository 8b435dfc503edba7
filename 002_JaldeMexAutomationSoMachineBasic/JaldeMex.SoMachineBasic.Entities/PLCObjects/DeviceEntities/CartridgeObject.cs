namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// A cartridge plugged in one of the cartridge slots of the controller.
    /// </summary>
    public class CartridgeObject : DeviceObject
    {
        public CartridgeObject()
        {
        }

        public CartridgeObject(string reference)
        {
            Reference = reference;
        }

        /// <summary>
        /// The slot it is plugged in: 1 or 2.
        /// </summary>
        public int Slot { get; set; }
    }
}
