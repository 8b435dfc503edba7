/*
 * Checks the open project's controller configuration and publishes the result. Refresh fetches the
 * PLC and the catalogue through the service locator, passes them with the error list to the shared
 * PlcViewModel, then raises ConfigurationChanged. GetErrors is a lazy iterator, so its checks run
 * only as its result is enumerated, and again on each enumeration. It stops after one message when
 * no controller is found; otherwise it reports, in order: too many expansions, 5 V and 24 V power
 * over budget, inputs shared or latched under high-speed counters, and Modbus TCP remote servers
 * with the controller's own address.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor;
using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleEditor.ViewModels;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects;
using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.IOObjects.Enums;
using Microsoft.Practices.ServiceLocation;

namespace JaldeMex.Automation.SoMachineBasic.Business.Services
{
    /// <summary>
    /// Keeps the PLC view model of the open project and checks its configuration: controller,
    /// number of expansions, bus power, high-speed counter inputs and Modbus TCP addresses.
    /// </summary>
    public class HardwareErrorManagementService
    {
        /// <summary>
        /// Created once with the type. The constructor stays public, so other instances can exist,
        /// each with its own PlcViewModel and subscribers.
        /// </summary>
        private static readonly HardwareErrorManagementService _instance = new HardwareErrorManagementService();

        public HardwareErrorManagementService()
        {
            PlcViewModel = new PlcViewModel();
        }

        public static HardwareErrorManagementService Instance
        {
            get { return _instance; }
        }

        public PlcViewModel PlcViewModel { get; private set; }

        /// <summary>
        /// Raised after every check, when the configuration may have changed.
        /// </summary>
        public event EventHandler ConfigurationChanged;

        /// <summary>
        /// Checks the PLC of the open project again and updates the view model.
        /// </summary>
        public void Refresh()
        {
            // Resolved on every call, so the project checked is the one open at that moment.
            var plc = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject.HardwareConfiguration.Plc;
            var catalogue = ServiceLocator.Current.GetInstance<ICatalogueService>();
            PlcViewModel.Refresh(plc, catalogue, GetErrors(plc, catalogue));
            // Copied to a local so that a handler removed between the test and the call cannot
            // leave a null delegate. Raised after every refresh, whether or not anything changed.
            var handler = ConfigurationChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public static IEnumerable<string> GetErrors(PlcEntity plc, ICatalogueService catalogue)
        {
            // A null PLC, a null controller, or a reference unknown to the catalogue all count as
            // no controller. The yield break below is what keeps plc and plc.Cpu non-null in the
            // later checks.
            var cpuItem = plc == null || plc.Cpu == null ? null : catalogue.GetCatalogueItem(plc.Cpu.Reference);
            if (cpuItem == null)
            {
                yield return "The configuration has no controller.";
                yield break;
            }
            if (plc.Extensions.Count > cpuItem.MaxExpansions)
            {
                yield return string.Format("{0} expansion modules are configured; {1} accepts {2}.", plc.Extensions.Count, plc.Cpu.Reference, cpuItem.MaxExpansions);
            }
            var consumption = IoBusConsumption.Compute(plc, catalogue);
            // The test is strictly greater, so drawing exactly the capacity passes. With 500 mA
            // supplied and 520 mA drawn on 5 V, this message is added.
            if (consumption.Power5VTotalConsumption > consumption.Power5VCapacities)
            {
                yield return string.Format("The expansion modules draw {0} mA on 5 V; the controller supplies {1} mA.", consumption.Power5VTotalConsumption, consumption.Power5VCapacities);
            }
            if (consumption.Power24VTotalConsumption > consumption.Power24VCapacities)
            {
                yield return string.Format("The expansion modules draw {0} mA on 24 V; the controller supplies {1} mA.", consumption.Power24VTotalConsumption, consumption.Power24VCapacities);
            }
            if (consumption.ExpanderPower5VTotalConsumption > consumption.ExpanderPower5VCapacities)
            {
                yield return string.Format("The modules after the expander draw {0} mA on 5 V; the expander supplies {1} mA.", consumption.ExpanderPower5VTotalConsumption, consumption.ExpanderPower5VCapacities);
            }
            if (consumption.ExpanderPower24VTotalConsumption > consumption.ExpanderPower24VCapacities)
            {
                yield return string.Format("The modules after the expander draw {0} mA on 24 V; the expander supplies {1} mA.", consumption.ExpanderPower24VTotalConsumption, consumption.ExpanderPower24VCapacities);
            }

            // Maps each input channel to the address of the first configured counter found on it.
            // Later counters on the same input are reported against that first one and do not
            // replace it.
            var usedBy = new Dictionary<int, string>();
            foreach (var hsc in plc.Cpu.HighSpeedCounters.Where(h => h.Type != HscViewModelTypeEnum.NotConfigured))
            {
                foreach (var input in HscInputs(hsc.Channel, hsc.Type))
                {
                    string other;
                    if (usedBy.TryGetValue(input, out other))
                    {
                        // For a dual-phase counter on channel 0 (inputs 0 and 1) and a
                        // single-phase counter on channel 1, input 1 gives one message naming both
                        // counters.
                        yield return string.Format("%I0.{0} is used by {1} and {2}.", input, other, hsc.Address);
                    }
                    else
                    {
                        usedBy[input] = hsc.Address;
                    }
                    var digitalInput = plc.Cpu.DigitalInputs.FirstOrDefault(d => d.Channel == input);
                    // Checked per counter and per input, so a latched input shared by two counters
                    // gives two messages.
                    if (digitalInput != null && digitalInput.Latch)
                    {
                        yield return string.Format("{0} is latched and used by {1}.", digitalInput.Address, hsc.Address);
                    }
                }
            }

            var ethernet = plc.Cpu.EthernetConfiguration;
            // The address comparison is made only when the controller has a fixed address rather
            // than one from DHCP.
            if (ethernet != null && !ethernet.UseDhcp)
            {
                foreach (var server in ethernet.ModbusTcpSlave.RemoteServers.Where(s => s.IpAddress == ethernet.IpAddress))
                {
                    yield return string.Format("The remote server {0} has the controller's IP address {1}.", server.Name, server.IpAddress);
                }
            }
        }

        /// <summary>
        /// The inputs a counter counts on: counter n uses input n, and n + 1 in dual phase.
        /// </summary>
        public static IEnumerable<int> HscInputs(int channel, HscViewModelTypeEnum type)
        {
            if (type == HscViewModelTypeEnum.NotConfigured)
            {
                return Enumerable.Empty<int>();
            }
            // Every configured type except DUAL_PHASE gives a single input, and channel + 1 is not
            // checked against the number of inputs. For example, channel 4 in dual phase gives
            // inputs 4 and 5.
            return type == HscViewModelTypeEnum.DUAL_PHASE ? new[] { channel, channel + 1 } : new[] { channel };
        }
    }
}
