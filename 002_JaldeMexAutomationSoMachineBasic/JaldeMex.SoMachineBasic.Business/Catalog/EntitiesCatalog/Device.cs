using System;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog
{
    /// <summary>
    /// A device description of the catalogue, with the catalogue version it comes from.
    /// </summary>
    public class Device
    {
        public Version CatalogVersion { get; set; }
    }
}
