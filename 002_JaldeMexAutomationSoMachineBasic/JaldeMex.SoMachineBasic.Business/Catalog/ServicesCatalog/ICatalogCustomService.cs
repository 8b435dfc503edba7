using System;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    /// <summary>
    /// Reads a detail field of a catalogue reference at a catalogue version.
    /// </summary>
    public interface ICatalogCustomService
    {
        string LoadValue(Version catalogVersion, string reference, string field);
    }
}
