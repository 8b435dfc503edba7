using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.DragAndDrop;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCatalog
{
    /// <summary>
    /// The catalogue pane: the devices of the catalogue (controllers, expansion modules,
    /// cartridges); a device leaves the pane as the dragged catalogue reference that the
    /// hardware configuration takes.
    /// </summary>
    public class ModuleCatalogController : BaseController<object>
    {
        /// <summary>
        /// The catalogue's devices, in catalogue order.
        /// </summary>
        public IEnumerable<CatalogueItem> Items
        {
            get { return ServiceLocator.Current.GetInstance<ICatalogueService>().Items.ToList(); }
        }

        /// <summary>
        /// What a drag of <paramref name="item"/> carries.
        /// </summary>
        public DraggedObject<string> CreateDraggedObject(CatalogueItem item)
        {
            return new DraggedObject<string>(item.Reference);
        }
    }
}
