using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    public interface ICatalogueService
    {
        IEnumerable<CatalogueItem> Items { get; }

        /// <summary>
        /// The catalogue entry of a reference, or null when the catalogue has none.
        /// </summary>
        CatalogueItem GetCatalogueItem(string reference);
    }
}
