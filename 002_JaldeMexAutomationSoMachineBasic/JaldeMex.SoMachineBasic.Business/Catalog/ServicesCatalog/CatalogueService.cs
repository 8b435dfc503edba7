/*
 * Each instance parses the embedded Catalogue.xml once, turns every Item element under the root
 * into a CatalogueItem through Read, and keeps the list for lookups. Default gives a shared
 * instance created on first use. Other callers may construct their own instance, which parses the
 * file again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    /// <summary>
    /// The device catalogue, read from the XML file embedded in this assembly.
    /// </summary>
    public class CatalogueService : ICatalogueService
    {
        /// <summary>
        /// Lazy in its default mode builds one instance even if Default is first read from several
        /// threads at once.
        /// </summary>
        private static readonly Lazy<CatalogueService> _default = new Lazy<CatalogueService>(() => new CatalogueService());
        private readonly List<CatalogueItem> _items;

        public CatalogueService()
        {
            using (var stream = typeof(CatalogueService).Assembly.GetManifestResourceStream("JaldeMex.Automation.SoMachineBasic.Catalog.Catalogue.xml"))
            {
                // Only direct Item children of the root are read. ToList runs Read once here, so
                // Items does not re-read the elements on each enumeration.
                _items = XDocument.Load(stream).Root.Elements("Item").Select(Read).ToList();
            }
        }

        public static CatalogueService Default
        {
            get { return _default.Value; }
        }

        public IEnumerable<CatalogueItem> Items
        {
            get { return _items; }
        }

        public CatalogueItem GetCatalogueItem(string reference)
        {
            // The match ignores case. With duplicate references the first item in file order wins,
            // and null is returned when nothing matches.
            return _items.FirstOrDefault(i => string.Equals(i.Reference, reference, StringComparison.OrdinalIgnoreCase));
        }

        private static CatalogueItem Read(XElement e)
        {
            // A missing attribute gives 0, e.g. no ao attribute means AnalogOutputs = 0; text that
            // is not an integer throws FormatException.
            Func<string, int> number = name => (int?)e.Attribute(name) ?? 0;
            return new CatalogueItem
            {
                Reference = (string)e.Attribute("reference"),
                CatalogVersion = ManagementLevelService.CatalogVersionMax,
                Family = (string)e.Attribute("family"),
                Line = (string)e.Attribute("line"),
                Description = (string)e.Attribute("description"),
                DigitalInputs = number("di"),
                DigitalOutputs = number("do"),
                AnalogInputs = number("ai"),
                AnalogOutputs = number("ao"),
                SerialLines = number("serialLines"),
                HasEthernet = (bool?)e.Attribute("ethernet") ?? false,
                HighSpeedCounters = number("hsc"),
                PulseGenerators = number("pto"),
                CartridgeSlots = number("cartridges"),
                MaxExpansions = number("maxExpansions"),
                Supply5V = number("supply5V"),
                Supply24V = number("supply24V"),
                Use5V = number("use5V"),
                Use24V = number("use24V"),
                Details = e.Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value)
            };
        }
    }
}
