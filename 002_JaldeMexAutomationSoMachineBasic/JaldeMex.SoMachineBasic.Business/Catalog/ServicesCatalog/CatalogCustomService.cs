using System;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    /// <summary>
    /// Detail fields read from the embedded catalogue, which holds a single catalogue version.
    /// </summary>
    public class CatalogCustomService : ICatalogCustomService
    {
        private readonly CatalogueService _catalogue;

        public CatalogCustomService()
            : this(CatalogueService.Default)
        {
        }

        public CatalogCustomService(CatalogueService catalogue)
        {
            _catalogue = catalogue;
        }

        /// <summary>
        /// The field's value for the reference; null for an unknown reference or field.
        /// </summary>
        public string LoadValue(Version catalogVersion, string reference, string field)
        {
            CatalogueItem item = _catalogue.GetCatalogueItem(reference);
            string value;
            return item != null && item.Details.TryGetValue(field, out value) ? value : null;
        }
    }
}
