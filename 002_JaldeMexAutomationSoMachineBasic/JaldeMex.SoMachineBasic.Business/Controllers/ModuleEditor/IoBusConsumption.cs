using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.DeviceEntities;

namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor
{
    /// <summary>
    /// Currents (mA) on the 5 V and 24 V lines of an I/O bus: what the head supplies and what the
    /// modules draw. The expander figures are those of a bus expander (they stay at zero while
    /// the bus has none).
    /// </summary>
    public class IoBusConsumption
    {
        public int Power5VCapacities { get; set; }

        public int Power5VTotalConsumption { get; set; }

        public int Power24VCapacities { get; set; }

        public int Power24VTotalConsumption { get; set; }

        public int ExpanderPower5VCapacities { get; set; }

        public int ExpanderPower5VTotalConsumption { get; set; }

        public int ExpanderPower24VCapacities { get; set; }

        public int ExpanderPower24VTotalConsumption { get; set; }

        /// <summary>
        /// The controller's bus supply against what its expansion modules draw.
        /// </summary>
        public static IoBusConsumption Compute(PlcEntity plc, ICatalogueService catalogue)
        {
            var result = new IoBusConsumption();
            var cpu = plc == null || plc.Cpu == null ? null : catalogue.GetCatalogueItem(plc.Cpu.Reference);
            if (cpu == null)
            {
                return result;
            }
            result.Power5VCapacities = cpu.Supply5V;
            result.Power24VCapacities = cpu.Supply24V;
            bool afterExpander = false;
            foreach (var item in plc.Extensions.Select(e => catalogue.GetCatalogueItem(e.Reference)).Where(i => i != null))
            {
                if (afterExpander)
                {
                    result.ExpanderPower5VTotalConsumption += item.Use5V;
                    result.ExpanderPower24VTotalConsumption += item.Use24V;
                }
                else
                {
                    result.Power5VTotalConsumption += item.Use5V;
                    result.Power24VTotalConsumption += item.Use24V;
                }
                if (item.Supply5V > 0 || item.Supply24V > 0)
                {
                    // A module that supplies the bus (an expander) feeds the modules after it.
                    afterExpander = true;
                    result.ExpanderPower5VCapacities += item.Supply5V;
                    result.ExpanderPower24VCapacities += item.Supply24V;
                }
            }
            return result;
        }

        /// <summary>
        /// Takes the figures of <paramref name="other"/>, so that those who hold this consumption
        /// read the new ones.
        /// </summary>
        public void CopyFrom(IoBusConsumption other)
        {
            Power5VCapacities = other.Power5VCapacities;
            Power5VTotalConsumption = other.Power5VTotalConsumption;
            Power24VCapacities = other.Power24VCapacities;
            Power24VTotalConsumption = other.Power24VTotalConsumption;
            ExpanderPower5VCapacities = other.ExpanderPower5VCapacities;
            ExpanderPower5VTotalConsumption = other.ExpanderPower5VTotalConsumption;
            ExpanderPower24VCapacities = other.ExpanderPower24VCapacities;
            ExpanderPower24VTotalConsumption = other.ExpanderPower24VTotalConsumption;
        }
    }
}
