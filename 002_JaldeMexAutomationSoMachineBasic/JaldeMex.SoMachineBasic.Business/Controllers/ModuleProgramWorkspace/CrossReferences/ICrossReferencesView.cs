namespace JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleProgramWorkspace.CrossReferences
{
    /// <summary>
    /// The cross references view as its controller drives it.
    /// </summary>
    public interface ICrossReferencesView
    {
        /// <summary>Searches the references of an address or symbol and shows them.</summary>
        void ShowCrossReferences(string elementToSearch);

        /// <summary>Tells the user a replacement is neither an address nor a known symbol.</summary>
        void NotifyIncorrectSymbol(string symbol);
    }
}
