using System.Collections.ObjectModel;

namespace JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities
{
    /// <summary>
    /// The pulse output mappings of a controller.
    /// </summary>
    public class PtoIoMappingCollection
    {
        public PtoIoMappingCollection()
        {
            PtoMappings = new Collection<object>();
        }

        public Collection<object> PtoMappings { get; private set; }
    }
}
